/*
 * Fades the materials that MaterialManager returns for a UI element's game object, from
 * transparent to opaque or the reverse, over a set time. A ClockTimer drives the fade: each tick
 * sets alpha from the timer's rate. When time is up, the fade sets the final alpha and detaches
 * from the layer's events. A fade-out also calls SetSharedMaterial and hides the root. onFadeEnded
 * is raised before the timer is stopped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIFade
{
    private bool isFadeIn;
    private UIElement root;
    private List<MaterialManager.Pair> materials;
    private Timer timer;

    public event Action<UIFade> onFadeEnded;

    public static UIFade FadeIn(UIElement root, float time)
    {
        return new UIFade(true, root, time);
    }
    public static UIFade FadeOut(UIElement root, float time)
    {   
        return new UIFade(false, root, time);
    }
    
    private UIFade(bool isFadeIn, UIElement root, float time)
    {
        this.root = root;
        this.isFadeIn = isFadeIn;
        timer = Timer.Create<ClockTimer>();
        timer.SetTime(time);
        timer.OnTick += UpdateAlpha;
        timer.OnTimeIsUp += OnTimeIsUp;
        
        // A layer's add and remove events are watched so elements that change during the fade are
        // handled; OnTimeIsUp unsubscribes.
        if (root is UILayer) this.RegisterLayer(root as UILayer);

        materials = MaterialManager.current.GetMaterials(root.gameObject, null);
        foreach (var pair in materials)
        {
            // Starting alpha is applied at once, not on the first tick.
            SetAlpha(pair.material, (isFadeIn) ? 0 : 1);
        }
    }

    private void RegisterLayer(UILayer uil)
    {
        uil.OnElementAdded += OnUIElementAdded;
        uil.OnElementRemoved += OnUIElementRemoved;
    }

    private void UnregisterLayer(UILayer uil)
    {
        uil.OnElementAdded -= OnUIElementAdded;
        uil.OnElementRemoved -= OnUIElementRemoved;
    }
    
    private void UpdateAlpha(Timer t, float deltaTime)
    {
        foreach (var pair in materials)
        {
            // Example: a rate of 0.25 gives alpha 0.25 when fading in and 0.75 when fading out.
            SetAlpha(pair.material, (isFadeIn) ? t.rate : 1 - t.rate);
        }
    }

    private void SetAlpha(Material material, float rate)
    {
        Color oldColor = material.color;
        // Clamping keeps alpha within 0 to 1 whatever rate is passed.
        oldColor.a = Mathf.Clamp(rate, 0, 1);
        material.color = oldColor;

    }

    private void OnTimeIsUp(Timer t)
    {
        foreach (var pair in materials)
        {
            // Sets the exact end alpha, so the result does not depend on the rate of the last
            // tick.
            SetAlpha(pair.material, (isFadeIn) ? 1 : 0);
        }

        if (root is UILayer) this.UnregisterLayer(root as UILayer);

        if (!isFadeIn)
        {
            MaterialManager.current.SetSharedMaterial(root.gameObject);
            root.show = false;
        }

        if(onFadeEnded != null)
            onFadeEnded(this);

        t.Stop();
    }

    private void OnUIElementAdded(UIElement element)
    {
        // The current list is passed to GetMaterials and then replaced by its result.
        materials = MaterialManager.current.GetMaterials(root.gameObject, materials);
    }

    private void OnUIElementRemoved(UIElement element)
    {
        // Only the removed element's game object goes to SetSharedMaterial; the materials list is
        // not reassigned.
        MaterialManager.current.SetSharedMaterial(element.gameObject);
    }



    public void PauseFade(bool pause)
    {
        timer.Pause(pause);
    }
}
