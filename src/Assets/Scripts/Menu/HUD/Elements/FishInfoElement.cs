using System;
using UnityEngine;


/// <summary>
/// This is HUD element of information about selected fish
/// </summary>
public class FishInfoElement : HUDElementController
{
    #region Fields
    public UITouchPad uitpButton;
    public FishInfoController mcFishInfo;
    public Camera mainCamera;
    private Fish touchFish;
    private GameObject rayPoint;
    #endregion

    #region Properties
    public event Action<Fish> FishClicked;
    #endregion

    #region Methods
    private void Awake()
    {
        // Wired in Awake, so mcFishInfo and mainCamera must be assigned before the element wakes.
        FishClicked += mcFishInfo.OnFishClicked;
        rayPoint = new GameObject("RayPoint");
        rayPoint.transform.parent = mainCamera.transform;
    }
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Register event handler for HUDElementController
    /// </summary>
    public override void Register()
    {
        uitpButton.onTouchBegan += OnTouchBegan;
        uitpButton.onTouchEnded += OnTouchEnded;
    }


    /// <summary>
    /// Unregister event handler for HUDElementController
    /// </summary>
    public override void UnRegister()
    {
        uitpButton.onTouchBegan -= OnTouchBegan;
        uitpButton.onTouchEnded -= OnTouchEnded;
    }
    #endregion


    #region Service Methods
    /// <summary>
    /// Touch began event handler - define touch Fish
    /// </summary>
    /// <param name="tp">TouchPad object</param>
    /// <param name="vector">Touch positon</param>
    private void OnTouchBegan(UITouchPad tp, Vector2 vector)
    {
        touchFish = RayCastToObj(vector);
    }


    /// <summary>
    /// Touch ended event handler - define touch Fish and provide process this event
    /// </summary>
    /// <param name="tp">TouchPad object</param>
    /// <param name="vector">Touch positon</param>
    private void OnTouchEnded(UITouchPad tp, Vector2 vector)
    {
        if (HUDController.current == null) return;

        // A tap counts only if the same fish is under the finger when the touch begins and when it
        // ends, so dragging off the fish cancels it.
        if (touchFish != null && touchFish == RayCastToObj(vector))
        {
            if (FishClicked != null)
            {
                FishClicked(touchFish);
            }
            HUDController.current.DelegateControlTo(mcFishInfo);
        }
    }

    
    /// <summary>
    /// Define Fish under the ray
    /// </summary>
    /// <param name="vector">Position point</param>
    /// <returns>Fish which is under point</returns>
    private Fish RayCastToObj(Vector2 vector)
    {
        // Puts the touch point in camera-local space just in front of the camera, pushed back by
        // the pad depth, e.g. depth 500 gives z 2.5.
        rayPoint.transform.localPosition = new Vector3(vector.x, vector.y, 2f + uitpButton.deapth / 1000.0f);
        Ray ray = mainCamera.ViewportPointToRay(mainCamera.WorldToViewportPoint(rayPoint.transform.position));
        float maxDistance = mainCamera.far;
        RaycastHit info;

        // A terrain hit shortens the search, so fish behind terrain can't be picked.
        if (Physics.Raycast(ray, out info, mainCamera.far, 1 << LayerMask.NameToLayer("Terrain")))
        {
            maxDistance = info.distance;
        }

        Fish nearest = null;
        foreach (Fish fish in Population.current.visibleFish)
        {
            // Walks the ray in steps of the fish size. A hit lowers maxDistance, so later fish
            // must be nearer to replace it.
            for (float distance = mainCamera.near; distance < maxDistance; distance += fish.size)
            {
                if (fish.isNear(ray.GetPoint(distance)))
                {
                    nearest = fish;
                    maxDistance = distance;
                }
            }
        }

        return nearest;
    }
    #endregion
}
