// Stand-in for the Unity engine, not the engine itself: only the members that the game's scripts and
// the iTween replacement call, doing enough real work for the scripts to run. Engine holds the live
// level and its frame loop; the start (example/) builds each level and feeds the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal float[] axes { get { return new[] { x, y, z }; } }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Unity's order: about z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) { return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z); }

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(degrees * Math.PI / 360));
		}

		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
			return new Vector3(r.x, r.y, r.z);
		}

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public class Object
	{
		/// <summary>
		/// Only a GameObject can be cloned here. A component passed in throws InvalidCastException,
		/// where Unity clones the component's whole object.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Copy(); }

		/// <summary>
		/// The same cast applies: a component passed in throws, where Unity removes just that
		/// component.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(Tuple.Create((GameObject)obj, Time.time + t)); }
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		// A new object is live in the loaded level, as in Unity.
		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag); }

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name + "(Clone)");
			copy.tag = tag;
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		internal Component Copy(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Console.WriteLine(message); }

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);

		// No parenting: local and world values are the same.
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	}

	// Orthographic, 5 world units from the middle of the screen to its top edge.
	public class Camera : Behaviour
	{
		const float size = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		float unit { get { return 2 * size / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + transform.rotation * new Vector3((p.x - Screen.width * .5f) * unit, (p.y - Screen.height * .5f) * unit, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = transform.rotation.inverse * (p - transform.position);
			return new Vector3(d.x / unit + Screen.width * .5f, d.y / unit + Screen.height * .5f, d.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	// A box: the object's position and localScale.
	public class Collider : Component
	{
		public bool isTrigger;
		internal bool inTrigger;
	}

	public class Renderer : Behaviour { }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the object's name instead of playing a clip.
		/// </summary>
		public void Play() { Console.WriteLine("Sound " + gameObject.name); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public float alpha = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.colliders)
			{
				float enter = Enter(c.transform, origin.axes, direction.axes);
				if (enter > 0 && enter <= distance)
				{
					distance = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		// Where the ray enters the box, or -1; a box that holds the origin is not entered.
		static float Enter(Transform box, float[] origin, float[] direction)
		{
			float[] centre = box.position.axes, size = box.localScale.axes;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float low = centre[i] - Math.Abs(size[i]) / 2 - origin[i], high = centre[i] + Math.Abs(size[i]) / 2 - origin[i];
				if (direction[i] == 0)
				{
					if (low > 0 || high < 0) return -1;
					continue;
				}
				near = Math.Max(near, Math.Min(low / direction[i], high / direction[i]));
				far = Math.Min(far, Math.Max(low / direction[i], high / direction[i]));
			}
			return near <= far ? near : -1;
		}

		internal static bool Overlap(Transform a, Transform b)
		{
			float[] ca = a.position.axes, sa = a.localScale.axes, cb = b.position.axes, sb = b.localScale.axes;
			return Enumerable.Range(0, 3).All(i => Math.Abs(ca[i] - cb[i]) < (Math.Abs(sa[i]) + Math.Abs(sb[i])) / 2);
		}
	}

	public static class Input
	{
		// Set by the start for each frame.
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// The button argument is ignored, so every button reads the one state the start sets.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
	}

	public static class Application
	{
		public static bool isEditor;
		public static int loadedLevel;
		internal static string pending;

		public static void LoadLevel(string name) { pending = name; }
		public static void LoadLevel(int index) { pending = Engine.levels[index]; }
		public static void Quit() { Console.WriteLine("Quit"); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("Vibrate"); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>
		/// Values live only in memory for the run, where Unity keeps them between runs.
		/// </summary>
		public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Resources
	{
		// Registered by the start.
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// The type is ignored, and a missing path throws KeyNotFoundException, where Unity returns
		/// null.
		/// </summary>
		public static Object Load(string path, Type type) { return assets[path]; }
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	// The engine's side, driven by the start: the build's levels, the loaded level and its frame loop.
	public static class Engine
	{
		public static string[] levels = new string[0];
		public static Action<string> build;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Tuple<GameObject, float>> destroys = new List<Tuple<GameObject, float>>();
		static List<Tuple<MonoBehaviour, IEnumerator, float>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator, float>>();

		internal static IEnumerable<Collider> colliders { get { return objects.SelectMany(o => o.components).OfType<Collider>(); } }

		public static void Load(string level)
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			destroys.Clear();
			coroutines.Clear();
			Application.loadedLevel = Array.IndexOf(levels, level);
			Console.WriteLine("LoadLevel " + level);
			build(level);
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			// Awake waits for the next frame here, where Unity calls it as soon as the component
			// is added.
			foreach (MonoBehaviour b in live.Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
			foreach (MonoBehaviour b in live.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
			foreach (Collider c in colliders.Where(c => !c.isTrigger).ToList())
			{
				// Trigger messages go only to the non-trigger object's behaviours, with no
				// Collider argument and no OnTriggerEnter. Unity passes the other collider and
				// sends the messages to both objects.
				bool inTrigger = colliders.Any(t => t.isTrigger && Physics.Overlap(c.transform, t.transform));
				if (inTrigger || c.inTrigger)
					foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>()) Send(b, inTrigger ? "OnTriggerStay" : "OnTriggerExit");
				c.inTrigger = inTrigger;
			}
			// Update also reaches disabled behaviours, where Unity skips any behaviour whose
			// enabled is false.
			foreach (MonoBehaviour b in live) Send(b, "Update");
			foreach (var routine in coroutines.ToList())
			{
				if (routine.Item1.gameObject.destroyed) coroutines.Remove(routine);
				else if (routine.Item3 <= Time.time + 1e-4f)
				{
					coroutines.Remove(routine);
					Resume(routine.Item1, routine.Item2);
				}
			}
			foreach (var due in destroys.Where(d => d.Item2 <= Time.time + 1e-4f).ToList())
			{
				due.Item1.destroyed = true;
				objects.Remove(due.Item1);
				destroys.Remove(due);
			}
			if (Application.pending != null)
			{
				string level = Application.pending;
				Application.pending = null;
				Load(level);
			}
		}

		// Runs a coroutine to its next yield, and keeps it until its wait is over.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			// Only a WaitForSeconds can be yielded. A null yield, which Unity treats as one frame,
			// throws here.
			if (routine.MoveNext()) coroutines.Add(Tuple.Create(owner, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}

		/// <summary>
		/// GetMethod with no binding flags finds only public methods, while Unity also calls
		/// private Awake, Start and Update.
		/// </summary>
		static void Send(MonoBehaviour b, string message) { b.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(b, null); }
	}
}
