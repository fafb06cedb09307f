/*
 * Part of a plain stand-in for the Unity engine (stubs/UnityEngine), written for this project; not
 * Unity's code. Host is the host's side of the engine, which Unity keeps inside itself: the scene's
 * objects, the frame loop (Awake, Start, fixed steps with physics then FixedUpdate, Update,
 * coroutines, animation, LateUpdate, then the frame's Destroys), messages found by name, and the
 * input, time and log that a host feeds and reads. Time and Input are the engine's own API.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Component> live = new List<Component>();
		static readonly HashSet<Component> awoken = new HashSet<Component>();
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static double fixedTime;

		/// <summary>While true, Awake waits: the host builds a scene, wires its fields, then calls load.</summary>
		public static bool loading;
		/// <summary>Seconds a frame lasts.</summary>
		internal static float frameTime = 1f / 60f;
		/// <summary>Where Debug writes; the example prints, tests may collect.</summary>
		public static Action<string> log = Console.WriteLine;
		/// <summary>Exceptions thrown by scripts, which Unity logs and goes on from.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>A new, empty engine: every object of the old scene is destroyed.</summary>
		public static void reset()
		{
			foreach (GameObject go in scene.ToArray()) destroyTree(go);
			scene.Clear();
			live.Clear();
			awoken.Clear();
			started.Clear();
			destroyQueue.Clear();
			routines.Clear();
			errors.Clear();
			fixedTime = 0;
			loading = false;
			Time.reset();
			Input.reset();
			Resources.reset();
			Physics.reset();
			PlayerPrefs.reload();
			Random.seed = 0;
			AudioListener.volume = 1;
			Gizmos.drawn.Clear();
		}

		/// <summary>Ends the loading of a scene: Awake for every active component, in the order made.</summary>
		public static void load()
		{
			loading = false;
			foreach (GameObject go in scene.ToArray()) awake(go);
		}

		public static void frame()
		{
			float dt = frameTime;
			Time.advance(dt);
			runStarts();
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Physics.step(Time.fixedDeltaTime);
				broadcast("FixedUpdate");
			}
			Time.deltaTime = dt;
			runStarts();
			broadcast("Update");
			runRoutines();
			foreach (Animation a in all<Animation>()) a.advance(dt);
			broadcast("LateUpdate");
			flushDestroys();
			Input.endFrame();
		}

		public static void frames(int n)
		{
			for (int i = 0; i < n; i++) frame();
		}

		/// <summary>Every component of type T on active objects of the scene, in the order made.</summary>
		public static List<T> all<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in live)
				if (c is T && c.owner.activeInHierarchy) found.Add((T)(object)c);
			return found;
		}

		/// <summary>Sends a Unity message to every enabled behaviour on an active object.</summary>
		public static void broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in all<MonoBehaviour>())
				if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed && (message != "Update" && message != "FixedUpdate" && message != "LateUpdate" || started.Contains(b)))
					call(b, message, args);
		}

		internal static void register(GameObject go)
		{
			scene.Add(go);
		}

		internal static void register(Component c)
		{
			if (!c.owner.isAsset) live.Add(c);
		}

		internal static void added(Component c)
		{
			if (!loading && c.gameObject.activeInHierarchy) awakeComponent(c);
		}

		internal static void activationChanged(GameObject go)
		{
			if (!loading && go.activeInHierarchy) awake(go);
		}

		internal static void awake(GameObject root)
		{
			foreach (Transform t in root.transform.selfAndDescendants())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToArray()) awakeComponent(c);
			}
		}

		static void awakeComponent(Component c)
		{
			if (c is MonoBehaviour && !c.destroyed && awoken.Add(c)) call(c, "Awake");
		}

		static void runStarts()
		{
			foreach (MonoBehaviour b in all<MonoBehaviour>())
			{
				if (!b.enabled || b.destroyed || started.Contains(b) || !awoken.Contains(b)) continue;
				started.Add(b);
				call(b, "Start");
			}
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type findType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return types[name] = t;
			}
			throw new ArgumentException("No component class named " + name);
		}

		/// <summary>The method of that name, private or public, on the most derived class first.</summary>
		public static MethodInfo findMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= argCount && !m.IsAbstract)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message if the component has it; a script's exception is logged, as Unity does.</summary>
		internal static bool call(Component c, string name, params object[] args)
		{
			MethodInfo m = findMethod(c.GetType(), name, args.Length);
			if (m == null) return false;
			object[] passed = args.Take(m.GetParameters().Length).ToArray();
			try
			{
				m.Invoke(c, passed);
			}
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		internal static void sendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				received |= hasValue ? call(b, name, value) : call(b, name);
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static GameObject find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in scene)
			{
				if (!go.activeInHierarchy || go.name != path[0]) continue;
				Transform t = path.Length == 1 ? go.transform : go.transform.Find(string.Join("/", path.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>Removes a tree from the scene: it becomes a prefab that Resources serves.</summary>
		internal static void makeAsset(GameObject root)
		{
			foreach (Transform t in root.transform.selfAndDescendants())
			{
				t.gameObject.isAsset = true;
				scene.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components) live.Remove(c);
			}
		}

		internal static void destroyLater(Object o)
		{
			if (!ReferenceEquals(o, null) && !destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		internal static void destroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject) destroyTree((GameObject)o);
			else if (o is Component)
			{
				Component c = (Component)o;
				if (c is Transform) { destroyTree(c.gameObject); return; }
				c.gameObject.components.Remove(c);
				live.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void destroyTree(GameObject go)
		{
			Transform parent = go.transform.parentTransform;
			if (parent != null) parent.children.Remove(go.transform);
			go.transform.parentTransform = null;
			foreach (Transform t in go.transform.selfAndDescendants())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components)
				{
					c.destroyed = true;
					live.Remove(c);
				}
				scene.Remove(t.gameObject);
			}
		}

		static void flushDestroys()
		{
			Object[] queued = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queued) destroyNow(o);
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle;
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body, handle = new Coroutine() };
			step(r);
			if (!r.handle.isDone) routines.Add(r);
			return r.handle;
		}

		static bool waiting(Routine r)
		{
			return r.body.Current is WWW && !((WWW)r.body.Current).isDone;
		}

		static void step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				errors.Add(e);
				Debug.LogError(e.GetType().Name + ": " + e.Message);
				more = false;
			}
			if (!more) r.handle.isDone = true;
		}

		static void runRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed) { routines.Remove(r); continue; }
				if (!r.owner.gameObject.activeInHierarchy || waiting(r)) continue;
				step(r);
				if (r.handle.isDone) routines.Remove(r);
			}
		}
	}

	public sealed class Coroutine
	{
		internal bool isDone;
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; private set; }
		static double exactTime;

		internal static void reset()
		{
			exactTime = 0;
			time = 0;
			deltaTime = 0;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}

		internal static void advance(float dt)
		{
			exactTime += dt;
			time = (float)exactTime;
			frameCount++;
		}

		static Time()
		{
			reset();
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static bool mouseDown;
		static Vector3 mouse;

		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touches.Count; } }
		public static Vector3 mousePosition { get { return mouse; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		/// <summary>The host's part: a key pressed in the coming frame.</summary>
		public static void pressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		/// <summary>The host's part: the first finger in the coming frame; the mouse follows it.</summary>
		public static void touch(TouchPhase phase, float x, float y)
		{
			Vector2 p = new Vector2(x, y);
			touches.Clear();
			touches.Add(new Touch { fingerId = 0, phase = phase, position = p });
			mouse = p;
			mouseDown = phase == TouchPhase.Began;
		}

		internal static void endFrame()
		{
			keysDown.Clear();
			mouseDown = false;
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touches.RemoveAt(i);
				else
				{
					t.phase = TouchPhase.Stationary;
					touches[i] = t;
				}
			}
		}

		internal static void reset()
		{
			keysDown.Clear();
			touches.Clear();
			mouseDown = false;
			mouse = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None, Backspace, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha5, Alpha7, A, D, F, L, P, R, S, F8
	}
}
