/*
 * A damageable watcher that reacts to an IPredator through Scarry.
 */
using UnityEngine;

public interface IPrey : IDamageable, IWatcher
{
    void Scarry(IPredator predator);
}
