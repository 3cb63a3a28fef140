// Stand-in for the Unity engine's player loop, and the host's entry to it. Unity is not rebuilt:
// this runs the scripts as the engine would (Awake, OnEnable, Start, FixedUpdate, physics messages,
// mouse messages, Update, coroutines, Invoke, LateUpdate, OnGUI), and no more. The host builds a
// scene in code with Load, sets the input below, and runs game time with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Real seconds of one frame; the physics runs at fixed steps of game time.
		public const float FrameTime = 0.02f;
		internal const float FixedStep = 0.02f;

		// Set by the host.
		public static int ScreenWidth, ScreenHeight;
		public static RuntimePlatform Platform;
		public static Vector3 MousePosition;
		public static readonly bool[] MouseButtons = new bool[3];
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		// Began lasts one frame, then the touch is Stationary; Ended and Canceled touches go after a frame.
		public static readonly List<Touch> Touches = new List<Touch>();

		// What the scripts asked of the engine and its devices.
		public static readonly List<string> Log = new List<string>();
		public static string LastURL;
		public static bool QuitAsked;
		public static AudioClip LastClip;
		public static Texture LastDrawnTexture;
		public static Matrix4x4 LastDrawnMatrix;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string level;
		internal static double time;
		internal static float deltaTime, timeScale;
		internal static bool inFixedStep;
		static double fixedTime;
		static int frame, loading;
		static readonly bool[] lastButtons = new bool[3], down = new bool[3], up = new bool[3];
		static GameObject mouseTarget;

		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; }
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

		static Engine() { Reset(); }

		// Empties the scene, PlayerPrefs, time and input.
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); Physics.contacts.Clear();
			PlayerPrefs.DeleteAll();
			time = fixedTime = 0; deltaTime = 0; timeScale = 1; frame = 0; loading = 0;
			ScreenWidth = 1280; ScreenHeight = 720; Platform = RuntimePlatform.WindowsEditor;
			MousePosition = Vector3.zero; Axes.Clear(); Touches.Clear(); mouseTarget = null;
			for (int i = 0; i < 3; i++) MouseButtons[i] = lastButtons[i] = down[i] = up[i] = false;
			Log.Clear(); LastURL = null; QuitAsked = false; LastClip = null; LastDrawnTexture = null;
			level = string.Empty;
			GUI.matrix = Matrix4x4.identity; GUI.skin = null;
		}

		// Builds objects as a scene holds them: Awake and OnEnable run once the whole build is done.
		public static void Load(Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading > 0) return;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
		}

		// Runs this much real time, frame by frame.
		public static void Step(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-6); n > 0; n--) Frame();
		}

		static void Frame()
		{
			frame++;
			for (int i = 0; i < 3; i++)
			{
				down[i] = MouseButtons[i] && !lastButtons[i];
				up[i] = !MouseButtons[i] && lastButtons[i];
				lastButtons[i] = MouseButtons[i];
			}
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
			StartPending();
			for (fixedTime += deltaTime; fixedTime >= FixedStep - 1e-6; fixedTime -= FixedStep)
			{
				inFixedStep = true;
				ForEach("FixedUpdate");
				Physics.Step(FixedStep);
				inFixedStep = false;
			}
			MouseMessages();
			ForEach("Update");
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.frame < frame && time >= r.wake - 1e-9) Resume(r);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!inv.owner) { invokes.Remove(inv); continue; }
				if (time < inv.due - 1e-9) continue;
				inv.due += inv.rate;
				if (inv.owner.gameObject.activeInHierarchy) Call(inv.owner, inv.method);
			}
			ForEach("LateUpdate");
			ForEach("OnGUI");
			for (int i = Touches.Count - 1; i >= 0; i--)
			{
				Touch t = Touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) Touches.RemoveAt(i);
				else if (t.phase == TouchPhase.Began) { t.phase = TouchPhase.Stationary; Touches[i] = t; }
			}
		}

		internal static bool ButtonDown(int b) { return down[b]; }

		// Start runs before a script's first update, also for scripts enabled during another's Start.
		static void StartPending()
		{
			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					{
						mb.started = more = true;
						Call(mb, "Start");
					}
			}
		}

		static void ForEach(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message);
		}

		// The left button pressed over a collider sends OnMouseDown to its object, and its release
		// OnMouseUp to the same object; the camera with the highest depth that sees one wins.
		static void MouseMessages()
		{
			if (down[0])
			{
				mouseTarget = null;
				foreach (GameObject go in objects.Where(o => o.activeInHierarchy && o.camera && o.camera.enabled).OrderByDescending(o => o.camera.depth).ToArray())
					if (Physics.Raycast(go.camera.ScreenPointToRay(MousePosition), out RaycastHit hit))
					{
						mouseTarget = hit.collider.gameObject;
						Deliver(mouseTarget, "OnMouseDown", null);
						break;
					}
			}
			if (up[0] && mouseTarget)
			{
				Deliver(mouseTarget, "OnMouseUp", null);
				mouseTarget = null;
			}
		}

		internal static void Added(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			FillSerialized(mb);
			if (loading == 0 && mb.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static void Removed(MonoBehaviour mb)
		{
			behaviours.Remove(mb);
			routines.RemoveAll(r => r.owner == (object)mb);
			invokes.RemoveAll(i => i.owner == (object)mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		// The object and those of its children whose active state in the hierarchy changed with it.
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (nowActive && loading > 0) return;
			List<MonoBehaviour> changed = new List<MonoBehaviour>();
			go.Collect(changed);
			foreach (MonoBehaviour mb in changed)
			{
				if (nowActive)
				{
					if (!mb.awoken) Wake(mb);
					else if (mb.enabled) Call(mb, "OnEnable");
				}
				else
				{
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
					routines.RemoveAll(r => r.owner == (object)mb);
				}
			}
		}

		internal static void Resume(Routine r)
		{
			routines.Remove(r);
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = time + (wait != null ? wait.seconds : 0);
			r.frame = frame;
			routines.Add(r);
		}

		// A message to every script of an active object; false when none has the method.
		internal static bool Deliver(GameObject go, string message, object value)
		{
			if (!go || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				received |= Call(mb, message, value);
			return received;
		}

		// Calls a message method by name, private or public, with or without its one parameter.
		internal static bool Call(MonoBehaviour mb, string message, object value = null)
		{
			MethodInfo m = Find(mb.GetType(), message);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}
		static MethodInfo Find(Type type, string message)
		{
			if (methods.TryGetValue((type, message), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
			return methods[(type, message)] = found;
		}

		// As the engine's serializer does for scene objects: a null public (or [SerializeField])
		// array becomes empty, and a null [Serializable] class is made, with its own fields filled.
		static void FillSerialized(object target)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
					&& !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(t);
					FillSerialized(value);
					f.SetValue(target, value);
				}
			}
		}

		static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		internal static void Write(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}
	}
}
