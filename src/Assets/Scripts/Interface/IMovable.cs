/*
 * Exposes a speed and a request to stop for a given time.
 */
using UnityEngine;

public interface IMovable
{
    float speed { get; }
    void StopOnTime(float time);
}
