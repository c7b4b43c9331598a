// Stand-in for the Unity engine, not Unity's code: only what the scripts in src/ call, written from
// those callers, plus a frame loop (Engine) and registries for the host that plays Unity's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject copy = Copy((GameObject)original, null);
			copy.name+="(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Add(copy);
			return copy;
		}
		static GameObject Copy(GameObject original, Transform parent){
			GameObject copy = (GameObject)original.MemberwiseClone();
			// Each component is cloned field by field, private and non-serialized fields included,
			// and any field holding a reference stays shared with the original; Unity's
			// Instantiate copies only serialized fields and gives the copy its own serialized
			// lists and arrays.
			copy.parts = original.parts.Select(c => (Component)c.MemberwiseClone()).ToList();
			copy.parts.ForEach(c => c.gameObject = copy);
			copy.transform.children = new();
			copy.transform.parent = parent;
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
			return copy;
		}
		public static void Destroy(Object obj, float seconds = 0){
			// In this stub even a zero delay waits for a timer that runs at the end of a Step, and
			// no OnDestroy is sent; a component passed in makes the cast throw when the timer
			// runs, whereas Unity removes just that component.
			Engine.timers.Add((Time.time+seconds, () => Engine.Remove((GameObject)obj)));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> parts = new();
		internal bool live;
		public GameObject(string name){
			this.name = name;
			AddComponent<Transform>();
		}
		public Transform transform => GetComponent<Transform>();
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			parts.Add(c);
			if (live) Send("Awake", null, c);
			return c;
		}
		public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		public void SendMessage(string name){
			if (!Send(name, null)) Debug.Log("SendMessage "+name+" has no receiver!");
		}
		// Message methods are private: found by name, given the one argument where they take one.
		internal bool Send(string name, object arg, Component only = null){
			bool received = false;
			foreach (Component c in parts.Where(c => c is MonoBehaviour && (only ?? c) == c).ToList()){
				MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
				m?.Invoke(c, m.GetParameters().Length == 1 ? new[]{arg} : null);
				received |= m != null;
			}
			return received;
		}
		public static GameObject Find(string name) => Engine.live.FirstOrDefault(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.live.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Animation animation => GetComponent<Animation>();
		public GUIText guiText => GetComponent<GUIText>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke(string name, float seconds){
			Engine.timers.Add((Time.time+seconds, () => { if (gameObject.live) gameObject.Send(name, null, this); }));
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new(1, 1, 1);
		internal List<Transform> children = new();
		Transform _parent;
		/// <summary>
		/// Setting a parent adds this transform to the new parent's children but leaves it in the
		/// old parent's list, unlike Unity, where a transform leaves its old parent.
		/// </summary>
		public Transform parent { get => _parent; set { _parent = value; value?.children.Add(this); } }
		public Vector3 up => new Vector3(-MathF.Sin(rotation.angle*MathF.PI/180), MathF.Cos(rotation.angle*MathF.PI/180), 0);
	}

	// The mass is 1: a force or torque adds to the velocity as it is.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public void AddForce(Vector2 force){ velocity+=force; }
		public void AddTorque(float torque){ angularVelocity+=torque; }
	}

	public class CircleCollider2D : Component { public float radius; }
	public class Collision2D { public GameObject gameObject; }
	public class TextMesh : Component { public string text; }
	public class GUIText : Component { public Material material = new(); }
	public class Material { public Color color; }
	public class AnimationState { public float speed = 1; }
	public class Animation : Component {
		public string clip;
		AnimationState state;
		public AnimationState this[string name] => name == clip ? state ??= new() : null;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public float magnitude => MathF.Sqrt(x*x+y*y);
		public Vector2 normalized => magnitude > 0 ? this*(1/magnitude) : this;
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x+b.x, a.y+b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x*d, a.y*d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x*x+y*y+z*z);
		public Vector3 normalized => this*(1/magnitude);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a+b*-1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x*d, a.y*d, a.z*d);
	}

	// A rotation is an angle in degrees about z, the game being 2D.
	public struct Quaternion {
		public float angle;
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) =>
			new Quaternion { angle = MathF.Atan2(-upwards.x, upwards.y)*180/MathF.PI };
	}

	public struct Color {
		public float r, g, b;
		public Color(float r, float g, float b){ this.r = r; this.g = g; this.b = b; }
		public static Color operator +(Color a, Color c) => new Color(a.r+c.r, a.g+c.g, a.b+c.b);
	}

	public static class Time { public static float deltaTime, time; }
	public static class Mathf { public static float Abs(float f) => MathF.Abs(f); }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
	public enum KeyCode { Space, W, A, S, D, Escape }
	public static class Input {
		public static HashSet<KeyCode> held = new();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static float Range(float min, float max) => min+rng.NextSingle()*(max-min);
		public static Vector2 insideUnitCircle {
			get {
				float a = rng.NextSingle()*2*MathF.PI, r = MathF.Sqrt(rng.NextSingle());
				return new Vector2(r*MathF.Cos(a), r*MathF.Sin(a));
			}
		}
	}

	public static class Resources {
		public static Dictionary<string, Object> prefabs = new();
		public static Object Load(string name) => prefabs.GetValueOrDefault(name);
		public static T Load<T>(string name) where T : Object => (T)Load(name);
	}

	public static class Application {
		public static bool isPlaying = true;
		public static Dictionary<string, Action> levels = new();
		public static void LoadLevel(string name){
			Engine.live.ToList().ForEach(Engine.Remove);
			Engine.timers.Clear();
			levels[name]();
		}
		public static void Quit(){ isPlaying = false; }
	}

	// The frame loop that Unity runs: the host adds what a level holds, then steps and clicks.
	public static class Engine {
		public static List<GameObject> live = new();
		internal static List<(float at, Action act)> timers = new();
		static HashSet<(GameObject, GameObject)> contacts = new();

		public static void Add(GameObject g){
			g.live = true;
			live.Add(g);
			g.Send("Awake", null);
			foreach (Transform child in g.transform.children) Add(child.gameObject);
		}
		internal static void Remove(GameObject g){
			g.live = false;
			live.Remove(g);
			foreach (Transform child in g.transform.children) Remove(child.gameObject);
		}
		// Starts, Updates, moves bodies, sends OnCollisionEnter2D on new contacts, then runs what is due.
		public static void Step(float deltaTime){
			Time.deltaTime = deltaTime;
			Time.time+=deltaTime;
			List<MonoBehaviour> scripts = live.SelectMany(g => g.parts.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in scripts.Where(b => !b.started).ToList()){
				b.started = true;
				b.gameObject.Send("Start", null, b);
			}
			foreach (MonoBehaviour b in scripts) if (b.gameObject.live) b.gameObject.Send("Update", null, b);
			// Bodies only drift by their velocity, with no gravity, drag or collision response, so
			// touching objects pass through each other; Unity's Rigidbody2D has a gravity scale of
			// 1 by default and pushes colliders apart.
			foreach (GameObject g in live) if (g.GetComponent<Rigidbody2D>() is Rigidbody2D body){
				g.transform.position+=(Vector3)body.velocity*deltaTime;
				g.transform.rotation.angle+=body.angularVelocity*deltaTime;
			}
			float[] reach = live.Select(Reach).ToArray();
			HashSet<(GameObject, GameObject)> touching = new();
			for (int i = 0; i < live.Count; i++) for (int j = i+1; j < live.Count; j++)
				if (reach[i]+reach[j] > (live[i].transform.position-live[j].transform.position).magnitude) touching.Add((live[i], live[j]));
			foreach (var (a, b) in touching.Except(contacts).ToList()){
				a.Send("OnCollisionEnter2D", new Collision2D { gameObject = b });
				b.Send("OnCollisionEnter2D", new Collision2D { gameObject = a });
			}
			contacts = touching;
			var due = timers.Where(t => t.at <= Time.time+1e-4f).ToList();
			timers.RemoveAll(due.Contains);
			due.ForEach(t => t.act());
		}
		// A click sends OnMouseDown to each live object whose collider holds the point.
		public static void Click(Vector2 point){
			foreach (GameObject g in live.ToList()) if (g.live && Reach(g) > (g.transform.position-point).magnitude) g.Send("OnMouseDown", null);
		}
		// How far a collider reaches; NaN, which touches nothing, where there is none.
		static float Reach(GameObject g) => g.GetComponent<CircleCollider2D>()?.radius*g.transform.localScale.x ?? float.NaN;
	}
}
