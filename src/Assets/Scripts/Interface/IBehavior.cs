/*
 * A unit of work, run through Job, that IControllable objects add or remove.
 */
using UnityEngine;

public interface IBehavior
{
    void Job();
}
