// Stand-in for Unity's engine: the object model (Object, Component, Behaviour, MonoBehaviour, GameObject)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		static int lastId;
		int id = ++lastId;
		string objectName = "";
		internal bool destroyed, dying;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }

		// a destroyed object compares equal to null, as in Unity
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && Dead(this); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal virtual Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++lastId; return o; }

		public static void Destroy(Object obj) { World.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }
		public static Object Instantiate(Object original) { return World.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.Clone(original, position, rotation); }
		public static Object FindObjectOfType(Type type) { return World.Find(type, false).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) { return World.Find(type, false).ToArray(); }
		public static Object[] FindSceneObjectsOfType(Type type) { return World.Find(type, true).ToArray(); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// In this stub a non-root object or component marks its whole root hierarchy as kept.
			// Unity keeps only root objects this way and logs a warning for anything else.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, on, started, waiting;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled != value) { isEnabled = value; World.Sync(this); } }
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool selfActive = true, isAsset, keep;
		public int layer;
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when a tag that is not defined in the
		/// project is set, and FindWithTag throws for one too.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			World.Add(this);
			tr = AddComponent<Transform>();
		}

		public Transform transform { get { return tr; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// as in Unity 3: an object's own flag decides, its parent's does not reach it (SetActiveRecursively does)
		public bool activeInHierarchy { get { return selfActive; } }
		public bool active
		{
			get { return selfActive; }
			set { selfActive = value; World.SyncTree(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Tree(true)) g.selfActive = state;
			World.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)World.AddComponent(this, typeof(T)); }
		public Component AddComponent(Type componentType) { return World.AddComponent(this, componentType); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return Tree(includeInactive).SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray();
		}

		// this object and its descendants, depth first; inactive ones left out unless asked for
		internal List<GameObject> Tree(bool includeInactive)
		{
			var list = new List<GameObject>();
			Collect(list, includeInactive);
			return list;
		}

		void Collect(List<GameObject> list, bool all)
		{
			if (all || selfActive) list.Add(this);
			foreach (Transform child in tr.children) child.go.Collect(list, all);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return World.Find(typeof(GameObject), false).Cast<GameObject>().Where(g => g.tag == tag).ToArray();
		}
	}
}
