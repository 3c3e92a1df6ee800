/*
 * A game object whose IBehavior instances can be attached and detached.
 */
using UnityEngine;

public interface IControllable : IGameObject
{
    void AddBehavior(IBehavior behavior);
    void RemoveBehavior(IBehavior behavior);
}
