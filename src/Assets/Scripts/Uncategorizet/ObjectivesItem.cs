/*
 * Copy builds a detached duplicate of an objective entry. It makes a new background view with the
 * same material, UV, transform, size, name and layer, plus a new item GameObject and an
 * instantiated count text. It also copies the fish info when present, and parents everything under
 * the new item.
 */
using UnityEngine;

public class ObjectivesItem : UIElement
{
    public Fish.Type type;
    public FishUIInfo fishUIInfo;
    public UITextView uitvCount;
    public UIView uivBack;
    public string itemCount;

    /// <summary>
    /// Virtual, so subclasses can override how an entry is duplicated.
    /// </summary>
    public virtual Object Copy()
    {
        UIView back = Create<UIView>();
        // sharedMaterial points the copy at the same material asset instead of a per-renderer
        // instance.
        back.meshRenderer.sharedMaterial = uivBack.meshRenderer.sharedMaterial;
        back.uv = uivBack.uv;
        back.transform.rotation = uivBack.transform.rotation;
        back.transform.position = uivBack.transform.position;
        back.size = uivBack.size;
        back.name = uivBack.name;
        back.gameObject.layer = uivBack.gameObject.layer;
        ObjectivesItem res = new GameObject(name).AddComponent<ObjectivesItem>();
        res.transform.position = transform.position;
        res.transform.rotation = transform.rotation;
        res.gameObject.layer = gameObject.layer;
        res.uivBack = back;
        res.uivBack.transform.parent = res.transform;
        // Instantiated at the source's world position, then parented to the copy.
        res.uitvCount = (UITextView)Instantiate(uitvCount, uitvCount.transform.position, uitvCount.transform.rotation);
        res.uitvCount.transform.parent = res.transform;
        res.uitvCount.gameObject.layer = uitvCount.gameObject.layer;

        // fishUIInfo is optional; without it the copy has no fish info.
        if (fishUIInfo != null)
        {
            res.fishUIInfo = (FishUIInfo)fishUIInfo.Copy();
            res.fishUIInfo.transform.parent = res.transform;
        }

        res.type = type;

        return res;
    }
}
