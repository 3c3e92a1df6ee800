/*
 * Base for actions run on entering or leaving a fish behavior.
 */
using UnityEngine;

public abstract class TransitionBehaviorAction : MonoBehaviour
{
	public abstract void Action (Fish source, params object[] args);
}
