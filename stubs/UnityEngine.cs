// A plain stand-in for the part of Unity's UnityEngine that the game's scripts and the example host
// call. Unity is the host and does not run here: this plays its part, with frames of a fixed 0.02 s,
// simple box physics, the keys that the host holds, an immediate-mode GUI kept as text, PlayerPrefs
// in a file in the working directory and levels that the host builds in code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);

		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	// The scripts only turn objects about z, so a rotation is kept as its Euler angles, each in [0, 360).
	public struct Quaternion
	{
		Vector3 angles;

		public Vector3 eulerAngles {
			get => angles;
			set => angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z));
		}

		static float Wrap (float angle) => (angle % 360 + 360) % 360;

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
	}

	// GUI draws nothing, so where a control would stand is not kept.
	public struct Rect
	{
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public enum ForceMode { Impulse }

	public class Object
	{
		public virtual string name { get; set; }

		// Clones the prefab that the component belongs to, with its components' field values, into the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var prefab = ((Component)original).gameObject;
			var copy = new GameObject (prefab.name) { tag = prefab.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = prefab.transform.localScale;
			foreach (var component in prefab.components.Skip (1))
				copy.Add ((Component)component.MemberwiseClone ());
			return copy.components.First (c => c.GetType () == original.GetType ());
		}

		public static void Destroy (Object obj)
		{
			Engine.destroyed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public readonly Transform transform;

		// A new object stands in the loaded scene.
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () => (T)Add (new T ());

		internal Component Add (Component component)
		{
			component.gameObject = this;
			if (component is Behaviour behaviour)
				behaviour.started = false;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (o => o.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public string tag => gameObject.tag;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }

		// Moves along the object's own axes, turned by its angle about z.
		public void Translate (Vector3 translation)
		{
			double angle = rotation.eulerAngles.z * Math.PI / 180;
			position += new Vector3 ((float)(translation.x * Math.Cos (angle) - translation.y * Math.Sin (angle)),
				(float)(translation.x * Math.Sin (angle) + translation.y * Math.Cos (angle)), translation.z);
		}
	}

	// The box of an object: axis-aligned, of the object's localScale, at its position.
	public class BoxCollider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		// The only mode that the scripts use: an impulse on a mass of 1.
		public void AddForce (Vector3 force, ForceMode mode)
		{
			velocity += force;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
	}

	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;

		internal Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		static Dictionary<Rigidbody, Vector3> settled = new Dictionary<Rigidbody, Vector3> ();
		static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)> ();
		const float Touching = 0.0001f;

		static List<GameObject> Boxes () => Engine.objects.Where (o => o.GetComponent<BoxCollider> () != null).ToList ();

		// The nearest box along the ray; a box that holds the origin is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (var box in Boxes ()) {
				Vector3 centre = box.transform.position, size = box.transform.localScale;
				if (Math.Abs (origin.x - centre.x) < size.x / 2 && Math.Abs (origin.y - centre.y) < size.y / 2)
					continue;
				float near = 0, far = float.PositiveInfinity;
				if (Slab (origin.x, direction.x, centre.x, size.x, ref near, ref far)
				    && Slab (origin.y, direction.y, centre.y, size.y, ref near, ref far) && near < hit.distance)
					hit = new RaycastHit { transform = box.transform, distance = near };
			}
			return hit.transform != null;
		}

		static bool Slab (float origin, float direction, float centre, float size, ref float near, ref float far)
		{
			if (direction == 0)
				return Math.Abs (origin - centre) <= size / 2;
			float first = (centre - size / 2 - origin) / direction, second = (centre + size / 2 - origin) / direction;
			near = Math.Max (near, Math.Min (first, second));
			far = Math.Min (far, Math.Max (first, second));
			return near <= far;
		}

		// Moves each rigidbody by its velocity, then tells each pair of boxes that start to overlap and
		// puts the rigidbody that ran into the other back out of it, its velocity along that axis reversed.
		internal static void Step ()
		{
			var bodies = Engine.objects.Select (o => o.GetComponent<Rigidbody> ()).Where (r => r != null).ToList ();
			foreach (var body in bodies)
				body.position += body.velocity * Time.deltaTime;
			var boxes = Boxes ();
			var touching = new HashSet<(GameObject, GameObject)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Meet (boxes [i], boxes [j]))
						touching.Add ((boxes [i], boxes [j]));
			contacts = touching;
			settled = bodies.ToDictionary (body => body, body => body.position);
		}

		// True while the two stay in contact after a collision, so that a resting contact is told once.
		static bool Meet (GameObject a, GameObject b)
		{
			Rigidbody bodyA = a.GetComponent<Rigidbody> (), bodyB = b.GetComponent<Rigidbody> ();
			float depthX = Depth (a, b, v => v.x), depthY = Depth (a, b, v => v.y);
			if (bodyA == null && bodyB == null || depthX < -Touching || depthY < -Touching)
				return false;
			if (depthX <= Touching || depthY <= Touching)
				return contacts.Contains ((a, b));
			if (!contacts.Contains ((a, b))) {
				Engine.Send (a, "OnCollisionEnter", new Collision (b));
				Engine.Send (b, "OnCollisionEnter", new Collision (a));
			}
			var mover = bodyB == null || bodyA != null && Moved (bodyA) >= Moved (bodyB) ? bodyA : bodyB;
			var other = mover == bodyA ? b : a;
			Vector3 position = mover.position, from = other.transform.position;
			if (depthX < depthY) {
				position.x += position.x < from.x ? -depthX : depthX;
				mover.velocity.x = -mover.velocity.x;
			} else {
				position.y += position.y < from.y ? -depthY : depthY;
				mover.velocity.y = -mover.velocity.y;
			}
			mover.position = position;
			return true;
		}

		static float Depth (GameObject a, GameObject b, Func<Vector3, float> axis) =>
			(axis (a.transform.localScale) + axis (b.transform.localScale)) / 2 - Math.Abs (axis (a.transform.position) - axis (b.transform.position));

		static float Moved (Rigidbody body)
		{
			if (!settled.TryGetValue (body, out var last))
				return float.PositiveInfinity;
			return Math.Abs (body.position.x - last.x) + Math.Abs (body.position.y - last.y);
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
	}

	public static class Input
	{
		public static bool GetKey (string name) => Engine.keys.Contains (name);
	}

	public static class Random
	{
		static readonly System.Random seeded = new System.Random (1);

		public static int Range (int min, int max) => seeded.Next (min, max);
	}

	public static class Screen
	{
		public const int width = 800;
		public const int height = 600;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
		}
	}

	// Records what each frame would draw, as the lines that the host's 'show' prints.
	public static class GUI
	{
		public static GUISkin skin;

		public static void Label (Rect position, string text)
		{
			Engine.drawn.Add ("label " + text);
		}

		public static void Label (Rect position, Texture image)
		{
			Engine.drawn.Add ("texture " + image.name);
		}

		public static string TextArea (Rect position, string text)
		{
			int field = Engine.fields++;
			if (Engine.typed.TryGetValue (field, out var typed))
				text = typed;
			Engine.drawn.Add ("field " + field + " " + text);
			return text;
		}

		public static bool Button (Rect position, string text)
		{
			Engine.drawn.Add ("button " + text);
			return text == Engine.pressed;
		}
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";

		class Store
		{
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
		}

		static Store Load () => File.Exists (FileName) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (FileName)) : new Store ();

		static void Save (Store store)
		{
			File.WriteAllText (FileName, JsonSerializer.Serialize (store));
		}

		public static string GetString (string key) => Load ().strings.TryGetValue (key, out var value) ? value : "";

		public static int GetInt (string key) => Load ().ints.TryGetValue (key, out var value) ? value : 0;

		public static void SetString (string key, string value)
		{
			var store = Load ();
			store.strings [key] = value;
			Save (store);
		}

		public static void SetInt (string key, int value)
		{
			var store = Load ();
			store.ints [key] = value;
			Save (store);
		}
	}

	// Not part of Unity: the host's side of the stand-in. It keeps the loaded scene and runs its frames.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static Action<string> buildScene;
		public static readonly HashSet<string> keys = new HashSet<string> ();
		public static readonly Dictionary<int, string> typed = new Dictionary<int, string> ();
		public static string pressed;
		public static readonly List<string> drawn = new List<string> ();
		internal static readonly List<GameObject> destroyed = new List<GameObject> ();
		internal static string levelToLoad;
		internal static int fields;

		public static void Load (string name)
		{
			objects.Clear ();
			Application.loadedLevelName = name;
			buildScene (name);
			foreach (var script in Scripts ())
				Call (script, "OnLevelWasLoaded");
		}

		// Runs one frame; true when the frame ended by loading a level.
		public static bool Frame ()
		{
			foreach (var script in Scripts ().Where (s => s.enabled && !s.started)) {
				script.started = true;
				Call (script, "Start");
			}
			Send ("FixedUpdate");
			Physics.Step ();
			Send ("Update");
			drawn.Clear ();
			fields = 0;
			Send ("OnGUI");
			typed.Clear ();
			pressed = null;
			foreach (var gone in destroyed)
				Remove (gone);
			destroyed.Clear ();
			if (levelToLoad == null)
				return false;
			var level = levelToLoad;
			levelToLoad = null;
			Load (level);
			return true;
		}

		static List<MonoBehaviour> Scripts () => objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		static void Send (string message)
		{
			foreach (var script in Scripts ().Where (s => s.enabled && s.started))
				Call (script, message);
		}

		internal static void Send (GameObject target, string message, object argument)
		{
			foreach (var script in target.components.OfType<MonoBehaviour> ().ToList ())
				Call (script, message, argument);
		}

		// Finds the message by name, as Unity does; one that takes an argument of another type is not called.
		static void Call (MonoBehaviour script, string message, object argument = null)
		{
			var method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var parameters = method?.GetParameters ();
			if (method == null || parameters.Length > 1 || parameters.Length == 1 && !parameters [0].ParameterType.IsInstanceOfType (argument))
				return;
			try {
				method.Invoke (script, parameters.Length == 0 ? null : new [] { argument });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		static void Remove (GameObject gone)
		{
			objects.Remove (gone);
			foreach (var child in objects.Where (o => o.transform.parent == gone.transform).ToList ())
				Remove (child);
		}
	}
}
