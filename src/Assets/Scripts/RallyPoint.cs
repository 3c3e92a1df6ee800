/*
 * A point set at an owner transform's position that reports whether the owner is within range.
 * minDistance is compared with squared distance, so it is a squared radius. create scales it by
 * the owner's x scale squared, clamped to 1–40. For example, x scale 3 gives 9, so 300 becomes
 * 2700.
 */
using UnityEngine;

public class RallyPoint : AObject {
	public float minDistance = 300f;
	private Transform owner;

	public static RallyPoint create(Transform arg) {
		GameObject go = new GameObject("RallyPoint(" + arg.gameObject.name + ")");
		RallyPoint result = (RallyPoint)go.AddComponent(typeof(RallyPoint));

		result.init(arg);
		result.minDistance *= Mathf.Clamp (result.owner.transform.localScale.x * result.owner.transform.localScale.x, 1, 40);
		return result;
	}

	public override float bound {
		get {
			return minDistance;
		}
	}

	public bool isNear() {
		return (goTransform.position - owner.position).sqrMagnitude < bound;
	}

	public float sqrDistance {
		set {
			minDistance = value;
		}
	}

	public Transform ownerTransform {
		get {
			return owner;
		}
	}

	private  void OnDrawGizmosSelected() {
		Gizmos.color = Color.blue;
		// Taking the square root draws the actual radius, since minDistance is squared.
		Gizmos.DrawWireSphere(transform.position, Mathf.Sqrt(minDistance));
	}

	public void init(Transform arg) {
		owner = arg;
		position = arg.position;
	}

	public void lookAt(Vector3 point) {
		goTransform.LookAt(point);
	}

	public void lookAt() {
		goTransform.LookAt(owner);
	}

	public void rotate(Vector3 angle) {
		goTransform.Rotate(angle);
	}

	public void inverse() {
		rotate(Vector3.up * 180f);
	}

	public void destroy() {
		Destroy(this.gameObject);
	}
}
