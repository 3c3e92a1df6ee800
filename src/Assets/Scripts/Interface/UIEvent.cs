/*
 * Tests a ray with Contains and passes a touch phase and ray to SetEvent.
 */
using UnityEngine;

public interface UIEvent
{
    bool Contains(Ray ray);

    bool SetEvent(TouchPhase touchPhase, Ray ray);
}
