/*
 * Reports through CanSee, as a bool, about a given Transform.
 */
using UnityEngine;

public interface IWatcher
{
    bool CanSee(Transform go);
}
