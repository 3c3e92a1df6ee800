/*
 * Base for scene objects: it caches its transform in Awake and reaches position, rotation, forward
 * and parent through that cache, and subclasses hook onAwake instead of declaring Awake. isNear
 * compares the squared distance against bound, so the default bound of 1 means closer than one
 * unit. randomPoint picks a point inside a sphere of the given radius around the object.
 */
using UnityEngine;

public abstract class AObject : MonoBehaviour {
	protected Transform goTransform;

	public Vector3 position {
		get { return goTransform.position; }
		set { goTransform.position = value; }
	}

	public Quaternion rotation {
		get { return goTransform.rotation; }
		set { goTransform.rotation = value; }
	}

	public Vector3 forward {
		get { return goTransform.forward; }
	}

	public Transform parent {
		set { goTransform.parent = value; }
	}

	// shows or hides the renderers of the object and its children
	public bool show {
		set {
			foreach(Renderer r in GetComponentsInChildren<Renderer>(true)) {
				r.enabled = value;
			}
		}
	}

	// squared distance
	public virtual float bound {
		get { return 1; }
	}

	private void Awake() {
		goTransform = transform;
		onAwake();
	}

	protected virtual void onAwake() {
	}

	public virtual bool isNear(Vector3 point) {
		return (point - position).sqrMagnitude < bound;
	}

	protected Vector3 randomPoint(float radius) {
		return position + Random.insideUnitSphere * radius;
	}
}
