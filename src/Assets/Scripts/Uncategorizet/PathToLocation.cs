/*
 * Lists path point indicators between a source and a destination level type.
 */
using UnityEngine;

public class PathToLocation : MonoBehaviour
{
    public UIIndicator[] uiiPathPoint;
    public Level.Type toScene;
    public Level.Type fromScene;
}
