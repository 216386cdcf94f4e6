// Stand-in for the parts of the Unity engine (UnityEngine) that the game calls: objects, components,
// their lifecycle, coroutines and a frame loop that the host program runs in place of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Prime31.MessageKit;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear { get { return new Color (0, 0, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public static class Mathf
	{
		public static int CeilToInt (float f) { return (int) Math.Ceiling (f); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Sqrt (float f) { return (float) Math.Sqrt (f); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		/// <summary>
		/// The upper bound is exclusive, as in Unity's int version.
		/// </summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	/// <summary>
	/// Set by the host in place of the device's screen.
	/// </summary>
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi = 420;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
	}

	[AttributeUsage (AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public readonly string menuItem;

		public ContextMenu (string itemName) { menuItem = itemName; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type requiredComponent) { type = requiredComponent; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeTime;

		/// <summary>
		/// Runs the routine to its next yield; a null yield waits for the next frame.
		/// </summary>
		internal void Step ()
		{
			if (!routine.MoveNext ()) {
				Engine.coroutines.Remove (this);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			wakeTime = Engine.time + (wait != null ? wait.seconds : Engine.FrameTime / 2);
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Copies the object (or the object of a component), its children and components with their
		/// serialized fields; references to parts inside the copy are pointed at the copied parts.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : original as GameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = source.Copy (copies);
			foreach (KeyValuePair<Object, Object> pair in copies.Where (p => p.Key is Component)) {
				CopyFields (pair.Key, pair.Value, copies);
			}
			copy.Sync ();
			return (T) copies [original];
		}

		private static void CopyFields (Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (Type type = from.GetType (); type != typeof (Object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Like Unity, only public fields of the game's classes are serialized.
					if (field.IsDefined (typeof (NonSerializedAttribute)) || !field.IsPublic && type.Assembly != typeof (Object).Assembly) {
						continue;
					}
					object value = field.GetValue (from);
					Object target;
					if (value is Object && copies.TryGetValue ((Object) value, out target)) {
						value = target;
					} else if (value is Events.UnityEvent) {
						value = ((Events.UnityEvent) value).Copy (copies);
					}
					field.SetValue (to, value);
				}
			}
		}

		public static void DestroyImmediate (Object obj)
		{
			((GameObject) obj).Destroy ();
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Loads the text file path.txt from the Resources folder shipped beside the program.
		/// </summary>
		public static T Load<T> (string path) where T : TextAsset, new ()
		{
			return new T { name = path, text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt")) };
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();

		// Whether its behaviours were last told that they are active.
		private bool live = true;

		public bool activeSelf { get; private set; }

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			activeSelf = true;
			AddComponent (typeof (RectTransform));
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform) components [0]; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			Sync ();
		}

		/// <summary>
		/// Tells the behaviours of this object and its children that they became active or inactive.
		/// </summary>
		internal void Sync ()
		{
			bool active = activeInHierarchy;
			if (active != live) {
				live = active;
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
					behaviour.Activate (active);
				}
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Sync ();
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T) AddComponent (typeof (T));
		}

		private Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent> (true)) {
				if (!components.Any (required.type.IsInstanceOfType)) {
					AddComponent (required.type);
				}
			}
			Component component = (Component) Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			if (live && component is MonoBehaviour) {
				((MonoBehaviour) component).Activate (true);
			}
			return component;
		}

		internal GameObject Copy (Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (name + "(Clone)") { activeSelf = activeSelf, live = false };
			copies [this] = copy;
			copies [transform] = copy.transform;
			foreach (Component component in components.Skip (1)) {
				Component clone = (Component) Activator.CreateInstance (component.GetType ());
				clone.gameObject = copy;
				copy.components.Add (clone);
				copies [component] = clone;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy (copies).transform.Attach (copy.transform);
			}
			return copy;
		}

		internal void Destroy ()
		{
			SetActive (false);
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Destroy ();
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().Where (b => b.awoken)) {
				behaviour.Call ("OnDestroy");
				Engine.behaviours.Remove (behaviour);
			}
			transform.SetParent (null);
			Engine.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		[field: NonSerialized]
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Components of type T on this object and its active children, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T> ()
		{
			return transform.Tree ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public class Transform : Component
	{
		[NonSerialized]
		internal readonly List<Transform> children = new List<Transform> ();

		[field: NonSerialized]
		public Transform parent { get; private set; }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform parent, bool worldPositionStays = true)
		{
			Attach (parent);
			gameObject.Sync ();
		}

		internal void Attach (Transform parent)
		{
			if (this.parent != null) {
				this.parent.children.Remove (this);
			}
			this.parent = parent;
			if (parent != null) {
				parent.children.Add (this);
			}
		}

		internal IEnumerable<GameObject> Tree ()
		{
			return new[] { gameObject }.Concat (children.SelectMany (c => c.Tree ()));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component
	{
		[NonSerialized]
		internal bool awoken, started;

		internal void Activate (bool active)
		{
			if (active) {
				if (!awoken) {
					awoken = true;
					Engine.behaviours.Add (this);
					Call ("Awake");
				}
				Call ("OnEnable");
			} else {
				Call ("OnDisable");
				Engine.coroutines.RemoveAll (c => c.owner == this);
			}
		}

		/// <summary>
		/// Runs the message name declared by the behaviour's class or a base class, as Unity does; an
		/// IEnumerator result runs as a coroutine.
		/// </summary>
		internal void Call (string name)
		{
			for (Type type = GetType (); type != typeof (MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) {
					IEnumerator routine = method.Invoke (this, null) as IEnumerator;
					if (routine != null) {
						StartCoroutine (routine);
					}
					return;
				}
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		public void StopCoroutine (Coroutine coroutine)
		{
			Engine.coroutines.Remove (coroutine);
		}
	}

	public class AudioSource : MonoBehaviour
	{
		/// <summary>
		/// The clips played, in order, since the host last cleared the list.
		/// </summary>
		public readonly List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip)
		{
			played.Add (clip);
		}
	}

	/// <summary>
	/// The stand-in's own player loop, which Unity has no call for: the host runs frames of game
	/// time, presses keys and loads a fresh scene.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30;

		internal static float time;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();

		/// <summary>
		/// Each frame runs the pending Starts, then Update, coroutines and tweens.
		/// </summary>
		public static void RunFrames (float seconds)
		{
			for (float end = time + seconds; time + FrameTime / 2 < end;) {
				time += FrameTime;
				foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
					if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
						behaviour.started = true;
						behaviour.Call ("Start");
					}
				}
				foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
					if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
						behaviour.Call ("Update");
					}
				}
				foreach (Coroutine coroutine in coroutines.ToArray ()) {
					if (coroutines.Contains (coroutine) && coroutine.wakeTime <= time) {
						coroutine.Step ();
					}
				}
				Tweener.StepAll (FrameTime);
				Input.pressed.Clear ();
			}
		}

		/// <summary>
		/// Holds key down for the next frame, as a device's key press would.
		/// </summary>
		public static void PressKey (KeyCode key)
		{
			Input.pressed.Add (key);
		}

		/// <summary>
		/// Drops every object, coroutine, tween and message observer, as loading a new scene in a
		/// fresh player would.
		/// </summary>
		public static void Reset ()
		{
			objects.Clear ();
			behaviours.Clear ();
			coroutines.Clear ();
			Tweener.active.Clear ();
			MessageKit.observers.Clear ();
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction call in listeners.ToArray ()) {
				call ();
			}
		}

		/// <summary>
		/// A copy whose listeners on copied objects call the copies instead.
		/// </summary>
		internal UnityEvent Copy (Dictionary<Object, Object> copies)
		{
			UnityEvent copy = new UnityEvent ();
			foreach (UnityAction call in listeners) {
				Object target;
				copy.listeners.Add (call.Target is Object && copies.TryGetValue ((Object) call.Target, out target)
					? (UnityAction) Delegate.CreateDelegate (typeof (UnityAction), target, call.Method)
					: call);
			}
			return copy;
		}
	}
}
