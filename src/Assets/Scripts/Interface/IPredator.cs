/*
 * A damageable watcher that attacks an IDamageable target and can bite.
 */
using UnityEngine;

public interface IPredator : IDamageable, IWatcher
{
    void Attack(IDamageable prey);
    void Bite();
}
