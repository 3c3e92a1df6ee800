/*
 * Wraps the Inneractive banner on Android. OnCreate builds a landscape ad from settings keyed by
 * app type and keeps it across scene loads. Size is floored to whole pixels. GetPosition turns a
 * direction vector into one of five anchors by its dominant axis: x wins ties, positive y means
 * bottom, and a zero vector means center. For example, (3,-3) gives RIGHT, (-1,2) gives BOTTOM and
 * (0,-5) gives TOP.
 */
using UnityEngine;

public class InneractiveAndroidAdapter : ADManager.AD
{
    private Inneractive inneractive;

    public override Vector2 position { 
        set { inneractive.position = GetPosition(value); } 
    }

    public override Vector2 size { 
        set { inneractive.SetSize(Mathf.FloorToInt(value.x), Mathf.FloorToInt(value.y)); } 
    }

    void OnDestroy()
    {
        // Destroys the whole Inneractive GameObject, not just its component.
        if (inneractive != null)
            Destroy(inneractive.gameObject);
    }

    protected override void OnCreate()
    {
        var inneraParams = Constants.GetDataFromPairArray(Constants.current.inneractiveParams, RuntimeAppInfo.current.type);
        inneractive = Inneractive.Create(Inneractive.AdOrientation.LANDSCAPE, inneraParams.position, inneraParams.width, inneraParams.height);
        DontDestroyOnLoad(inneractive);
        DontDestroyOnLoad(this);
    }

    protected override void Show(bool show)
    {
        inneractive.show = show;
    }

    private Inneractive.AdPosition GetPosition(Vector2 position)
    {
        Inneractive.AdPosition p = Inneractive.AdPosition.CENTER;
        if (position.x > 0 && Mathf.Abs(position.x) >= Mathf.Abs(position.y))
            p = Inneractive.AdPosition.RIGHT;
        else if (position.x < 0 && Mathf.Abs(position.x) >= Mathf.Abs(position.y))
            p = Inneractive.AdPosition.LEFT;
        else if (position.y > 0 && Mathf.Abs(position.y) >= Mathf.Abs(position.x))
            p = Inneractive.AdPosition.BOTTOM;
        else if (position.y < 0 && Mathf.Abs(position.y) >= Mathf.Abs(position.x))
            p = Inneractive.AdPosition.TOP;
        return p;
    }
}
