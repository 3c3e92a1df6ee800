/*
 * Base UI piece with a depth value and a show flag that activates or deactivates its whole object
 * tree. Clone copies it under the same parent and scale, and Create makes a new object named after
 * the type.
 */
using UnityEngine;

public class UIElement : MonoBehaviour
{
	public int deapth;
	bool visible = true;

	public virtual bool show
	{
		get { return visible; }
		set
		{
			visible = value;
			gameObject.SetActiveRecursively(value);
		}
	}

	public Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Quaternion rotation
	{
		get { return transform.rotation; }
	}

	public Object Clone()
	{
		UIElement copy = (UIElement)Instantiate(this, transform.position, transform.rotation);
		copy.transform.parent = transform.parent;
		copy.transform.localScale = transform.localScale;
		return copy;
	}

	public static T Create<T>() where T : UIElement
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
}
