// Stand-in for Unity's engine: built-in components and assets (camera, renderers, colliders, animation, audio, materials)
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, near = 0.3f, far = 1000;
		public Rect rect = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;

		// the first enabled camera tagged "MainCamera"
		public static Camera main { get { return World.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		/// <summary>
		/// aspect is read-only in this stub and always follows the screen size and rect, while
		/// Unity's Camera.aspect can also be set.
		/// </summary>
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		// half the view's height at distance 1 (perspective) or in world units (orthographic)
		float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			return new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		// rays start on the near plane
		public Ray ViewportPointToRay(Vector3 position)
		{
			Transform t = transform;
			float h = HalfHeight;
			var d = new Vector3((position.x * 2 - 1) * h * aspect, (position.y * 2 - 1) * h, 1);
			if (orthographic) return new Ray(t.position + t.rotation * new Vector3(d.x, d.y, near), t.forward);
			return new Ray(t.position + t.rotation * d * near, t.rotation * d);
		}

		// x and y from 0 to 1 across the camera's view, z the distance in front of the camera
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = orthographic ? HalfHeight : HalfHeight * l.z;
			return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

		internal bool Sees(Vector3 p, int layer)
		{
			if (!enabled || (cullingMask & (1 << layer)) == 0) return false;
			Vector3 v = WorldToViewportPoint(p);
			return v.z >= near && v.z <= far && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
		}
	}

	// a box centred on the transform with the transform's scale for its size, unless one was set
	internal struct Box
	{
		bool set;
		Vector3 offset, size;

		internal Bounds Get(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Bounds(t.position + offset, set ? size : new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}

		internal void Set(Transform t, Bounds b) { set = true; offset = b.center - t.position; size = b.size; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Box box;

		public Material sharedMaterial { get; set; }

		public Bounds bounds { get { return box.Get(transform); } set { box.Set(transform, value); } }

		public bool isVisible
		{
			// Visibility here checks only the centre of the bounds against each active, enabled
			// camera's view and culling mask. Unity counts a renderer as visible when any camera
			// renders any part of it, the scene view included.
			get { return enabled && !go.isAsset && go.activeInHierarchy && World.Active<Camera>().Any(c => c.Sees(bounds.center, go.layer)); }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		Box box;
		/// <summary>
		/// These bounds can be set in this stub and default to a box the size of the transform's
		/// scale. In Unity, Collider.bounds is read-only and comes from the collider's shape.
		/// </summary>
		public Bounds bounds { get { return box.Get(transform); } set { box.Set(transform, value); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
	}

	public class AnimationState
	{
		public string name;
		public float length, time, speed = 1;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

		// what a clip in the scene file gives
		public void AddClip(string name, float length) { states[name] = new AnimationState { name = name, length = length }; }

		public bool Play(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s)) return false;
			foreach (AnimationState o in states.Values) o.enabled = false;
			s.enabled = true;
			s.time = 0;
			return true;
		}

		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Values)
				if (s.enabled && (s.time += dt * s.speed) >= s.length && wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong)
				{
					s.enabled = false;
					s.time = 0;
				}
		}

		internal override void Cloned()
		{
			states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, speed = p.Value.speed });
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts 1 second here unless this field is set. In Unity, a clip's length is
		/// read-only and comes from its audio data.
		/// </summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }

		// plays from where a pause left off, or from the start
		public void Play()
		{
			if (playing) time = 0;
			playing = clip != null;
		}

		public void Pause() { playing = false; }
		public void Stop() { playing = false; time = 0; }

		internal void Advance(float dt)
		{
			if (!playing || !enabled || clip == null) return;
			time += dt * pitch;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length;
			else Stop();
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return scales.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.one; }

		internal override Object Copy() { return new Material(this) { name = name + "(Clone)" }; }
	}
}
