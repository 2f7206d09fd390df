// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, messages, coroutines and the player loop. Written from the game's calls;
// members marked "host" are what the host program (example/) uses to build scenes and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Equals compares references only, so a destroyed object is not Equals(null) in this stub,
		/// unlike Unity, where Equals follows the same rule as == and a destroyed object equals
		/// null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) PlayerLoop.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static Object Instantiate(Object original) { return PlayerLoop.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return PlayerLoop.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			PlayerLoop.objects.Add(this);
		}

		// Active in the hierarchy: the object and every parent.
		public bool active
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}
		public GameObject gameObject { get { return this; } }

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			PlayerLoop.pendingAwake.Add(c);
			if (!PlayerLoop.building) PlayerLoop.AwakePending();
			return c;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			if (active) found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			if (!PlayerLoop.Send(this, method, value)) Debug.Log("Error: SendMessage " + method + " has no receiver!");
		}
		public void BroadcastMessage(string method) { BroadcastMessage(method, null); }
		public void BroadcastMessage(string method, object value)
		{
			bool received = false;
			foreach (GameObject go in SelfAndChildren()) if (go.active) received |= PlayerLoop.Send(go, method, value);
			if (!received) Debug.Log("Error: BroadcastMessage " + method + " has no receiver!");
		}
		internal IEnumerable<GameObject> SelfAndChildren()
		{
			yield return this;
			foreach (Transform child in transform)
				foreach (GameObject go in child.gameObject.SelfAndChildren()) yield return go;
		}
		internal string Path() { return transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name; }

		static IEnumerable<GameObject> Live() { return PlayerLoop.objects.Where(o => o.active && !o.isPrefab).ToList(); }
		public static GameObject Find(string name) { return Live().FirstOrDefault(o => o.name == name || name.Contains("/") && o.Path().EndsWith("/" + name)); }
		/// <summary>
		/// An unknown tag gives null in this stub, unlike Unity, which throws a UnityException for
		/// a tag that is not defined in the project's tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Live().FirstOrDefault(o => o.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().Where(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Light light { get { return gameObject.light; } }
		public Camera camera { get { return gameObject.camera; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		// A copy's own state after Instantiate has copied the fields (host).
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable in this stub, unlike Unity,
		/// where enabled is a property whose changes call those messages. Here only the player
		/// loop's checks read it.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> routine = new Stack<IEnumerator>();
		internal float waitUntil;
		internal int waitFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.routine.Push(routine);
			PlayerLoop.Advance(co);
			return co;
		}
		public void Invoke(string method, float time) { PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = method, at = Time.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 worldUp) { if (target != position) rotation = Quaternion.LookRotation(target - position, worldUp); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}

	// The player loop: one Step a frame (host).
	public static class PlayerLoop
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> pendingAwake = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool building;
		static float fixedTime;
		static int frame;
		public const float FrameTime = 0.02f;

		// Host: objects made between BeginScene and EndScene get Awake once the scene is built.
		public static void BeginScene() { building = true; }
		public static void EndScene() { building = false; AwakePending(); }
		// Host: keeps an object and its children out of the scene, to be Instantiated.
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (GameObject o in go.SelfAndChildren()) o.isPrefab = true;
			return go;
		}
		// Host: a fresh run: no objects, prefs, inputs or settings of an earlier one.
		public static void Reset()
		{
			objects.Clear(); pendingAwake.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			PlayerPrefs.values.Clear(); Physics.ignoredLayers.Clear(); Physics.ignoredPairs.Clear(); Resources.assets.Clear();
			Input.Reset();
			Time.timeScale = 1; AudioListener.volume = 1; Application.quitRequested = false;
			Screen.width = 1024; Screen.height = 768; Screen.fullScreen = false; Screen.showCursor = true; Screen.lockCursor = false;
		}
		// Host: every live object of the scene, in the order they were made.
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => !o.isPrefab && !o.destroyed); } }

		internal static void AwakePending()
		{
			foreach (Component c in pendingAwake.ToList())
			{
				if (c.destroyed || c.gameObject.isPrefab) { pendingAwake.Remove(c); continue; }
				if (!c.gameObject.active) continue;
				pendingAwake.Remove(c);
				c.awoken = true;
				if (c is MonoBehaviour) Call((MonoBehaviour)c, "Awake", null);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.active && !o.isPrefab).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && b.awoken).ToList();
		}

		// Host: run one frame of FrameTime real seconds, scaled by Time.timeScale.
		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			AwakePending();
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.enabled && b.gameObject.active && !b.destroyed)
				{
					b.started = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
				}
			float frameDelta = Time.deltaTime;
			for (fixedTime += frameDelta; fixedTime >= FrameTime - 1e-6f; fixedTime -= FrameTime)
			{
				Time.deltaTime = FrameTime;
				Message("FixedUpdate");
				foreach (GameObject o in objects.Where(o => o.active && !o.isPrefab).ToList())
				{
					Rigidbody rb = o.rigidbody;
					if (rb && !rb.isKinematic) rb.Move(FrameTime);
				}
			}
			Time.deltaTime = frameDelta;
			Message("Update");
			foreach (Coroutine co in coroutines.ToList())
				if (co.routine.Count > 0 && Time.time >= co.waitUntil && frame > co.waitFrame) Advance(co);
			foreach (Invocation call in invokes.Where(c => c.at <= Time.time).ToList())
			{
				invokes.Remove(call);
				if (call.owner) Call(call.owner, call.method, null);
			}
			Message("LateUpdate");
			// OnGUI is called once a frame here, unlike Unity, which calls it at least twice a
			// frame, once per GUI event such as layout and repaint, and more often when input
			// events arrive.
			Message("OnGUI");
			EndFrame();
		}

		static void Message(string method)
		{
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled && b.gameObject.active && !b.destroyed) Call(b, method, null);
		}

		static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.Key);
			}
			Input.EndFrame();
			Application.LoadPending();
		}

		/// <summary>
		/// Destroying sends no OnDestroy or OnDisable in this stub, unlike Unity, which calls
		/// OnDestroy on each script of the destroyed object and of its children.
		/// </summary>
		internal static void Remove(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject o in go.SelfAndChildren().ToList())
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
				objects.Remove(o);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		// Unloads the scene: every object but the prefabs goes.
		internal static void Clear()
		{
			foreach (GameObject o in objects.Where(o => !o.isPrefab).ToList()) Remove(o);
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
		}

		internal static void Advance(Coroutine co)
		{
			// A coroutine stops here only when its owner or the owner's object is destroyed, so it
			// keeps running on an inactive object, unlike Unity, where deactivating the object
			// stops all its coroutines.
			if (!co.owner || co.owner.gameObject.destroyed) { coroutines.Remove(co); return; }
			while (co.routine.Count > 0)
			{
				IEnumerator e = co.routine.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex); more = false; co.routine.Clear(); }
				if (!more) { if (co.routine.Count > 0) co.routine.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.routine.Push((IEnumerator)y); continue; }
				co.waitUntil = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : Time.time;
				co.waitFrame = frame;
				if (!coroutines.Contains(co)) coroutines.Add(co);
				return;
			}
			coroutines.Remove(co);
		}

		// Calls a message method by reflection, private or public, inherited or virtual.
		internal static object Call(Component target, string method, object arg)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == method && x.GetParameters().Length <= 1).OrderByDescending(x => arg != null ? x.GetParameters().Length : -x.GetParameters().Length).FirstOrDefault();
				if (m == null) continue;
				try { return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
				catch (TargetInvocationException ex) { Report(ex.InnerException); }
				return null;
			}
			return null;
		}

		internal static bool Has(Component target, string method)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				if (t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(x => x.Name == method)) return true;
			return false;
		}

		// Host: a message to every script of an object, as the engine delivers OnMouseDown or OnTriggerEnter.
		public static bool Send(GameObject go, string method, object arg)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed && Has(b, method)) { received = true; Call(b, method, arg); }
			return received;
		}

		static void Report(Exception ex) { Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }

		// A copy of an object with its children and components, fields pointing inside it pointed at the copy,
		// put in place before it wakes.
		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject root = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject clone = Copy(root, null, map);
			clone.name = root.name + "(Clone)";
			// An inactive prefab root gives an active copy in this stub, unlike Unity, where the
			// instance keeps the prefab's active state.
			clone.activeSelf |= root.isPrefab;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				Component to = (Component)pair.Value;
				// Every instance field is copied, private unmarked ones included, and Object
				// fields and Object arrays that point inside the copied hierarchy are redirected
				// to the copy. Unity's Instantiate copies only serialized fields (public or marked
				// SerializeField), leaving the rest at their defaults, and deep-copies serialized
				// lists and nested classes, which this stub shares with the original.
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(to, Remap(f.GetValue(from), map));
				to.OnCloned();
			}
			if (place != null) place(clone.transform);
			building = wasBuilding;
			if (!building) AwakePending();
			return map[original];
		}

		static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name) { tag = from.tag, layer = from.layer, activeSelf = from.activeSelf };
			map[from] = to;
			map[from.transform] = to.transform;
			to.transform.parent = parent;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components.Where(c => !(c is Transform) && !c.destroyed)) map[c] = to.AddComponent(c.GetType());
			foreach (Transform child in from.transform) Copy(child.gameObject, to.transform, map);
			return to;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o)) return map[o];
			Array a = value as Array;
			if (a == null || !typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) return value;
			Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
			return copy;
		}
	}
}
