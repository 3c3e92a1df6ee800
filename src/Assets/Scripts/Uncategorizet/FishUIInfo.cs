/*
 * Copy builds a new FishUIInfo on its own GameObject. It copies this one's name, position,
 * rotation, layer and fish type, and parents clones of the name text and icon under it.
 */
using UnityEngine;


public class FishUIInfo : UIElement {

    public Fish.Type type;
    public UITextView uitvName;
    public UIView uivIcon;
    

    public Object Copy()
    {
        FishUIInfo res = new GameObject(name).AddComponent<FishUIInfo>();
        res.transform.position = transform.position;
        res.transform.rotation = transform.rotation;
        res.gameObject.layer = gameObject.layer;

        res.type = type;
        
        // The clones are parented after creation so they move with the new object.
        res.uitvName = (UITextView)uitvName.Clone();
        res.uitvName.transform.parent = res.transform;
        res.uivIcon = (UIView)uivIcon.Clone();
        res.uivIcon.transform.parent = res.transform;
        return res;
    }

}
