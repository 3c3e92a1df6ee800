/*
 * Exposes a GameObject through a read-only go property for implementers.
 */
using UnityEngine;

public interface IGameObject
{
    GameObject go { get; }
}
