/*
 * Sets the indicators along the path to a location. All are on when the destination is bought, and
 * all are off when neither end is bought. When only the start is bought, a leading share is lit in
 * proportion to money over price.
 */
using UnityEngine;

public class ProgressController : MonoBehaviour
{
    public PathToLocation[] pathToLocation;

    public void UpdatePath(LocationInfo locationInfo)
    {
        var locations = Level.current.GetBoughtLocations();
        PathToLocation path = FindPathByType(locationInfo.location);
        if (path == null)
            return;

        // The destination check comes first, so a bought destination lights every point whatever
        // the money is.
        if (locations[path.toScene])
            SetStateToAll(path, 1);
        else 

            if (locations[path.fromScene])
            ActiveSome(path, Mathf.Clamp((float)Burse.current.ShowMoney() / locationInfo.price, 0, 1));
        else
            SetStateToAll(path, 0);

    }

    private void SetStateToAll(PathToLocation path, int state)
    {
        foreach (UIIndicator uii in path.uiiPathPoint)
            uii.ChangeState(state);
    }



    /// <summary>
    /// A point stays lit unless its index divided by the count exceeds the share. With 4 points and
    /// a share of 0.5, the ratios 0, 0.25, 0.5 and 0.75 give states 1, 1, 1, 0; point 0 is always
    /// lit.
    /// </summary>
    private void ActiveSome(PathToLocation path, float activePart)
    {
        for (int a = 0; a < path.uiiPathPoint.Length; a++)
            path.uiiPathPoint[a].ChangeState((float)a / path.uiiPathPoint.Length > activePart ? 0 : 1);
    }

    /// <summary>
    /// Returns the first path whose target matches, or null, in which case UpdatePath changes
    /// nothing.
    /// </summary>
    private PathToLocation FindPathByType(Level.Type scene)
    {
        foreach (PathToLocation p in pathToLocation)
        {
            if (p.toScene == scene)
                return p;
        }
        return null;
    }
}
