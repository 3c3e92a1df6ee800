// Stand-in for Unity's engine: the host side that plays the engine's part (scenes, frames, device and input)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<KeyCode> pressed = new List<KeyCode>();
		static float fixedTime;
		static string prefs;

		public static float frameTime;
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static Touch[] touches;
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation;
		public static int screenWidth, screenHeight;
		public static bool isEditor;
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage;
		public static NetworkReachability internetReachability;
		public static string resourcesFolder;
		public static Dictionary<string, int> layers;

		public static List<string> log, openedURLs, movies, social, guiButtons;
		public static int vibrations;
		public static bool quit;

		static Host() { Defaults(); }

		public static void Reset()
		{
			World.Clear();
			scenes.Clear();
			Defaults();
		}

		static void Defaults()
		{
			frameTime = 1f / 30;
			mousePosition = Vector3.zero;
			mouseButton = false;
			touches = new Touch[0];
			acceleration = Vector3.zero;
			deviceOrientation = DeviceOrientation.LandscapeLeft;
			pressed.Clear();
			Input.Reset();
			screenWidth = 480;
			screenHeight = 320;
			// isEditor true with platform Android is a pair Unity never reports, since its editor
			// gives an editor platform.
			isEditor = true;
			platform = RuntimePlatform.Android;
			systemLanguage = SystemLanguage.English;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
			layers = new Dictionary<string, int>();
			log = new List<string>();
			openedURLs = new List<string>();
			movies = new List<string>();
			social = new List<string>();
			guiButtons = new List<string>();
			vibrations = 0;
			quit = false;
			prefs = null;
			PlayerPrefs.DeleteAll();
			Time.Reset();
			fixedTime = 0;
			// A fixed seed repeats the same random numbers on every run, unlike Unity, which seeds
			// itself afresh at startup.
			Random.seed = 0;
			Application.level = 0;
			RenderSettings.fog = false;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
			Social.Reset();
		}

		// setting it loads PlayerPrefs from that file when it exists; Application.Quit and PlayerPrefs.Save write it
		public static string prefsFile
		{
			get { return prefs; }
			set { prefs = value; if (value != null && File.Exists(value)) PlayerPrefs.Load(value); }
		}

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		public static void LoadScene(int index)
		{
			foreach (GameObject g in World.objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.isAsset && !g.keep) World.Kill(g);
			Application.level = index;
			// An unregistered index only logs an error after the old objects are gone, which
			// leaves an empty scene, where Unity keeps the current level.
			if (scenes.TryGetValue(index, out Action build)) BuildScene(build);
			else Debug.LogError("Level " + index + " is not registered");
			World.Broadcast("OnLevelWasLoaded", index);
		}

		public static void BuildScene(Action build)
		{
			World.sceneDepth++;
			try { build(); }
			finally { World.sceneDepth--; }
			World.WakeAsleep();
		}

		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			World.prefabDepth++;
			try { return build(); }
			finally { World.prefabDepth--; }
		}

		static FieldInfo Field(object target, string field)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		public static void SetField(object target, string field, object value)
		{
			FieldInfo f = Field(target, field);
			Type t = f.FieldType;
			if (value != null && !t.IsInstanceOfType(value))
			{
				Type e = Serializer.Element(t);
				if (t.IsEnum) value = Enum.ToObject(t, value);
				else if (value is Array a && e != null)
				{
					Array r = Array.CreateInstance(e, a.Length);
					Array.Copy(a, r, a.Length);
					value = t.IsArray ? r : Activator.CreateInstance(t, r);
				}
				else value = Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
			}
			f.SetValue(target, value);
		}

		public static object GetField(object target, string field) { return Field(target, field).GetValue(target); }

		public static void Step()
		{
			World.inFrame = true;
			try
			{
				float dt = frameTime * Time.timeScale;
				Time.Advance(frameTime, dt);
				Input.NewFrame(mouseButton, pressed, touches);
				pressed.Clear();
				touches = new Touch[0];
				World.StartPending();
				fixedTime += dt;
				Time.inFixed = true;
				try
				{
					// Fixed steps catch up in whole Time.fixedDeltaTime slices with 1e-6 of slack
					// for rounding, but unlike Unity there is no cap on how many run in one frame.
					while (fixedTime + 1e-6f >= Time.fixedDeltaTime)
					{
						fixedTime -= Time.fixedDeltaTime;
						World.Dispatch("FixedUpdate");
					}
				}
				finally { Time.inFixed = false; }
				World.StartPending();
				World.Dispatch("Update");
				foreach (AudioSource a in World.Active<AudioSource>()) a.Advance(frameTime);
				foreach (Animation a in World.Active<Animation>()) a.Advance(dt);
				World.Dispatch("LateUpdate");
				guiButtons.Clear();
				World.Dispatch("OnGUI");
				World.EndFrame();
			}
			finally { World.inFrame = false; }
			if (World.pendingLevel >= 0)
			{
				int level = World.pendingLevel;
				World.pendingLevel = -1;
				LoadScene(level);
			}
		}

		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += frameTime) Step();
		}

		public static void PressKey(KeyCode key) { pressed.Add(key); }

		public static void Click(Vector2 screenPoint)
		{
			mousePosition = screenPoint;
			mouseButton = true;
			Step();
			mouseButton = false;
			Step();
		}

		// the device sends the game to the background (true) or back to the front (false)
		public static void Pause(bool paused)
		{
			World.Broadcast("OnApplicationPause", paused);
			World.Broadcast("OnApplicationFocus", !paused);
		}
	}
}
