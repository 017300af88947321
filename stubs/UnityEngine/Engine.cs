// Stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new ();
		internal List<Component> components = new ();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject FindGameObjectWithTag (string tag) => all.Find (g => g.tag == tag);
		internal static List<T> FindAll<T> () => all.SelectMany (g => g.components).OfType<T> ().ToList ();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		/// <summary>
		/// Position is a plain field here, so a line such as position.z = -10 changes it in place;
		/// in Unity it is a property returning a copy, and that assignment does not compile.
		/// </summary>
		public Vector3 position, eulerAngles, localScale = new Vector3 (1, 1, 1);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print (object message) => Console.Error.WriteLine (message);

		public void StartCoroutine (string methodName) {
			IEnumerator routine = (IEnumerator)Call (methodName);
			if (routine.MoveNext ())
				Application.routines.Add ((routine, Time.frameCount));
		}

		internal object Call (string method, params object[] args) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
	}

	public class WaitForSeconds {
		internal float until;

		public WaitForSeconds (float seconds) => until = Time.time + seconds;
	}

	public enum KeyCode { Space, LeftArrow, RightArrow }

	public static class Input {
		internal static HashSet<KeyCode> held = new (), last = held;

		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => held.Contains (key) && !last.Contains (key);
		public static bool GetKeyUp (KeyCode key) => !held.Contains (key) && last.Contains (key);
		/// <summary>
		/// The axis name is ignored, and the result jumps straight to -1, 0 or 1; Unity reads the
		/// named axis and smooths the default Horizontal axis.
		/// </summary>
		public static float GetAxis (string axisName) => (GetKey (KeyCode.RightArrow) ? 1 : 0) - (GetKey (KeyCode.LeftArrow) ? 1 : 0);
	}

	public static class Application {
		public static int loadedLevel;
		public static Action<int> builder;
		internal static List<(IEnumerator, int)> routines = new ();
		static int pending = -1;

		public static void LoadLevel (int level) => pending = level;

		public static void Frame (params KeyCode[] keys) {
			if (pending >= 0) {
				GameObject.all.Clear ();
				routines.Clear ();
				loadedLevel = pending;
				pending = -1;
				builder (loadedLevel);
			}
			Time.frameCount++;
			Input.held = new (keys);
			List<MonoBehaviour> scripts = GameObject.FindAll<MonoBehaviour> ();
			foreach (MonoBehaviour script in scripts)
				if (script.enabled && !script.started) {
					script.started = true;
					script.Call ("Start");
				}
			foreach (MonoBehaviour script in scripts)
				if (script.enabled && script.started)
					script.Call ("Update");
			List<(IEnumerator, int)> running = routines;
			routines = new ();
			foreach ((IEnumerator routine, int frame) in running)
				if (frame == Time.frameCount || routine.Current is WaitForSeconds wait && wait.until > Time.time)
					routines.Add ((routine, frame));
				else if (routine.MoveNext ())
					routines.Add ((routine, Time.frameCount));
			Physics2D.Step ();
			Input.last = Input.held;
		}
	}

	public struct Vector2 {
		public float x, y;
		public static readonly Vector2 zero = new Vector2 (0, 0), up = new Vector2 (0, 1), right = new Vector2 (1, 0);

		public Vector2 (float x, float y) => (this.x, this.y) = (x, y);

		public static Vector2 operator - (Vector2 v) => new Vector2 (-v.x, -v.y);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);

		public static Vector2 SmoothDamp (Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime) {
			Vector3 velocity = currentVelocity;
			Vector2 result = Vector3.SmoothDamp (current, target, ref velocity, smoothTime);
			currentVelocity = velocity;
			return result;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public float sqrMagnitude => x * x + y * y + z * z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			float omega = 2 / smoothTime, t = Time.deltaTime, decay = MathF.Exp (-omega * t);
			Vector3 change = current - target, k = currentVelocity + change * omega;
			currentVelocity = (currentVelocity - k * (omega * t)) * decay;
			return target + (change + k * t) * decay;
		}
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random {
		static System.Random random = new ();

		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Time {
		internal static int frameCount;
		/// <summary>
		/// Every frame lasts exactly 1/60 of a second, and time is simply frames times that; in
		/// Unity, deltaTime varies from frame to frame.
		/// </summary>
		public static readonly float deltaTime = 1f / 60;
		public static float time => frameCount * deltaTime;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;

		/// <summary>
		/// Nothing is played; the clip name and pitch are printed to the console, which the tests
		/// search.
		/// </summary>
		public void Play () => Console.WriteLine ("sound: " + clip.name + " " + pitch.ToString ("0.00"));
	}

	public class Animator : Behaviour {
		public float speed = 1;

		/// <summary>
		/// The empty body stores nothing, unlike Unity, where the Animator parameter is set.
		/// </summary>
		public void SetFloat (string name, float value) { }
	}

	public class SpriteRenderer : Behaviour { }

	public class TextMesh : Component {
		public string text;
	}

	public enum RigidbodyInterpolation2D { Interpolate }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public RigidbodyInterpolation2D interpolation;
	}

	public struct Bounds {
		public Vector3 center, extents;
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		/// <summary>
		/// The bounds ignore the transform's scale and rotation, which Unity applies to a
		/// BoxCollider2D.
		/// </summary>
		public override Bounds bounds => new Bounds { center = transform.position, extents = new Vector3 (size.x / 2, size.y / 2, 0) };
	}

	public class Collision2D {
		public Transform transform;
	}

	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		const float skin = .01f;
		static HashSet<(Collider2D, Collider2D)> touching = new ();

		static Vector2 Overlap (Bounds a, Bounds b) => new Vector2 (a.extents.x + b.extents.x - Math.Abs (a.center.x - b.center.x), a.extents.y + b.extents.y - Math.Abs (a.center.y - b.center.y));

		public static RaycastHit2D CircleCast (Vector2 origin, float radius, Vector2 direction, float distance) {
			Vector3 path = (Vector3)direction * distance;
			Bounds swept = new Bounds { center = (Vector3)origin + path * .5f, extents = new Vector3 (radius + Math.Abs (path.x) / 2, radius + Math.Abs (path.y) / 2, 0) };
			foreach (Collider2D collider in GameObject.FindAll<Collider2D> ()) {
				Vector2 holds = Overlap (new Bounds { center = origin }, collider.bounds), hit = Overlap (swept, collider.bounds);
				if (!collider.isTrigger && (holds.x <= 0 || holds.y <= 0) && hit.x > skin && hit.y > skin)
					return new RaycastHit2D { collider = collider };
			}
			return new RaycastHit2D ();
		}

		/// <summary>
		/// Only enter messages are sent here, while Unity also sends stay and exit messages.
		/// </summary>
		static void Enter (Collider2D self, Collider2D other, bool trigger) {
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				script.Call (trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { transform = other.transform });
		}

		internal static void Step () {
			foreach (Rigidbody2D body in GameObject.FindAll<Rigidbody2D> ()) {
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
			}
			List<Collider2D> colliders = GameObject.FindAll<Collider2D> ();
			HashSet<(Collider2D, Collider2D)> now = new ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (a.GetComponent<Rigidbody2D> () == null)
						(a, b) = (b, a);
					Rigidbody2D body = a.GetComponent<Rigidbody2D> ();
					Vector2 overlap = Overlap (a.bounds, b.bounds);
					if (body == null || overlap.x <= 0 || overlap.y <= 0)
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && overlap.x < overlap.y) {
						a.transform.position.x += Math.Sign (a.transform.position.x - b.transform.position.x) * overlap.x;
						body.velocity.x = 0;
					} else if (!trigger) {
						a.transform.position.y += Math.Sign (a.transform.position.y - b.transform.position.y) * overlap.y;
						body.velocity.y = 0;
					}
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) {
						Enter (a, b, trigger);
						Enter (b, a, trigger);
					}
				}
			touching = now;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { }
}
