// Stand-in for Unity's engine: static services (time, application, screen, input, prefs, log, GUI, physics, social)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		internal static float now, delta, real;
		internal static int frames;
		internal static bool inFixed;
		public static float timeScale = 1, fixedDeltaTime = 0.02f;

		public static float time { get { return now; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float realtimeSinceStartup { get { return real; } }
		public static int frameCount { get { return frames; } }

		internal static void Reset() { now = delta = real = 0; frames = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
		internal static void Advance(float unscaled, float scaled) { frames++; real += unscaled; delta = scaled; now += scaled; }
	}

	public static class Application
	{
		internal static int level;
		public static bool isEditor { get { return Host.isEditor; } }
		/// <summary>
		/// This stub always gives true, while Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static SystemLanguage systemLanguage { get { return Host.systemLanguage; } }
		public static NetworkReachability internetReachability { get { return Host.internetReachability; } }
		public static int loadedLevel { get { return level; } }

		// the level loads at the end of the current frame
		public static void LoadLevelAsync(int index)
		{
			if (World.inFrame) World.pendingLevel = index;
			else Host.LoadScene(index);
		}

		/// <summary>
		/// This stub does nothing, while Unity cancels the quit that is under way.
		/// </summary>
		public static void CancelQuit() { }
		/// <summary>
		/// The address is only recorded in this stub, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Host.openedURLs.Add(url); }

		// the game saves in OnApplicationQuit, then the prefs are written
		public static void Quit()
		{
			World.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			Host.quit = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	public static class Input
	{
		static bool held, down, up;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];

		internal static void Reset() { held = down = up = false; keys = new HashSet<KeyCode>(); current = new Touch[0]; }

		internal static void NewFrame(bool button, IEnumerable<KeyCode> pressed, Touch[] touches)
		{
			down = button && !held;
			up = !button && held;
			held = button;
			keys = new HashSet<KeyCode>(pressed);
			current = touches ?? new Touch[0];
		}

		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Vector3 acceleration { get { return Host.acceleration; } }
		public static DeviceOrientation deviceOrientation { get { return Host.deviceOrientation; } }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked in this stub, so any other button gives false, unlike Unity,
		/// which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public static bool HasKey(string key) { return data.ContainsKey(key); }
		public static void DeleteKey(string key) { data.Remove(key); }
		public static void DeleteAll() { data.Clear(); }
		public static int GetInt(string key, int defaultValue = 0) { return data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return data.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { data[key] = value; }
		public static void SetFloat(string key, float value) { data[key] = value; }
		public static void SetString(string key, string value) { data[key] = value; }

		// the file holds one JSON object; each value is kept with a letter for its kind: "i:3", "f:0.5", "s:text"
		public static void Save()
		{
			if (Host.prefsFile == null) return;
			var file = data.ToDictionary(p => p.Key, p => p.Value is int i ? "i:" + i.ToString(CultureInfo.InvariantCulture)
				: p.Value is float f ? "f:" + f.ToString(CultureInfo.InvariantCulture) : "s:" + p.Value);
			File.WriteAllText(Host.prefsFile, JsonSerializer.Serialize(file));
		}

		internal static void Load(string path)
		{
			data.Clear();
			string text = File.ReadAllText(path);
			if (text.Trim().Length == 0) return;
			foreach (var p in JsonSerializer.Deserialize<Dictionary<string, string>>(text))
			{
				string v = p.Value.Substring(2);
				data[p.Key] = p.Value[0] == 'i' ? int.Parse(v, CultureInfo.InvariantCulture)
					: p.Value[0] == 'f' ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}
	}

	public static class Debug
	{
		static void Write(string line)
		{
			Console.WriteLine(line);
			Host.log.Add(line);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
	}

	public static class GUI
	{
		// GUI rects have their origin at the top left of the screen
		public static bool Button(Rect position, string text)
		{
			Host.guiButtons.Add(text);
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		/// <summary>
		/// Box and Label draw nothing in this stub, while Unity draws them on screen.
		/// </summary>
		public static void Box(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
	}

	// editor drawing: nothing to do outside the editor
	public static class Gizmos
	{
		public static Color color { set { } }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public static class Handheld
	{
		/// <summary>
		/// The path is only recorded and true always comes back in this stub, while Unity plays the
		/// movie.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Host.movies.Add(path);
			return true;
		}

		/// <summary>
		/// This stub only counts the call, while Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { Host.vibrations++; }
	}

	public static class Resources
	{
		// text files in the resources folder: path.xml, path.txt or the exact name
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt", "" })
			{
				string file = Path.Combine(Host.resourcesFolder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(builtIn, layerName);
			return i >= 0 && layerName != "" ? i : Host.layers.TryGetValue(layerName, out int l) ? l : -1;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		// the nearest collider box the ray enters within distance, among enabled colliders on active objects in the mask
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			bool found = false;
			// Each collider is tested by its axis-aligned bounds, so other shapes are hit as
			// boxes, unlike Unity, which tests each collider's own shape.
			foreach (Collider c in World.Active<Collider>())
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out float d)
					&& d >= 0 && d <= distance && (!found || d < hitInfo.distance))
				{
					hitInfo = new RaycastHit { distance = d, point = ray.GetPoint(d), collider = c };
					found = true;
				}
			return found;
		}
	}

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			/// <summary>
			/// This stub always reports success to the callback, while Unity's result comes from
			/// the platform's social service.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				Host.social.Add("Authenticate");
				callback?.Invoke(true);
			}
		}

		static LocalUser user = new LocalUser();
		internal static void Reset() { user = new LocalUser(); }

		public static ILocalUser localUser { get { return user; } }

		static void Record(string call, Action<bool> callback)
		{
			Host.social.Add(call);
			callback?.Invoke(true);
		}

		static void Report(string call, Action<bool> callback)
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
				callback?.Invoke(false);
			else
				Record(call, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture), callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("ReportScore " + board + " " + score, callback);
		}

		public static void ShowAchievementsUI() { Record("ShowAchievementsUI", null); }
		public static void ShowLeaderboardUI() { Record("ShowLeaderboardUI", null); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
