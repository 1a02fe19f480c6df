// Stand-in for Unity's player loop: frames (Start, Update, coroutines, LateUpdate, end of frame,
// deferred destroys), coroutines with their yield instructions, and Time. Tests drive it through
// PlayerLoop.Tick / RunUntil and clear it with Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string pendingLevel;
		static bool inFrame;

		/// <summary>Exceptions thrown by messages and coroutines (logged and swallowed, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Real milliseconds RunUntil sleeps after each frame, so background HTTP can finish in a frame budget.</summary>
		public static int FrameSleepMs = 1;

		/// <summary>One frame.</summary>
		public static void Tick()
		{
			inFrame = true;
			Time.Advance();
			foreach (var b in toStart.ToArray())
			{
				if (b.destroyed) { toStart.Remove(b); continue; }
				if (!b.awoken || !b.isActiveAndEnabled) continue;
				toStart.Remove(b);
				b.started = true;
				if (Send(b, "Start") is IEnumerator e) StartCoroutine(b, e, null);
			}
			Each("Update");
			foreach (var c in coroutines.ToArray())
				if (!c.done && !(c.wait is WaitForEndOfFrame) && Ready(c)) Step(c);
			Each("LateUpdate");
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.wait is WaitForEndOfFrame) Step(c);
			coroutines.RemoveAll(c => c.done);
			while (toDestroy.Count > 0)
			{
				var list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			inFrame = false;
			if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; LoadLevel(l); }
		}

		/// <summary>Runs frames until done() is true or maxFrames ran; returns the frames run.</summary>
		public static int RunUntil(Func<bool> done, int maxFrames = 100000)
		{
			int n = 0;
			while (n < maxFrames && !done())
			{
				Tick();
				n++;
				if (FrameSleepMs > 0) Thread.Sleep(FrameSleepMs);
			}
			return n;
		}

		/// <summary>Sends OnApplicationPause(paused) to every live behaviour on an active GameObject.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnApplicationPause", paused);
		}

		/// <summary>Forgets every object and coroutine, and resets Time and the PlayerPrefs cache.</summary>
		public static void Reset()
		{
			foreach (var go in objects)
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); toStart.Clear(); coroutines.Clear(); toDestroy.Clear(); Exceptions.Clear();
			pendingLevel = null;
			inFrame = false;
			Time.Reset();
			PlayerPrefs.cache = null;
		}

		static void Each(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, message);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition
						&& (args < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == args));
			return methods[key] = m;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
		}

		static object Send(MonoBehaviour b, string name, params object[] args)
		{
			var m = FindMethod(b.GetType(), name, args.Length);
			return m == null ? null : Invoke(b, m, args.Length == 0 ? null : args);
		}

		static void Fail(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- life cycle ----

		internal static void Register(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			behaviours.Add(b);
			toStart.Add(b);
			if (b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.enableCalled = true; Send(b, "OnEnable"); }
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			Send(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			if (!(behaviour is MonoBehaviour b) || !b.gameObject.live || !b.awoken || b.destroyed) return;
			if (b.enabled && b.gameObject.activeInHierarchy && !b.enableCalled) { b.enableCalled = true; Send(b, "OnEnable"); }
			else if (!b.enabled) Disable(b);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToArray())
			{
				if (active) Wake(b);
				else { Disable(b); StopCoroutines(c => ReferenceEquals(c.owner, b)); }
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
		}

		internal static void QueueDestroy(Object o)
		{
			if (!(o is null) && !o.destroyed && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				objects.Remove(go);
				go.transform.SetParentRaw(null);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b && !b.destroyed)
			{
				Disable(b);
				if (b.awoken) Send(b, "OnDestroy");
				StopCoroutines(x => ReferenceEquals(x.owner, b));
				behaviours.Remove(b);
				toStart.Remove(b);
			}
			c.destroyed = true;
		}

		/// <summary>Copies a GameObject tree (components shallow-copied, references inside the tree remapped) and brings it to life.</summary>
		internal static GameObject Clone(GameObject src, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			// Only fields that hold an Object directly are remapped to their clone. Unity also
			// remaps such references inside serialized arrays and lists.
			foreach (var k in map.Values.OfType<Component>().Where(k => !(k is Transform)))
				for (var t = k.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(k) is Object o && map.TryGetValue(o, out var n)) f.SetValue(k, n);
			var gos = map.Values.OfType<GameObject>().ToList();
			foreach (var go in gos) { go.live = true; objects.Add(go); }
			foreach (var go in gos)
				foreach (var c in go.components.ToArray()) Register(c);
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false) { layer = src.layer, tag = src.tag };
			go.SetActive(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				// MemberwiseClone copies every field, private and non-serialized ones included,
				// and shares reference-type values such as lists with the original. Unity's
				// Instantiate copies only serialized fields and gives the clone its own copies of
				// serialized arrays and lists.
				var k = (Component)c.CloneRaw();
				k.gameObject = go;
				if (k is Behaviour b) b.awoken = b.enableCalled = b.started = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (var child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		/// <summary>Destroys the scene's objects except DontDestroyOnLoad ones, then runs the scene's builder (deferred to the end of a running frame).</summary>
		internal static void LoadLevel(string name)
		{
			if (inFrame) { pendingLevel = name; return; }
			if (!Application.Scenes.TryGetValue(name, out var build)) { Debug.LogError("Level '" + name + "' is not registered in Application.Scenes"); return; }
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToArray()) DestroyNow(go);
			Application.loadedLevelName = name;
			build();
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) throw new ArgumentNullException(nameof(routine));
			if (owner.destroyed || !owner.gameObject.live || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (var c in coroutines.Where(c => which(c)).ToArray()) { c.done = true; c.stack.Clear(); coroutines.Remove(c); }
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c.waitFrame) return false;
			switch (c.wait)
			{
				case null: return true;
				case WaitForSeconds _: return Time.time >= c.wakeTime;
				case Coroutine o: return o.done;
				default:
					var p = c.wait.GetType().GetProperty("isDone");
					return p == null || p.PropertyType != typeof(bool) || (bool)p.GetValue(c.wait);
			}
		}

		static void Step(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			while (c.stack.Count > 0)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fail(e); c.done = true; c.stack.Clear(); return; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = top.Current;
				c.waitFrame = Time.frameCount;
				if (c.wait is WaitForSeconds s) c.wakeTime = Time.time + s.seconds;
				return;
			}
			c.done = true;
		}
	}

	public class YieldInstruction { }

	/// <summary>A running coroutine; yielding it waits until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal float wakeTime;
		internal bool done;
	}

	/// <summary>Waits until Time.time has advanced by the given seconds.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Resumes at the end of the current frame, after LateUpdate.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>Resumes on the next frame (there is no separate physics step).</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is only 0 or 1 here, while Unity reports intermediate values while the
		/// operation runs.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
	}

	/// <summary>Simulated clock: each PlayerLoop frame advances time and realtimeSinceStartup by deltaTime.</summary>
	public static class Time
	{
		static double _time, _real;

		/// <summary>
		/// Unity's time, realtimeSinceStartup and frameCount are read-only. Here they can be set,
		/// and Advance moves them only when Tick runs.
		/// </summary>
		public static float time { get => (float)_time; set => _time = value; }
		public static float realtimeSinceStartup { get => (float)_real; set => _real = value; }
		/// <summary>
		/// Unity measures deltaTime every frame and does not let it be set. Here it is a fixed,
		/// settable step of 1/30 s after Reset, so 30 Ticks advance time by 1 s.
		/// </summary>
		public static float deltaTime { get; set; } = 1f / 30;
		public static int frameCount { get; set; }

		internal static void Advance() { frameCount++; _time += deltaTime; _real += deltaTime; }
		internal static void Reset() { _time = _real = 0; frameCount = 0; deltaTime = 1f / 30; }
	}
}
