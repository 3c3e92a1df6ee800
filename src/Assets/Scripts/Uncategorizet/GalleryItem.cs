/*
 * Sizes a gallery item's square back from a clamped weight and offsets its count label. Copy turns
 * the base copy into a GalleryItem with the same fields.
 */
using UnityEngine;

public class GalleryItem : ObjectivesItem {

    public float minSize = 0.6f;
    public float maxSize = 0.65f;
    private readonly float twoSqrt2 = 2.828427f;

    public float weight {
        set {
            float size = Mathf.Clamp(value, minSize, maxSize);
            uivBack.size = new Vector2(size, size);
            // Dividing by 2√2 puts the label size/2 along the down-right diagonal: 0.6 gives
            // (0.212, -0.212).
            size /= twoSqrt2;
            uitvCount.transform.localPosition = new Vector3(size, -size, uitvCount.transform.localPosition.z);
        }
    }

    public override Object Copy()
    {
        ObjectivesItem copy = (ObjectivesItem)base.Copy();
        GalleryItem res = copy.gameObject.AddComponent<GalleryItem>();
        res.uivBack = copy.uivBack;
        res.uitvCount = copy.uitvCount;
        res.fishUIInfo = copy.fishUIInfo;
        res.type = copy.type;
        res.minSize = minSize;
        res.maxSize = maxSize;
        return res;
    }
}
