/*
 * Base for a single-instance posting service. Post takes fields keyed by MethodField names.
 * Subclasses report the result through NotifyPosted or NotifyFailed, which raise the events only
 * when a handler is attached.
 */
using UnityEngine;
using System.Collections.Generic;


public abstract class Facebook : CreatableSingleton {

    public abstract void Post(Dictionary<string, string> param);

    public event System.Action<Facebook> onPosted;
    public event System.Action<Facebook> onFailed;

    protected void NotifyPosted()
    {
        if (onPosted != null)
            onPosted(this);
    }

    protected void NotifyFailed()
    {
        if (onFailed != null)
            onFailed(this);
    }

    public enum MethodField
    {
        message,
        picture,
        link,
        name,
        caption,
        description
    }
}
