// Stand-in for the Unity engine's built-in components: rendering, text, lights, cameras, audio,
// animation and a plain physics with no solver. Nothing is drawn or heard: each keeps the values
// the game sets, and the host reads them back. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class MovieTexture : Texture
	{
		float startedAt = float.NegativeInfinity;
		public float duration;
		public void Play() { startedAt = Time.time; }
		public bool isPlaying { get { return Time.time < startedAt + duration; } }
	}
	public class Shader : Object { }

	public class Material : Object
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public IEnumerable<KeyValuePair<string, object>> Values { get { return values; } }   // host
		public Shader shader;
		public Texture mainTexture;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color value) { values[property] = value; }
		public Color GetColor(string property) { object v; return values.TryGetValue(property, out v) && v is Color ? (Color)v : new Color(1, 1, 1, 1); }
		public void SetFloat(string property, float value) { values[property] = value; }
		public void SetVector(string property, Vector4 value) { values[property] = value; }
		internal Material Copy()
		{
			Material m = new Material { name = name, shader = shader, mainTexture = mainTexture };
			foreach (KeyValuePair<string, object> v in values) m.values[v.Key] = v.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		Material own;
		public bool enabled = true;
		public Material material { get { return own ?? (own = new Material { name = name }); } set { own = value; } }
		/// <summary>
		/// Here sharedMaterial is the same per-renderer material as material, so setting one sets
		/// both. In Unity, material makes a copy of the shared material on first use, and
		/// sharedMaterial stays the common one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Bounds bounds { get { return Physics.Box(transform); } }
		public bool isVisible { get { return enabled && gameObject.active; } }
		internal override void OnCloned() { if (own != null) own = own.Copy(); }
	}
	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public float intensity = 1;
		public LightType type = LightType.Point;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { GameObject o = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(g => g.camera && g.camera.enabled); return o ? o.camera : null; } }
		public static Camera mainCamera { get { return main; } }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
		// A ray along the camera's forward from the point of its plane that the pixel maps to.
		public Ray ScreenPointToRay(Vector3 p)
		{
			// Every camera is treated as orthographic, with rays running parallel to forward from
			// points on its plane. In Unity, a perspective camera's rays start at the camera and
			// spread out through each pixel.
			float h = orthographicSize, w = h * pixelWidth / pixelHeight;
			Vector3 origin = transform.position + transform.right * ((p.x / pixelWidth - 0.5f) * 2 * w) + transform.up * ((p.y / pixelHeight - 0.5f) * 2 * h);
			return new Ray(origin, transform.forward);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}
	public enum AudioRolloffMode { Logarithmic, Linear }
	public class AudioSource : Behaviour
	{
		float startedAt = float.NegativeInfinity, delay;
		internal AudioClip playing;
		public AudioClip clip;
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;
		public AudioRolloffMode rolloffMode;
		public void Play() { Play(0); }
		public void Play(ulong delaySamples) { PlayClip(clip, delaySamples / 44100f); }
		public void PlayOneShot(AudioClip oneShot) { PlayClip(oneShot, 0); }
		void PlayClip(AudioClip c, float after)
		{
			playing = c;
			startedAt = Time.time;
			delay = after;
		}
		public void Stop() { playing = null; }
		public bool isPlaying { get { return playing && Time.time < startedAt + delay + playing.length / Math.Abs(pitch); } }
		public AudioClip playingClip { get { return isPlaying ? playing : null; } }   // host
	}
	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationClip : Object
	{
		public float length;
	}
	public class AnimationState
	{
		public string name;
		public float speed = 1, length;
	}
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal AnimationState current;
		float startedAt, playTime;
		string first;
		public AnimationClip clip;
		public void AddClip(AnimationClip added, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = added.length };
			if (clip == null) { clip = added; first = newName; }
		}
		public AnimationState this[string stateName] { get { AnimationState s; return states.TryGetValue(stateName, out s) ? s : null; } }
		public bool Play() { return first != null && Play(first); }
		public bool Play(string stateName)
		{
			AnimationState s = this[stateName];
			if (s == null) { Debug.Log("The animation state " + stateName + " could not be played because it couldn't be found!"); return false; }
			current = s;
			startedAt = Time.time;
			playTime = s.speed == 0 ? float.PositiveInfinity : s.length / Math.Abs(s.speed);
			return true;
		}
		public void CrossFade(string stateName) { Play(stateName); }
		/// <summary>
		/// The fade length is ignored and the new state starts at once; Unity blends the two states
		/// over fadeLength seconds.
		/// </summary>
		public void CrossFade(string stateName, float fadeLength) { Play(stateName); }
		public void Stop() { current = null; }
		public bool isPlaying { get { return current != null && Time.time < startedAt + playTime; } }
		public string playingName { get { return isPlaying ? current.name : null; } }   // host
		internal override void OnCloned()
		{
			states = states.ToDictionary(s => s.Key, s => new AnimationState { name = s.Value.name, speed = s.Value.speed, length = s.Value.length });
			current = null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Bounds bounds { get { return Physics.Box(transform); } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d;
			hitInfo = new RaycastHit();
			// The box is axis-aligned from position and lossy scale, so rotation never turns it;
			// in Unity, a collider's shape turns with its object.
			if (!bounds.IntersectRay(ray, out d) || d <= 0 || d > maxDistance) return false;
			hitInfo = new RaycastHit { collider = this, distance = d, point = ray.origin + ray.direction * d };
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		// Forces act over one fixed step.
		public void AddForce(Vector3 force) { velocity += force / mass * PlayerLoop.FrameTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(float x, float y, float z) { AddForce(transform.rotation * new Vector3(x, y, z)); }
		public void AddExplosionForce(float force, Vector3 at, float radius)
		{
			Vector3 away = position - at;
			float falloff = radius > 0 ? Mathf.Clamp01(1 - away.magnitude / radius) : 1;
			AddForce(away.normalized * force * falloff);
		}
		public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * PlayerLoop.FrameTime; }
		public void MovePosition(Vector3 p) { position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		internal void Move(float dt)
		{
			// Only velocity moves the body and no gravity is added, while a Unity rigidbody falls
			// under gravity by default.
			position += velocity * dt;
			if (angularVelocity != Vector3.zero) transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}
	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Rigidbody rigidbody { get { return collider ? collider.rigidbody : null; } }
		public Transform transform { get { return collider ? collider.transform : null; } }
		public GameObject gameObject { get { return collider ? collider.gameObject : null; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<Tuple<int, int>> ignoredLayers = new HashSet<Tuple<int, int>>();
		internal static readonly HashSet<Tuple<Collider, Collider>> ignoredPairs = new HashSet<Tuple<Collider, Collider>>();
		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			if (ignore) ignoredLayers.Add(Tuple.Create(Math.Min(a, b), Math.Max(a, b)));
			else ignoredLayers.Remove(Tuple.Create(Math.Min(a, b), Math.Max(a, b)));
		}
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers.Contains(Tuple.Create(Math.Min(a, b), Math.Max(a, b))); }
		public static void IgnoreCollision(Collider a, Collider b) { ignoredPairs.Add(Tuple.Create(a, b)); ignoredPairs.Add(Tuple.Create(b, a)); }
		// Host: whether the game told Physics that these two do not collide.
		public static bool Ignored(Collider a, Collider b)
		{
			return GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || ignoredPairs.Contains(Tuple.Create(a, b));
		}

		// An object's box: its position and scale.
		internal static Bounds Box(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, ~(1 << 2)); }
		// Enabled colliders of active objects on the mask, nearest first; one the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			Ray ray = new Ray(origin, direction);
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject o in PlayerLoop.SceneObjects.Where(g => g.active && (layerMask & 1 << g.layer) != 0))
			{
				Collider c = o.collider;
				RaycastHit hit;
				if (c && c.enabled && c.Raycast(ray, out hit, maxDistance) && hit.distance < hitInfo.distance) hitInfo = hit;
			}
			return hitInfo.collider != null;
		}
	}
}
