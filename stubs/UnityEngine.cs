// Stand-in for the Unity engine's runtime (namespace UnityEngine), which can't be had here: game
// objects and components, messages, the lifecycle, Invoke, input, time, a plain 2D physics step,
// PlayerPrefs and the page calls, with only the members that the game's scripts call. EngineHost at
// the end is the part a host program drives. Not the engine: no rendering, no scene files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for a destroyed object, as the engine's objects test.</summary>
		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>Removes a game object with its children at once.</summary>
		public static void Destroy(Object o) {
			GameObject go = (GameObject)o;
			foreach (GameObject g in go.Tree(true).ToList()) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				GameObject.all.Remove(g);
			}
			go.transform.SetParent(null, true);
		}

		public static Object Instantiate(Object original) {
			return Clone((GameObject)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Copies the object with its components and children; the copy wakes as a new object.
		static GameObject Clone(GameObject original, Transform parent) {
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.components.Clear();
			foreach (Component c in original.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is Transform t) {
					t.children = new List<Transform>();
					t.SetParent(null, false);
					copy.transform = t;
				}
				if (k is MonoBehaviour mb) mb.awoken = mb.onEnabled = mb.started = false;
				copy.components.Add(k);
			}
			copy.transform.SetParent(parent, false);
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		/// <summary>Every live object of the loaded scene, prefabs included, in creation order.</summary>
		internal static List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		/// <summary>This object and its children, depth first; with inactive ones only when asked.</summary>
		internal IEnumerable<GameObject> Tree(bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			return Tree(false).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>A RectTransform replaces the plain transform, as on UI objects; add it before
		/// the object is placed under a parent.</summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			if (c is Transform t) {
				transform = t;
				components[0] = t;
			} else {
				components.Add(c);
			}
			return c;
		}

		public static GameObject FindWithTag(string tag) {
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}

		/// <summary>Calls the method on this object, then on each parent, active objects only.</summary>
		public void SendMessageUpwards(string methodName, object value = null) {
			for (Transform t = transform; t != null; t = t.parent) {
				if (t.gameObject.activeInHierarchy) EngineHost.SendTo(t.gameObject, methodName, value);
			}
		}

		/// <summary>Calls the method on this object and all its active children.</summary>
		public void BroadcastMessage(string methodName, object value = null) {
			foreach (GameObject g in gameObject.Tree(false).ToList()) EngineHost.SendTo(g, methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, onEnabled, started;

		public void Invoke(string methodName, float time) {
			EngineHost.invokes.Add(new EngineHost.Pending { target = this, method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			EngineHost.invokes.Add(new EngineHost.Pending { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() {
			EngineHost.invokes.RemoveAll(p => p.target == this);
		}

		public bool IsInvoking(string methodName) {
			return EngineHost.invokes.Any(p => p.target == this && p.method == methodName);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the world position, as SetParent(parent) does.</summary>
		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		/// <summary>A child moves and turns with its parent (turns about z only).</summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.rotation.eulerAngles.z); }
			set { localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.rotation.eulerAngles.z); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : Quaternion.Euler(parentTransform.rotation.eulerAngles + localRotation.eulerAngles); }
			set { localRotation = parentTransform == null ? value : Quaternion.Euler(value.eulerAngles - parentTransform.rotation.eulerAngles); }
		}

		public void Rotate(Vector3 eulers) {
			localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers);
		}

		public void SetParent(Transform parent) {
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		static Vector3 Turn(Vector3 v, float degrees) {
			float r = degrees * Mathf.Deg2Rad, cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public static class Time {
		internal static double now, levelLoad;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
	}

	public enum KeyCode { Escape, Mouse0 }

	/// <summary>Buttons and keys by name (Jump, Horizontal, Escape, Mouse0), held as the host says.</summary>
	public static class Input {
		internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
		internal static bool axesReset;

		public static bool GetButton(string buttonName) {
			return held.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName) {
			return held.Contains(buttonName) && !last.Contains(buttonName);
		}

		public static float GetAxis(string axisName) {
			return !axesReset && held.Contains(axisName) ? 1f : 0f;
		}

		public static bool GetKeyUp(KeyCode key) {
			return last.Contains(key.ToString()) && !held.Contains(key.ToString());
		}

		public static bool GetMouseButtonUp(int button) {
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		/// <summary>Axes read 0 until the end of the next frame.</summary>
		public static void ResetInputAxes() {
			axesReset = true;
		}
	}

	public static class Debug {
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void Log(object message, Object context) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogWarning(object message, Object context) {
			LogWarning(message);
		}
	}

	public static class Application {
		public static void LoadLevel(int index) {
			EngineHost.pendingScene = index;
		}

		public static void Quit() {
			EngineHost.Send("OnApplicationQuit", null);
			EngineHost.Running = false;
		}

		/// <summary>The page's part: the call is printed on standard output.</summary>
		public static void ExternalCall(string functionName, params object[] args) {
			Console.WriteLine("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")");
		}

		public static void ExternalEval(string script) {
			Console.WriteLine("ExternalEval: " + script);
		}
	}

	/// <summary>Integer settings kept in a file: Save writes it and the next start reads it.</summary>
	public static class PlayerPrefs {
		/// <summary>The file; PLAYERPREFS_FILE sets it, by default playerprefs.txt in the working folder.</summary>
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, int> values = new Dictionary<string, int>();

		internal static void Load() {
			values = File.Exists(path)
				? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1], CultureInfo.InvariantCulture))
				: new Dictionary<string, int>();
		}

		public static int GetInt(string key) {
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteAll() {
			values.Clear();
		}

		public static void Save() {
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value.ToString(CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>Stand-in only: what the host program does with the runtime above. It registers and
	/// loads scenes, runs frames of 1/60 s with the input it is given, and sends messages to the scene.
	/// Time is simulated: frames run as fast as the machine allows.</summary>
	public static class EngineHost {
		public const float frameTime = 1f / 60f;
		const float wheelRadius = 0.1f;
		const float drag = 1f;

		internal class Pending {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		internal static List<Pending> invokes = new List<Pending>();
		internal static int pendingScene = -1;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double fixedTime;

		/// <summary>False once the game has quit.</summary>
		public static bool Running { get; internal set; }

		/// <summary>The build of a scene: it creates the scene's objects.</summary>
		public static void RegisterScene(int index, Action build) {
			scenes[index] = build;
		}

		/// <summary>Starts the program afresh: reads PlayerPrefs and loads the scene.</summary>
		public static void Start(int scene) {
			Time.now = fixedTime = 0;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Input.held.Clear();
			Input.last.Clear();
			PlayerPrefs.Load();
			Running = true;
			Load(scene);
		}

		static void Load(int index) {
			GameObject.all.ToList().ForEach(Object.Destroy);
			invokes.Clear();
			pendingScene = -1;
			Time.levelLoad = Time.now;
			scenes[index]();
		}

		/// <summary>One frame with these buttons and keys held.</summary>
		public static void Frame(params string[] held) {
			Input.last = Input.held;
			Input.held = new HashSet<string>(held);
			Time.deltaTime = frameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			Wake();
			while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= Time.now) {
				fixedTime += Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				PhysicsStep(Time.fixedDeltaTime);
				Time.deltaTime = frameDelta;
			}
			RunInvokes();
			Each("Update");
			Each("LateUpdate");
			Input.axesReset = false;
			if (pendingScene >= 0) Load(pendingScene);
		}

		/// <summary>Sends the message to every active object, as a button wired to it or the window would.</summary>
		public static void Send(string methodName, object value) {
			foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy).ToList()) SendTo(g, methodName, value);
		}

		internal static void SendTo(GameObject go, string methodName, object value) {
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Call(mb, methodName, value);
		}

		/// <summary>Calls a public or private method by name, with the value or without; an
		/// exception is logged and the game goes on, as in the engine.</summary>
		static void Call(MonoBehaviour target, string methodName, object value = null) {
			Type type = target.GetType();
			MethodInfo method = Find(type, methodName);
			if (method == null || target.destroyed) return;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = null;
			if (parameters.Length == 1) {
				Type p = parameters[0].ParameterType;
				args = new[] { value == null ? (p.IsValueType ? Activator.CreateInstance(p) : null)
					: p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, CultureInfo.InvariantCulture) };
			}
			try {
				method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine("Exception in " + type.Name + "." + methodName + ": " + e.InnerException);
			}
		}

		static MethodInfo Find(Type type, string methodName) {
			if (!methods.TryGetValue((type, methodName), out MethodInfo method)) {
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				methods[(type, methodName)] = method;
			}
			return method;
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all.ToList()) {
				bool active = g.activeInHierarchy;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>()) {
					if (active) live.Add(mb);
					if (!active || !mb.enabled) mb.onEnabled = false;
				}
			}
			return live;
		}

		// Awake when an object is first active, OnEnable at each activation, Start before the first update.
		static void Wake() {
			for (bool again = true; again;) {
				again = false;
				List<MonoBehaviour> live = Behaviours();
				foreach (MonoBehaviour mb in live.Where(mb => !mb.awoken)) {
					mb.awoken = true;
					Call(mb, "Awake");
				}
				foreach (MonoBehaviour mb in live.Where(mb => mb.enabled && !mb.onEnabled && !mb.destroyed)) {
					mb.onEnabled = true;
					Call(mb, "OnEnable");
				}
				foreach (MonoBehaviour mb in live.Where(mb => mb.enabled && !mb.started && !mb.destroyed)) {
					mb.started = again = true;
					Call(mb, "Start");
				}
			}
		}

		static void Each(string methodName) {
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.enabled && mb.started && mb.gameObject.activeInHierarchy) Call(mb, methodName);
			}
		}

		static void RunInvokes() {
			Pending next;
			while ((next = invokes.Where(p => p.due <= Time.now).OrderBy(p => p.due).FirstOrDefault()) != null) {
				if (next.rate > 0) next.due += next.rate;
				else invokes.Remove(next);
				Call(next.target, next.method);
			}
		}

		// A joint with its motor on rolls its body like a wheel; other bodies slow by the drag; every
		// body moves and turns. A body whose x crosses a gate (a trigger with no body) triggers it.
		static void PhysicsStep(float dt) {
			List<Rigidbody2D> bodies = GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
			List<float> before = bodies.Select(b => b.transform.position.x).ToList();
			foreach (Rigidbody2D body in bodies) {
				WheelJoint2D joint = body.GetComponent<WheelJoint2D>();
				if (joint != null && joint.useMotor) body.velocity.x = -joint.motor.motorSpeed * Mathf.Deg2Rad * wheelRadius;
				else body.velocity *= Math.Max(0f, 1f - drag * dt);
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.Rotate(new Vector3(0, 0, body.angularVelocity * dt));
			}
			List<GameObject> gates = GameObject.all.Where(g => g.activeInHierarchy && g.GetComponent<Rigidbody2D>() == null
				&& g.components.Any(c => c is MonoBehaviour && Find(c.GetType(), "OnTriggerEnter2D") != null)).ToList();
			foreach (GameObject gate in gates) {
				float x = gate.transform.position.x;
				for (int i = 0; i < bodies.Count; i++) {
					if ((before[i] < x) != (bodies[i].transform.position.x < x) && gate.activeInHierarchy) SendTo(gate, "OnTriggerEnter2D", null);
				}
			}
		}
	}
}
