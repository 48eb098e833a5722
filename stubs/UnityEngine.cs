// Stand-in for the Unity engine (UnityEngine): not the engine, only the types and members that the
// scripts in src/ call, with a frame loop, box physics and input that a host drives through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString () { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct Touch {
		public Vector2 position;
	}

	public class Collision {
		public Collider collider;
	}

	public class UnityException : Exception {}

	public class WaitForEndOfFrame {}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject go = Clone((GameObject)original, null);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		private static GameObject Clone (GameObject original, Transform parent) {
			GameObject go = new GameObject(original.name + (parent == null ? "(Clone)" : string.Empty));
			go.tag = original.tag;
			go.activeSelf = original.activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.rotation = original.transform.rotation;
			go.transform.localScale = original.transform.localScale;
			foreach(Component c in original.components.Where(c => !(c is Transform))) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if(copy is MonoBehaviour) {
					((MonoBehaviour)copy).started = false;
				}
				go.components.Add(copy);
			}
			for (int i = 0; i < original.transform.childCount; i++) {
				Clone(original.transform.GetChild(i).gameObject, go.transform);
			}
			return go;
		}

		public static void Destroy (Object obj) {
			Engine.destroyed.Add(obj);
		}

		public static T FindObjectOfType<T> () where T : Component {
			return Engine.Active().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive (bool value) {
			// Only the flag changes here; unlike Unity, no OnEnable or OnDisable is sent.
			activeSelf = value;
		}

		/// <summary>
		/// A message that no behaviour has is dropped silently, where Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Call(b, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			// Compares whole names only, where Unity also accepts a path such as "a/b".
			return Engine.Active().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException.
			return Engine.Active().FirstOrDefault(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Active().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(this, routine);
		}

		public static void print (object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null) {
					value.children.Add(this);
				}
			}
		}
		public Vector3 position {
			// World position is the parent's position plus the local one, ignoring the parent's
			// rotation and scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault(t => t.name == name);
		}

		public void Rotate (Vector3 eulerAngles) {
			// Angles are summed without wrapping, so turning by -90 reads -90 where Unity's
			// eulerAngles would read 270.
			rotation.eulerAngles = rotation.eulerAngles + eulerAngles;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = new Vector3(1f, 1f, 1f);

		internal Vector3 Min () { return transform.position + center - size * 0.5f; }
		internal Vector3 Max () { return transform.position + center + size * 0.5f; }

		internal bool Touches (BoxCollider other) {
			const float margin = 0.01f;
			return Min().x <= other.Max().x + margin && Max().x >= other.Min().x - margin && Min().y <= other.Max().y + margin && Max().y >= other.Min().y - margin;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		internal List<Collider> contacts = new List<Collider>();
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Sprite : Object {}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}

		public Ray ScreenPointToRay (Vector3 position) {
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit);
			return new Ray { origin = transform.position + offset };
		}
	}

	public static class Physics {
		/// <summary>
		/// This is a float constant for the pull along y, where Unity's Physics.gravity is a
		/// Vector3 property.
		/// </summary>
		public const float gravity = -9.81f;

		private static IEnumerable<BoxCollider> Boxes () {
			return Engine.Active().SelectMany(go => go.components.OfType<BoxCollider>());
		}

		/// Hits the nearest box collider under the ray's point, the ray looking along z.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach(BoxCollider c in Boxes()) {
				Vector3 min = c.Min(), max = c.Max();
				bool under = ray.origin.x >= min.x && ray.origin.x <= max.x && ray.origin.y >= min.y && ray.origin.y <= max.y;
				if(under && (hit.collider == null || min.z < ((BoxCollider)hit.collider).Min().z)) {
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		/// Moves each rigidbody, stands a falling one on the top of a solid box and sends the
		/// collision and trigger messages for the boxes it starts or stops touching.
		internal static void Step () {
			foreach(Rigidbody body in Engine.Active().Select(go => go.rigidbody).Where(b => b != null)) {
				BoxCollider own = body.GetComponent<BoxCollider>();
				float lastBottom = own.Min().y;
				body.velocity.y += gravity * Time.deltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
				foreach(BoxCollider c in Boxes().Where(c => c != own).ToArray()) {
					bool touching = own.Touches(c);
					if(touching && !c.isTrigger && body.velocity.y <= 0f && lastBottom >= c.Max().y - 0.05f) {
						body.transform.position = body.transform.position + new Vector3(0f, c.Max().y - own.Min().y);
						body.velocity.y = 0f;
					}
					if(touching && !body.contacts.Contains(c)) {
						body.contacts.Add(c);
						body.SendMessage(c.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", c.isTrigger ? (object)c : new Collision { collider = c });
					}else if(!touching && body.contacts.Remove(c) && c.isTrigger) {
						body.SendMessage("OnTriggerExit", c);
					}
				}
			}
		}
	}

	public static class Time {
		public static float time;
		public static float timeScale = 1f;
		/// <summary>
		/// Every frame lasts exactly 0.02 seconds times timeScale, where Unity's deltaTime varies.
		/// FixedUpdate sees the same step.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Input {
		internal static bool held, wasHeld;
		internal static Vector2[] touches = new Vector2[0];
		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Length; } }

		/// <summary>
		/// The button index is ignored, so every button number reads as the one simulated button.
		/// </summary>
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonDown (int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp (int button) { return !held && wasHeld; }
		public static Touch GetTouch (int index) { return new Touch { position = touches[index] }; }
	}

	public static class GUI {
		/// True on the frame the mouse is pressed inside the rectangle; GUI y counts from the top.
		public static bool Button (Rect rect, string text) {
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonDown(0) && x >= rect.x && x <= rect.x + rect.width && y >= rect.y && y <= rect.y + rect.height;
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live in memory only and Reset clears them, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		public static int GetInt (string key, int defaultValue) { return ints.ContainsKey(key) ? ints[key] : defaultValue; }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run draws the same values, unlike Unity, whose starting seed
		/// varies.
		/// </summary>
		internal static System.Random source = new System.Random(1);
		public static float Range (float min, float max) { return min + (float)source.NextDouble() * (max - min); }
		public static int Range (int min, int max) { return source.Next(min, max); }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs(f); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	/// The host's side of the stand-in: it builds a scene with new GameObjects, then steps frames
	/// with the input that each frame has.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		private static List<Routine> routines = new List<Routine>();
		private static int frame;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
			public bool endOfFrame;
		}

		/// Empties the scene and sets time, input and stored prefs back to their start.
		public static void Reset () {
			objects.Clear();
			routines.Clear();
			PlayerPrefs.ints.Clear();
			Random.source = new System.Random(1);
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.held = Input.wasHeld = false;
			Input.touches = new Vector2[0];
		}

		/// Takes the object out of the running scene: a prefab that only clones of it join.
		public static GameObject Prefab (GameObject go) {
			objects.Remove(go);
			return go;
		}

		/// One frame, with the mouse held or a finger down at Input.mousePosition. On a device a
		/// touch also reads as a mouse press.
		public static void Step (bool mouse, bool touch) {
			Input.wasHeld = Input.held;
			Input.held = mouse || touch;
			Input.touches = touch ? new Vector2[] { new Vector2(Input.mousePosition.x, Input.mousePosition.y) } : new Vector2[0];
			Time.time += Time.deltaTime;
			frame++;
			// Runs exactly one FixedUpdate per frame, where Unity runs as many as the elapsed time
			// calls for.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			RunRoutines(false);
			Each("LateUpdate");
			Each("OnGUI");
			RunRoutines(true);
			foreach(Object obj in destroyed) {
				if(obj is Component) {
					((Component)obj).gameObject.components.Remove((Component)obj);
				}else {
					Remove(((GameObject)obj).transform);
				}
			}
			destroyed.Clear();
		}

		private static void Remove (Transform t) {
			objects.Remove(t.gameObject);
			while(t.childCount > 0) {
				Remove(t.GetChild(0));
			}
			t.parent = null;
		}

		public static IEnumerable<GameObject> Active () {
			return objects.Where(go => go.activeInHierarchy).ToArray();
		}

		private static void Each (string message) {
			foreach(MonoBehaviour b in Active().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray())) {
				// Awake and OnEnable are never called here, unlike Unity.
				if(!b.started && b.enabled) {
					b.started = true;
					Call(b, "Start", null);
				}
				Call(b, message, null);
			}
		}

		/// Calls the named method, private ones too, as the engine does, where the behaviour has it
		/// and is enabled.
		internal static void Call (MonoBehaviour b, string name, object value) {
			MethodInfo method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null && b.enabled) {
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator body) {
			if(body.MoveNext()) {
				WaitForSeconds wait = body.Current as WaitForSeconds;
				routines.Add(new Routine { owner = owner, body = body, frame = frame, endOfFrame = body.Current is WaitForEndOfFrame, until = Time.time + (wait == null ? 0f : wait.seconds) });
			}
		}

		private static void RunRoutines (bool endOfFrame) {
			foreach(Routine r in routines.ToArray()) {
				bool due = r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame && Time.time >= r.until - 0.0001f);
				// A coroutine whose object is inactive waits and resumes once the object is active
				// again, where Unity stops it when the object is deactivated.
				if(due && r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
					Resume(r.owner, r.body);
				}
			}
		}
	}
}
