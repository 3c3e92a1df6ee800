// Stand-in for Unity's engine: the live objects, their messages, destruction and copying
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Component> asleep = new List<Component>();
		static List<(Object obj, float time)> doomed = new List<(Object, float)>();
		internal static int sceneDepth, prefabDepth, holdDepth, pendingLevel = -1;
		internal static bool inFrame;

		internal static void Clear()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			asleep.Clear();
			doomed.Clear();
			sceneDepth = prefabDepth = holdDepth = 0;
			pendingLevel = -1;
			inFrame = false;
		}

		internal static void Add(GameObject go)
		{
			go.isAsset = prefabDepth > 0;
			objects.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			components.Add(c);
			if (!(c is MonoBehaviour)) return c;
			Serializer.Fill(c, typeof(MonoBehaviour), 0);
			if (go.isAsset) return c;
			if (sceneDepth > 0 || holdDepth > 0) { c.waiting = true; asleep.Add(c); }
			else Sync(c);
			return c;
		}

		// wakes what was created while a scene was built or an object copied
		internal static void WakeAsleep()
		{
			if (sceneDepth > 0 || holdDepth > 0) return;
			Component[] list = asleep.ToArray();
			asleep.Clear();
			foreach (Component c in list) c.waiting = false;
			foreach (Component c in list) Sync(c);
		}

		// brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's activity and its enabled flag
		internal static void Sync(Component c)
		{
			if (!(c is MonoBehaviour) || c.destroyed || c.dying || c.waiting || c.go.isAsset) return;
			bool act = c.go.activeInHierarchy;
			if (act && !c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
				if (c.destroyed || c.dying) return;
			}
			bool on = act && c.awoken && ((Behaviour)c).enabled;
			if (on == c.on) return;
			c.on = on;
			Send(c, on ? "OnEnable" : "OnDisable");
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (GameObject g in go.Tree(true))
				foreach (Component c in g.components.ToArray()) Sync(c);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
			return methods[(type, name)] = m;
		}

		// calls a message by name; an exception is logged and the caller goes on, as in Unity
		internal static void Send(Component c, string message, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return;
			try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null); }
			catch (Exception e)
			{
				string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
				Debug.LogError(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? "\n" + at : ""));
			}
		}

		static bool Eligible(Component c) { return c.on && !c.destroyed && !c.dying; }

		internal static void StartPending()
		{
			foreach (Component c in components.ToArray())
				if (Eligible(c) && !c.started) { c.started = true; Send(c, "Start"); }
		}

		internal static void Dispatch(string message)
		{
			foreach (Component c in components.ToArray())
			{
				if (!Eligible(c)) continue;
				if (!c.started) { c.started = true; Send(c, "Start"); if (!Eligible(c)) continue; }
				Send(c, message);
			}
		}

		// sends to every awake behaviour on an active object, enabled or not
		internal static void Broadcast(string message, object arg = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && c.awoken && !c.destroyed && !c.go.isAsset && c.go.activeInHierarchy) Send(c, message, arg);
		}

		internal static IEnumerable<T> Active<T>() where T : Component
		{
			return components.OfType<T>().Where(c => !c.go.isAsset && c.go.activeInHierarchy).ToArray();
		}

		internal static IEnumerable<Object> Find(Type type, bool includeInactive)
		{
			// This stub searches only game objects and components, so asset types such as Material
			// or AudioClip are never found. Unity's FindObjectsOfType also returns loaded objects
			// of those types.
			IEnumerable<Object> all = typeof(Component).IsAssignableFrom(type) ? components : objects.Concat<Object>(components);
			foreach (Object o in all.ToArray())
			{
				GameObject g = o as GameObject ?? ((Component)o).go;
				if (type.IsInstanceOfType(o) && !o.destroyed && !g.isAsset && (includeInactive || g.activeInHierarchy)) yield return o;
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!obj || obj.dying) return;
			// Outside a frame this stub destroys at once, so the object is gone before Destroy
			// returns. Unity always waits until after the current update loop.
			if (t <= 0 && !inFrame) Kill(obj);
			else doomed.Add((obj, Time.time + t));
		}

		internal static void EndFrame()
		{
			for (;;)
			{
				float now = Time.time + 1e-4f;
				var due = doomed.Where(d => d.time <= now).ToList();
				if (due.Count == 0) break;
				doomed = doomed.Where(d => d.time > now).ToList();
				foreach (var d in due) Kill(d.obj);
			}
		}

		// destroys at once: OnDisable, then OnDestroy for every component concerned, then marks them destroyed
		internal static void Kill(Object obj)
		{
			// Destroying a Transform is silently ignored here, while Unity logs an error that a
			// Transform component can't be destroyed.
			if (obj.destroyed || obj.dying || obj is Transform) return;
			var go = obj as GameObject;
			List<GameObject> tree = go != null ? go.Tree(true) : new List<GameObject>();
			Component[] comps = go != null ? tree.SelectMany(g => g.components).ToArray() : obj is Component one ? new[] { one } : new Component[0];
			foreach (GameObject g in tree) g.dying = true;
			foreach (Component c in comps) c.dying = true;
			obj.dying = true;
			foreach (Component c in comps)
				if (c.on) { c.on = false; Send(c, "OnDisable"); }
			foreach (Component c in comps)
				if (c.awoken) Send(c, "OnDestroy");
			foreach (Component c in comps)
			{
				c.go.components.Remove(c);
				components.Remove(c);
				c.destroyed = true;
			}
			foreach (GameObject g in tree)
			{
				objects.Remove(g);
				g.destroyed = true;
			}
			if (go != null) go.tr.Attach(null);
			obj.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) return original.Copy();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			holdDepth++;
			try
			{
				GameObject copy = CloneTree(src, null, map);
				copy.name = src.name + "(Clone)";
				copy.tr.localPosition = position ?? src.tr.position;
				copy.tr.localRotation = rotation ?? src.tr.rotation;
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c) Serializer.CopyComponent(c, (Component)pair.Value, map);
			}
			finally { holdDepth--; }
			WakeAsleep();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name) { layer = src.layer, tag = src.tag, selfActive = src.selfActive };
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.Attach(parent);
			g.tr.localPosition = src.tr.localPosition;
			g.tr.localRotation = src.tr.localRotation;
			g.tr.localScale = src.tr.localScale;
			foreach (Component c in src.components.ToArray())
				if (!(c is Transform)) map[c] = AddComponent(g, c.GetType());
			foreach (Transform child in src.tr.children.ToArray()) CloneTree(child.go, g.tr, map);
			return g;
		}
	}

	// fills and copies fields the way Unity's serializer treats them
	static class Serializer
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Nested serialized objects stop at 7 levels here, while Unity's serializer allows 10.
		/// </summary>
		const int MaxDepth = 7;

		static bool IsPlainClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}

		internal static Type Element(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static bool IsSerializable(Type t, bool inList = false)
		{
			// Every value type counts as serializable in this stub. Unity serializes only
			// primitives, enums, its built-in structs and structs marked Serializable.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlainClass(t)) return true;
			Type e = Element(t);
			return e != null && !inList && IsSerializable(e, true);
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
				&& IsSerializable(f.FieldType);
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (Serialized(f)) yield return f;
		}

		// what a null serialized field holds after loading: "" for strings, empty arrays and lists, new plain objects
		static object Blank(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (Element(t) != null) return Activator.CreateInstance(t);
			return IsPlainClass(t) && depth < MaxDepth ? New(t, depth + 1) : null;
		}

		static object New(Type t, int depth)
		{
			object o = t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			Fill(o, null, depth);
			return o;
		}

		internal static void Fill(object o, Type stop, int depth)
		{
			foreach (FieldInfo f in SerializedFields(o.GetType(), stop))
				if (f.GetValue(o) == null) f.SetValue(o, Blank(f.FieldType, depth));
		}

		static object Copy(object v, Type declared, Dictionary<object, object> map, int depth)
		{
			if (v == null) return Blank(declared, depth);
			if (v is Object u) return map.TryGetValue(u, out object m) ? m : u;
			Type t = v.GetType();
			if (v is string || t.IsValueType) return v;
			Type e = Element(t);
			if (v is Array a)
			{
				Array r = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), e, map, depth), i);
				return r;
			}
			if (e != null)
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) r.Add(Copy(x, e, map, depth));
				return r;
			}
			if (depth >= MaxDepth) return null;
			object o = New(t, depth + 1);
			foreach (FieldInfo f in SerializedFields(t, null)) f.SetValue(o, Copy(f.GetValue(v), f.FieldType, map, depth + 1));
			return o;
		}

		// a behaviour gets its serialized fields, an engine component all its own state; references into the copied tree follow it
		internal static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Transform) return;
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
			if (src is MonoBehaviour)
			{
				foreach (FieldInfo f in SerializedFields(src.GetType(), typeof(MonoBehaviour)))
					f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, 0));
				return;
			}
			for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					object v = f.GetValue(src);
					f.SetValue(dst, v is Object u && map.TryGetValue(u, out object m) ? m : v);
				}
			dst.Cloned();
		}
	}
}
