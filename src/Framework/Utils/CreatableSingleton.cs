/*
 * Base for singletons: Create returns an existing scene instance of T, or adds one to a new
 * unnamed GameObject, and calls OnCreate once on first use.
 */
using UnityEngine;

public abstract class CreatableSingleton : MonoBehaviour
{
	bool isInited;

	public static T Create<T>() where T : CreatableSingleton
	{
		var inst = FindObjectOfType(typeof(T)) as T;

		if(inst == null)
			inst = new GameObject().AddComponent<T>();

		if(inst != null && !inst.isInited)
		{
			inst.OnCreate();
			// The flag is set after OnCreate, so later Create calls return the instance without
			// setting it up again.
			inst.isInited = true;
		}

		return inst;
	}

	protected abstract void OnCreate();
}
