// Stand-in for the Unity engine and Unity Ads: the members the scripts call and what a host needs to run frames,
// doing the engine's work in plain form (frames, messages, cloning, maths, sphere physics, input, prefs). No rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only public instance fields are copied, by reference, onto fresh components; Unity's
			// Instantiate clones all serialized state, private [SerializeField] fields included,
			// copies child objects and calls Awake on the new components.
			foreach (var c in original.components.Skip(1)) {
				var n = copy.Add((Component)Activator.CreateInstance(c.GetType()));
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(n, f.GetValue(c));
			}
			return copy;
		}
		/// <summary>
		/// Removal is immediate here; Unity's Destroy waits until the end of the current frame's
		/// update loop.
		/// </summary>
		public static void Destroy(GameObject obj) { obj.destroyed = true; GameObject.scene.Remove(obj); }
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		internal bool destroyed;
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];
		public GameObject(string name) { this.name = name; Add(new Transform()); scene.Add(this); }
		internal Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		/// <summary>
		/// An undefined tag just gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
		/// <summary>
		/// A method name that no script defines is skipped silently here; Unity's SendMessage logs
		/// an error for it by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Send(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	class Invocation { public string name; public float due, rate; }

	public class MonoBehaviour : Component {
		bool started;
		List<Invocation> invokes = new();
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add(new Invocation { name = methodName, due = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => invokes.Clear();
		internal void Send(string name, object value) {
			var m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}
		/// <summary>
		/// Awake and OnEnable are never sent, and OnGUI runs once per frame, where Unity may call
		/// it several times, once per GUI event.
		/// </summary>
		internal void Run() {
			if (!started) { started = true; Send("Start", null); }
			foreach (var i in invokes.ToArray())
				if (invokes.Contains(i) && Time.time >= i.due) { i.due += i.rate; Send(i.name, null); }
			Send("Update", null);
			Send("OnGUI", null);
		}
	}

	public static class Engine {
		static HashSet<(Collider, Collider)> contacts = new();
		public static void Frame(float step) {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var o in GameObject.scene.ToArray())
				foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
					if (o.activeSelf && !o.destroyed) b.Run();
			foreach (var r in Active<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
			var cs = Active<Collider>();
			var body = cs.Select(c => c.GetComponent<Rigidbody>() != null).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++) {
					Collider a = cs[i], b = cs[j];
					if (!(body[i] || body[j]) || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					} else {
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			contacts = now;
			Input.Clear();
		}
		static T[] Active<T>() => GameObject.scene.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
		public static void Reset() {
			GameObject.scene.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.loadedLevelName = null;
			Application.quitting = false;
			Random.rng = new(0);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new(0, 1, 0);
		public float magnitude => MathF.Sqrt(Dot(this, this));
		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}
		internal N.Vector3 Num => new(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new(v.X, v.Y, v.Z);
	}

	public struct Quaternion {
		N.Quaternion q;
		public static Quaternion identity => new() { q = N.Quaternion.Identity };
		public static Quaternion LookRotation(Vector3 forward) {
			// A zero direction quietly gives identity here; Unity also logs that the viewing
			// vector is zero.
			if (forward.magnitude == 0) return identity;
			var f = N.Vector3.Normalize(forward.Num);
			var r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			var u = N.Vector3.Cross(f, r);
			return new() { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)) };
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new() { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.Num, rotation.q));
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1 / direction.magnitude); }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct Plane {
		Vector3 normal, point;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal; point = inPoint; }
		public bool Raycast(Ray ray, out float enter) {
			float along = Vector3.Dot(ray.direction, normal);
			enter = along == 0 ? 0 : Vector3.Dot(point - ray.origin, normal) / along;
			return enter > 0;
		}
	}

	public class Camera : Component {
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		// (0, 0) is the bottom-left pixel
		Vector3 Through(Vector3 pixel) {
			float h = MathF.Tan(fieldOfView * MathF.PI / 360);
			return transform.rotation * new Vector3((2 * pixel.x / Screen.width - 1) * h * Screen.width / Screen.height, (2 * pixel.y / Screen.height - 1) * h, 1);
		}
		public Ray ScreenPointToRay(Vector3 position) => new(transform.position, Through(position));
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + Through(position) * position.z;
	}

	public struct Touch { public Vector2 position; }

	public static class Input {
		static List<Vector2> touches = new();
		static HashSet<string> keys = new();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => new() { position = touches[index] };
		public static bool GetKeyDown(string name) => keys.Contains(name);
		public static void AddTouch(Vector2 position) => touches.Add(position);
		public static void PressKey(string name) => keys.Add(name);
		internal static void Clear() { touches.Clear(); keys.Clear(); }
	}

	public static class Time { public static float deltaTime, time, timeScale = 1; }
	public static class AudioListener { public static bool pause; }
	public static class Screen { public static int width = 1280, height = 720; }
	public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; }
	public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class Collider : Component { public float radius = 0.5f; public bool isTrigger; }
	public class Collision { public GameObject gameObject; }

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void Save() { } // the prefs live in memory for the run: nothing to write
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool quitting;
		// no scene files: the objects stay
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			// OnLevelWasLoaded gets no level index here, unlike Unity, which passes the loaded
			// level's number.
			foreach (var o in GameObject.scene.ToArray()) o.SendMessage("OnLevelWasLoaded");
		}
		public static void Quit() => quitting = true;
	}

	public static class Random {
		internal static System.Random rng = new();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public static class Mathf { public static float Clamp01(float value) => Math.Clamp(value, 0, 1); }

	public static class GUI {
		public static Color color = new(1, 1, 1, 1);
		public static int depth;
		public static void DrawTexture(Rect position, Texture2D image) { } // no renderer
	}

	public record struct Color(float r, float g, float b, float a);
	public record struct Rect(float x, float y, float width, float height);
	public class Texture2D : Object { }
	public class Sprite : Object { }
	public record WaitForSeconds(float seconds);
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
	public class Image : Component { public Sprite sprite; }
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }
	public static class Advertisement {
		public static ShowResult outcome = ShowResult.Finished; // how the viewer ends the ad, set by the host
		/// <summary>
		/// The result arrives at once inside Show; Unity Ads calls back only after the ad has
		/// finished, been skipped or failed.
		/// </summary>
		public static void Show(string zoneId, ShowOptions options) => options.resultCallback(outcome);
	}
}
