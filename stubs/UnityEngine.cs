// Stand-in for the Unity engine, which can't run here: the members that the scripts call, and Engine.Play,
// a frame loop that sends them their messages. Nothing is drawn; colliders are spheres that only report
// contacts and ray hits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public float magnitude => MathF.Sqrt (Dot (this, this));
		public Vector3 normalized => magnitude > 1e-6f ? this * (1 / magnitude) : new Vector3 ();

		// Turns current toward target by at most maxRadiansDelta; its length moves toward target's by at most
		// maxMagnitudeDelta.
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			Vector3 u = current.normalized, v = target.normalized;
			Vector3 side = (v - u * Dot (u, v)).normalized;
			if (side.magnitude == 0)
				side = Cross (up, u).normalized;
			float turn = MathF.Min (MathF.Acos (Math.Clamp (Dot (u, v), -1, 1)), maxRadiansDelta);
			float length = current.magnitude + Math.Clamp (target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
			return (u * MathF.Cos (turn) + side * MathF.Sin (turn)) * length;
		}
	}

	// A rotation, held as where it turns the right, up and forward axes.
	public struct Quaternion
	{
		Vector3 r, u, f;
		public static Quaternion identity => new Quaternion { r = new Vector3 (1, 0, 0), u = Vector3.up, f = Vector3.forward };
		public static Vector3 operator * (Quaternion q, Vector3 v) => q.r * v.x + q.u * v.y + q.f * v.z;
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { r = a * b.r, u = a * b.u, f = a * b.f };

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross (Vector3.up, f).normalized;
			return new Quaternion { r = r, u = Vector3.Cross (f, r), f = f };
		}

		static Quaternion AngleAxis (float degrees, Vector3 k)
		{
			float a = degrees * MathF.PI / 180, c = MathF.Cos (a);
			Vector3 Turn (Vector3 v) => v * c + Vector3.Cross (k, v) * MathF.Sin (a) + k * (Vector3.Dot (k, v) * (1 - c));
			Quaternion i = identity;
			return new Quaternion { r = Turn (i.r), u = Turn (i.u), f = Turn (i.f) };
		}

		// Degrees about z, then x, then y, as the engine orders them.
		internal static Quaternion Euler (float x, float y, float z) =>
			AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		readonly List<Transform> children = new ();
		public Vector3 forward => rotation * Vector3.forward;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		/// <summary>
		/// Only lists this under parent: the child keeps its own world position, and a null parent
		/// throws. Unity moves children with their parent and unparents on null.
		/// </summary>
		public void SetParent (Transform parent) => parent.children.Add (this);
		public void Translate (Vector3 translation) => position = position + rotation * translation;
		public void Rotate (float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
	}

	public class GameObject
	{
		internal static readonly List<GameObject> scene = new ();
		internal readonly List<Component> components = new ();
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal class Pending { internal double due; internal float rate; internal string method; internal IEnumerator routine; }
		internal readonly List<Pending> pending = new ();
		internal bool started;
		internal bool live => GameObject.scene.Contains (gameObject) && gameObject.activeSelf;

		public static void print (object message) => Console.WriteLine (message);

		// The engine calls the scripts' methods by name, private ones too.
		internal object Send (string method, params object [] args) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);

		public void StartCoroutine (string methodName)
		{
			var p = new Pending { method = methodName, routine = (IEnumerator) Send (methodName) };
			pending.Add (p);
			Run (p);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) =>
			pending.Add (new Pending { method = methodName, due = Time.now + time, rate = repeatRate });

		public void StopCoroutine (string methodName) => pending.RemoveAll (p => p.routine != null && p.method == methodName);

		public void CancelInvoke (string methodName = null) => pending.RemoveAll (p => p.routine == null && (methodName ?? p.method) == p.method);

		/// <summary>
		/// A yield of anything but WaitForSeconds is due at once, so a routine started in Update
		/// resumes in that same frame's pending pass, where Unity resumes it after the next frame's
		/// Updates.
		/// </summary>
		internal void Run (Pending p)
		{
			if (p.routine == null) {
				p.due += p.rate;
				Send (p.method);
			} else if (p.routine.MoveNext ())
				p.due = Time.now + ((p.routine.Current as WaitForSeconds)?.seconds ?? 0);
			else
				pending.Remove (p);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component { public bool isTrigger; }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class Collision { public GameObject gameObject; }
	public class TextMesh : Component { public string text = ""; }
	public class AudioClip { }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }

	public struct Ray { public Vector3 origin, direction; }

	public struct RaycastHit { public Collider collider; public Vector3 point; }

	public static class Physics
	{
		// The nearest active collider that the ray meets within maxDistance.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			foreach (var c in Engine.Live<SphereCollider> ()) {
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot (toCentre, ray.direction);
				float inside = c.radius * c.radius - (Vector3.Dot (toCentre, toCentre) - along * along);
				if (inside < 0)
					continue;
				float d = along - MathF.Sqrt (inside);
				// A ray that starts inside a sphere hits it where the ray leaves, unlike Unity,
				// whose raycasts don't detect colliders that contain the origin.
				if (d < 0)
					d = along + MathF.Sqrt (inside);
				if (d >= 0 && d <= maxDistance) {
					maxDistance = d;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * d };
				}
			}
			return hitInfo.collider != null;
		}
	}

	// A camera that draws nothing: a screen point offsets the ray's origin from the camera.
	public class Camera : Component
	{
		public static Camera main => Engine.Live<Camera> ().FirstOrDefault (c => c.gameObject.tag == "MainCamera");
		public Ray ScreenPointToRay (Vector3 pos) =>
			new Ray { origin = transform.position + transform.rotation * new Vector3 (pos.x, pos.y, 0), direction = transform.forward };
	}

	public static class Debug { public static void DrawLine (Vector3 start, Vector3 end) { } }

	public enum KeyCode { Escape = 27 }

	// The mouse and keys: the start and the tests click at mousePosition and hold keys.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool clicked;
		public static readonly HashSet<KeyCode> held = new ();
		public static bool GetMouseButtonDown (int button) => button == 0 && clicked;
		public static bool GetKey (KeyCode key) => held.Contains (key);
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static double now;
		public static float deltaTime => Engine.frame * timeScale;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints [key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		// Unloads the scene's objects; the start builds the next scene in code.
		public static void LoadLevel (string name)
		{
			GameObject.scene.Clear ();
			loadedLevelName = name;
		}
	}

	// The frame loop.
	public static class Engine
	{
		internal const float frame = 0.02f;
		static readonly HashSet<(Collider, Collider)> touching = new ();

		/// <summary>
		/// Only an object's own activeSelf counts, so children of an inactive object still update
		/// and collide, unlike Unity, where an inactive parent deactivates its whole hierarchy.
		/// </summary>
		internal static List<T> Live<T> () => GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<T> ()).ToList ();

		// Plays the scene for the given seconds, in frames of 1/50 s.
		public static void Play (float seconds)
		{
			for (int n = (int) MathF.Round (seconds / frame); n > 0; n--) {
				Time.now += Time.deltaTime;
				foreach (var b in Live<MonoBehaviour> ()) {
					if (b.live && !b.started) {
						b.started = true;
						b.Send ("Start");
					}
					if (b.live)
						b.Send ("Update");
				}
				Input.clicked = false; // seen on one frame
				foreach (var b in Live<MonoBehaviour> ())
					foreach (var p in b.pending.ToArray ())
						if (b.live && b.pending.Contains (p) && p.due <= Time.now + 1e-4)
							b.Run (p);
				// Any two overlapping spheres report a contact without a Rigidbody, unlike Unity,
				// which sends these messages only when a Rigidbody takes part.
				var colliders = Live<SphereCollider> ();
				foreach (var a in colliders)
					foreach (var other in colliders) {
						if (a == other)
							continue;
						if ((a.transform.position - other.transform.position).magnitude >= a.radius + other.radius)
							touching.Remove ((a, other));
						else if (touching.Add ((a, other)))
							foreach (var b in a.gameObject.components.OfType<MonoBehaviour> ())
								if (a.isTrigger || other.isTrigger)
									b.Send ("OnTriggerEnter", other);
								else
									b.Send ("OnCollisionEnter", new Collision { gameObject = other.gameObject });
					}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
}
