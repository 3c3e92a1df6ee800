/*
 * Gallery row fields: icon, count, fish name, weight views and fish type.
 */
using UnityEngine;

public class GalleryString : UIElement
{
    public UIView uivIcon;

    public UITextView uitvCount;
    public UITextView uitvFIshName;
    public UITextView uitvWeight;
    public Fish.Type type;
}
