/*
 * Swells the object briefly along a half sine, peaking at 1.5 times its scale at 0.15 s, then
 * restores the scale at 0.3 s and removes itself.
 */
using UnityEngine;

public class Bloater : MonoBehaviour
{
	const float TIME = 0.3f;
	const float SCALE = 1.5f;

	Vector3 scale;
	float time;

	void Awake()
	{
		scale = transform.localScale;
		// A new Bloater takes the base scale from an older one and destroys it, so repeated bloats
		// never build on a swollen scale.
		foreach(Bloater b in GetComponents<Bloater>())
		{
			if(b != this)
			{
				scale = b.scale;
				Destroy(b);
			}
		}
	}

	void Update()
	{
		time += Time.deltaTime;
		if(time >= TIME)
		{
			transform.localScale = scale;
			Destroy(this);
			return;
		}
		transform.localScale = scale * (1 + (SCALE - 1) * Mathf.Sin(Mathf.PI * time / TIME));
	}
}
