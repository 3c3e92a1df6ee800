/*
 * Runs a screen-space UI layer. Create attaches an orthographic camera and this manager to a new
 * object that follows the main camera. Awake collects the UIEvent children into a Sorter keyed by
 * their deapth. A clock timer then polls the mouse in the editor, or touches elsewhere. Rays from
 * the UI camera are hit-tested in sortedList order, and the element that accepts a touch is kept
 * in that finger's touches slot so later phases go straight to it.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    const int DEFAULT_DEAPTH = 0;
    const int TOUCHES_COUNT = 5;
    private const string ClassName = "UIManager";

    Sorter<UIEvent, int, List<UIEvent>> elements;
    public UIEvent[] touches;
    private Camera uiCamera;
    private bool revertFogState;

    public static UIManager Create()
    {
        GameObject go = new GameObject(ClassName);
        Camera c = go.AddComponent<Camera>();
        c.orthographic = true;
        c.orthographicSize = 1;
        c.clearFlags = CameraClearFlags.Depth;
        c.cullingMask = 1 << 8;

        UIManager manager = go.AddComponent<UIManager>();
        manager.tag = UIManager.ClassName;

        Camera mainCamera = Camera.main;
        manager.transform.position = mainCamera.transform.position;
        manager.transform.parent = mainCamera.transform;
        // Layer 8 is this camera's only culling layer and is removed from the main camera's mask,
        // so it is drawn only here.
        mainCamera.cullingMask &= ~(1 << 8);

        return manager;
    }

    public static UIManager current
    {
        get
        {
            // Returns null when no object carries the tag, so callers must check before use.
            GameObject go = GameObject.FindWithTag(UIManager.ClassName);
            if (go != null)
                return go.GetComponent<UIManager>();
            return null;
        }
    }

    void Awake()
    {
        // Init runs first so elements and touches exist before any tick handler uses them.
        Init();
        ClockTimer timer = Timer.Create<ClockTimer>(gameObject);        
        timer.OnTick += (t, deltaTime) => { if (Application.isEditor) CheckMouse(); else CheckTouches(Input.touches);  };
    }

    public void AddElement(UIElement element)
    {
        if (Application.isPlaying)
        {
            // Passing true includes inactive children, unlike the call in Init.
            foreach (var child in element.GetComponentsInChildren<UIElement>(true))
            {
                if (child is UIEvent)
                    elements.Add(child as UIEvent, child.deapth);
            }
        }
    }

    public void AddElement(UIElement element, Vector2 location)
    {
        AddElement(element);
        element.position = new Vector3(location.x, location.y, element.position.z);
    }
    
    public void RemoveElement(UIElement element)
    {
        foreach (var child in element.GetComponentsInChildren<UIElement>(true))
        {
            UIEvent ievent = child as UIEvent;
            if (ievent != null)
            {
                elements.Remove(ievent);
            }
        }
    }

    private void Init()
    {
        uiCamera = this.camera;
        touches = new UIEvent[TOUCHES_COUNT];
        elements = new Sorter<UIEvent, int, List<UIEvent>>();
        foreach (var child in gameObject.GetComponentsInChildren<UIElement>())
        {
            if(child is UIEvent)
                elements.Add(child as UIEvent, child.deapth);
        }
    }

    
    private void CheckMouse()
    {
        if (Input.GetMouseButtonDown(0)) CheckTouch(0, TouchPhase.Began, Input.mousePosition);
        if (Input.GetMouseButton(0)) CheckTouch(0, TouchPhase.Moved, Input.mousePosition);
        if (Input.GetMouseButtonUp(0)) CheckTouch(0, TouchPhase.Ended, Input.mousePosition);
    }

    private void CheckTouch(int id, TouchPhase phase, Vector2 point)
    {
        // Finger ids at or above TOUCHES_COUNT (5) are ignored.
        if (id < TOUCHES_COUNT)
        {
            Ray ray = uiCamera.ScreenPointToRay(point);
            // A captured element gets every later phase even after the ray leaves it, and Ended
            // frees the slot.
            if (touches[id] != null)
            {
                touches[id].SetEvent(phase, ray);
                if (phase == TouchPhase.Ended)
                    touches[id] = null;
            }
            else
            {
                foreach (var uiEvent in elements.sortedList)
                {
                    if (uiEvent != null && uiEvent.Contains(ray))
                    {
                        // The touch is captured only if SetEvent returns true; otherwise the
                        // search moves on to the next hit. A touch that ends on its first hit is
                        // not kept.
                        if (uiEvent.SetEvent(phase, ray))
                        {
                            touches[id] = uiEvent;
                            if (phase == TouchPhase.Ended)
                                touches[id] = null;
                            break;
                        }
                    }
                }
            }
        }
    }

    private void CheckTouches(Touch[] array)
    {
        foreach (Touch touch in array)
        {
            CheckTouch(touch.fingerId, touch.phase, touch.position);
        }
    }

    void OnPreRender()
    {
        // Saves the scene's fog setting so OnPostRender can restore it once the UI has been drawn
        // without fog.
        revertFogState = RenderSettings.fog;
        RenderSettings.fog = false;
    }

    void OnPostRender()
    {
        RenderSettings.fog = revertFogState;
    }
}
