using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// builds the few objects a job needs the way a scene holds them, and plays the player's part
static class Stage
{
	// a fresh world: the engine's and the game's own singletons are gone
	public static void Reset()
	{
		Host.Reset();
		// The button counter restarts, so every test lays its buttons out in the same places.
		buttons = 0;
		// Every static field of the game's assembly is reset, except constants, readonly fields,
		// arrays and fields of open generic types. Value fields go to their defaults, game types,
		// delegates and Unity objects go to null, and other lists are emptied.
		foreach(Type type in typeof(Game).Assembly.GetTypes())
			foreach(FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if(!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters && !f.FieldType.IsArray)
				{
					if(f.FieldType.IsValueType)
						f.SetValue(null, Activator.CreateInstance(f.FieldType));
					else if(f.FieldType.Assembly == type.Assembly || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
						f.SetValue(null, null);
					else if(f.GetValue(null) is System.Collections.IList list)
						list.Clear();
				}
	}

	// builds a scene, wakes it and runs its first frame
	public static void Build(Action build)
	{
		Host.BuildScene(build);
		Host.Step();
	}

	public static T Add<T>(string name = null, Component parent = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		if(parent != null)
			go.transform.parent = parent.transform;
		// A new GameObject already has some components, such as its Transform, so an existing one
		// is returned instead of adding a second.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// the main camera and the menus' UIManager under it, as a menu scene holds them
	public static UIManager Ui()
	{
		Camera main = Add<Camera>("Main Camera");
		main.tag = "MainCamera";
		Camera c = Add<Camera>("UIManager", main);
		c.orthographic = true;
		c.orthographicSize = 1;
		c.tag = "UIManager";
		return c.gameObject.AddComponent<UIManager>();
	}

	static int buttons;

	// a button of the menus, in its own place under the UIManager
	public static T Button<T>(Component parent, string name = null) where T : UIView
	{
		T b = Add<T>(name, parent);
		b.size = new Vector2(0.2f, 0.2f);
		// Buttons go on a grid six across, 0.5 apart in x and 0.3 apart in y, starting from
		// (-1.25, -0.75). The seventh lands at (-1.25, -0.45), so no tap hits two buttons.
		b.transform.localPosition = new Vector3(-1.25f + buttons % 6 * 0.5f, -0.75f + buttons / 6 % 6 * 0.3f, 1);
		buttons++;
		b.meshRenderer.enabled = true;
		return b;
	}

	public static UIButton Button(Component parent, string name = null)
	{
		return Button<UIButton>(parent, name);
	}

	public static UITextView Text(Component parent, string name = null)
	{
		return Add<UITextView>(name, parent);
	}

	// the player's finger on a button: down one frame, up the next, through Input and UIManager
	public static void Tap(UIView b)
	{
		Host.Click(ScreenPoint(b.position));
	}

	public static Vector3 ScreenPoint(Vector3 world)
	{
		return UIManager.current.camera.WorldToScreenPoint(world);
	}
}
