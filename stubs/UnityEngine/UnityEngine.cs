// Stands in for the Unity engine: what the scripts call, done plainly, and the player loop. No physics or rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		public static List<GameObject> scene = new ();
		public static Dictionary<int, Action> levels = new ();
		public static float time;
		public static bool quit;
		public static string openedURL;
		internal static int? levelAsked;
		static List<(IEnumerator routine, float at)> routines = new ();

		public static void Frame (float deltaTime) {
			time += Time.deltaTime = deltaTime;
			foreach (var g in scene.Where (g => !g.started).ToList ()) {
				g.started = true;
				g.SendMessage ("Start");
			}
			foreach (var g in scene.Where (g => g.started).ToList ())
				g.SendMessage ("Update");
			foreach (var r in routines.Where (r => r.at <= time).ToList ()) {
				routines.Remove (r);
				Resume (r.routine);
			}
			Input.buttonsDown.Clear ();
			if (levelAsked is int level) {
				scene.ForEach (g => g.destroyed = true);
				scene = new ();
				routines.Clear ();
				levelAsked = null;
				levels[level] ();
			}
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;
		internal const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static object Alive (Object o) => o is null || o.destroyed ? null : o;
		public static bool operator == (Object a, Object b) => Alive (a) == Alive (b);
		public static bool operator != (Object a, Object b) => !(a == b);

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Only the component list is copied, each component shallowly, and no children are
			// cloned, unlike Unity, which copies the whole hierarchy together with its serialized
			// fields.
			clone.components = ((GameObject)original).components.Select (c => (Component)c.MemberwiseClone ()).ToList ();
			clone.components.ForEach (c => c.gameObject = clone);
			return clone;
		}

		public static void Destroy (Object obj, float t) => Player.Resume (Doom ((GameObject)obj, t));

		static IEnumerator Doom (GameObject g, float t) {
			yield return new WaitForSeconds (t);
			g.destroyed = true;
			Player.scene.Remove (g);
		}
	}

	public class GameObject : Object {
		internal List<Component> components;
		internal bool started;
		public Transform transform;

		public GameObject (string name, params Type[] components) {
			this.name = name;
			this.components = components.Select (t => (Component)Activator.CreateInstance (t)).ToList ();
			transform = components.Any (t => t.Namespace == "UnityEngine.UI") ? new RectTransform () : new Transform ();
			foreach (var c in this.components.Append (transform))
				c.gameObject = this;
			Player.scene.Add (this);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public static GameObject Find (string name) => Player.scene.Find (g => Matches (g.transform, name));

		static bool Matches (Transform t, string path) {
			int i = path.LastIndexOf ('/');
			return t != null && t.gameObject.name == path.Substring (i + 1) && (i < 0 || Matches (t.parent, path.Remove (i)));
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (var c in components.OfType<MonoBehaviour> ().ToList ()) {
				// A method that no component has is skipped silently here, unlike Unity, whose
				// default SendMessage logs an error when nothing receives the message.
				var m = c.GetType ().GetMethod (methodName, anyMethod);
				m?.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (string methodName) => Player.Resume ((IEnumerator)GetType ().GetMethod (methodName, anyMethod).Invoke (this, null));
	}

	public class WaitForSeconds (float seconds) {
		internal float seconds = seconds;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		public Transform GetChild (int index) => Player.scene.Select (g => g.transform).Where (t => t.parent == this).ElementAt (index);

		public void LookAt (Transform target) {
			var d = (target.position - position).normalized;
			rotation = new () { x = MathF.Asin (-d.y), y = MathF.Atan2 (d.x, d.z) };
		}

		public void Translate (Vector3 translation) => position = position + rotation * translation;
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition, sizeDelta;
	}

	public static class RectTransformUtility {
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			// The camera and the rectangle's size and pivot are ignored here, and the result is
			// always true, unlike Unity, which maps the point through the camera onto the
			// rectangle's plane.
			localPoint = new (screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}

	public class Rigidbody : Component {
		public Vector3 force, torque;
		public void AddForce (Vector3 force) { this.force = this.force + force; }
		public void AddTorque (Vector3 torque) { this.torque = this.torque + torque; }
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Canvas : Behaviour { }

	public class AudioSource : Behaviour {
		bool stopped;
		public bool isPlaying => enabled && !stopped;
		public void Stop () { stopped = true; }
	}

	public class Sprite : Object { }

	public class Camera : Behaviour {
		/// <summary>
		/// Found by the name Main Camera here, unlike Unity, which picks the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.Find ("Main Camera").GetComponent<Camera> ();

		// An 800 by 600 screen, a 60 degree field of view, facing forward.
		public Ray ScreenPointToRay (Vector3 pos) {
			float f = MathF.Tan (MathF.PI / 6) / 300;
			return new () { origin = transform.position, direction = new Vector3 ((pos.x - 400) * f, (pos.y - 300) * f, 1).normalized };
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct Vector2 (float x, float y) {
		public float x = x, y = y;
		public static implicit operator Vector2 (Vector3 v) => new (v.x, v.y);
	}

	public struct Vector3 (float x, float y, float z = 0) {
		public float x = x, y = y, z = z;
		public static Vector3 zero => new ();
		public static Vector3 up => new (0, 1, 0);
		public static Vector3 down => new (0, -1, 0);
		public static Vector3 forward => new (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	// Turns about x, then y, in radians: no roll is asked for.
	public struct Quaternion {
		public float x, y;

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float y = v.y * MathF.Cos (q.x) - v.z * MathF.Sin (q.x), z = v.y * MathF.Sin (q.x) + v.z * MathF.Cos (q.x);
			return new (v.x * MathF.Cos (q.y) + z * MathF.Sin (q.y), y, z * MathF.Cos (q.y) - v.x * MathF.Sin (q.y));
		}
	}

	public struct Color {
		public float r;
		public static Color red => new () { r = 1 };
	}

	public static class Time { public static float deltaTime; }

	public static class Input {
		public static Vector3 mousePosition;
		public static HashSet<string> buttonsDown = new ();
		public static Dictionary<string, float> axes = new ();
		public static bool GetButtonDown (string buttonName) => buttonsDown.Contains (buttonName);
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Random {
		static System.Random random = new ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in a text file named by PLAYERPREFS and read once, when the class is first used,
		/// unlike Unity, which keeps the prefs in platform storage.
		/// </summary>
		static string file = Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "playerprefs.txt";
		static Dictionary<string, int> prefs = File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new ();

		public static int GetInt (string key) => prefs.GetValueOrDefault (key);
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void Save () => File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
	}

	public static class Application {
		public static void LoadLevel (int index) { Player.levelAsked = index; }
		public static void Quit () { Player.quit = true; }
		public static void OpenURL (string url) {
			Console.WriteLine ("Opened " + url);
			Player.openedURL = url;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public RectTransform rectTransform => (RectTransform)transform;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IDragHandler { }
	public interface IPointerUpHandler { }
	public interface IPointerDownHandler { }
}
