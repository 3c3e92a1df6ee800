/*
 * A game object that takes damage from an IPredator through Hit, which returns a bool.
 */
using UnityEngine;

public interface IDamageable : IGameObject
{
    bool Hit(IPredator predator, float damage);
}
