// Stand-in for the Unity engine's player loop: scene loading through builders that the host
// registers by level index, Awake/Start/FixedUpdate/Update order, coroutines, deferred destroys,
// the wall clock, and the output the host prints (Debug.Log, LoadLevel, OpenURL, Quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.02f;
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static float lastFrame, fixedTime;
		static int loading;
		static readonly List<Component> pendingAwake = new List<Component>();
		internal static int? pendingLevel;
		internal static readonly List<int> pendingAdditive = new List<int>();

		/// <summary>The scene builders, by level index.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		/// <summary>Where Debug.Log, LoadLevel, OpenURL and Quit lines go.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Set when the game quits (Application.Quit on Android).</summary>
		public static bool Quitted;
		static int FrameCount;
		/// <summary>The level built last, additively or not.</summary>
		public static int LastLevel { get; private set; }

		public static float time { get { return (float)clock.Elapsed.TotalSeconds; } }
		public static float deltaTime { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

		/// <summary>Makes an object a template that Instantiate copies; it never runs itself.</summary>
		public static void MakePrefab(GameObject o) { o.isPrefab = true; }

		/// <summary>Destroys every object and loads the given level, as the host's start does.</summary>
		public static void Start(int level)
		{
			destroyQueue.Clear();
			pendingAdditive.Clear();
			Quitted = false;
			Build(level, false);
			lastFrame = fixedTime = time;
		}

		static void Build(int level, bool additive)
		{
			if (!additive)
			{
				foreach (var o in objects.ToList()) MarkDestroyed(o);
				objects.Clear();
				Application.loadedLevel = level;
			}
			PlayerPrefs.Save();
			LastLevel = level;
			loading++;
			try { Scenes[level](); }
			finally { loading--; }
			var awake = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (var c in awake) Awaken(c);
		}

		internal static void Created(GameObject root)
		{
			var tree = new List<GameObject>();
			Collect(root, tree);
			objects.AddRange(tree.Where(o => !objects.Contains(o)));
			foreach (var o in tree)
				foreach (var c in o.components.ToList()) Awaken(c);
		}

		static void Collect(GameObject o, List<GameObject> into)
		{
			into.Add(o);
			foreach (var child in o.transform.children) Collect(child.gameObject, into);
		}

		internal static void Awaken(Component c)
		{
			if (loading > 0) { pendingAwake.Add(c); return; }
			var behaviour = c as MonoBehaviour;
			if (behaviour == null || behaviour.awoken || !c.gameObject.activeInHierarchy) return;
			behaviour.awoken = true;
			Call(behaviour, "Awake");
		}

		static void Call(MonoBehaviour behaviour, string method, params object[] args)
		{
			MethodInfo m = behaviour.FindMethod(method, args.Length);
			if (m == null) return;
			try { behaviour.CallMethod(m, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		static void LogException(Exception e)
		{
			Output(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(2)));
		}

		static List<MonoBehaviour> Running()
		{
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
		}

		/// <summary>Sends a message to every running behaviour, as the engine does with OnApplicationPause.</summary>
		public static void Broadcast(string method, object value)
		{
			foreach (var b in Running()) Call(b, method, value);
		}

		/// <summary>Runs one frame at the wall clock's time.</summary>
		public static void Frame()
		{
			float now = time;
			deltaTime = now - lastFrame;
			lastFrame = now;
			FrameCount++;
			foreach (var b in Running())
			{
				Awaken(b);
				if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
			}
			while (fixedTime + FixedStep <= now)
			{
				fixedTime += FixedStep;
				foreach (var b in Running().Where(b => b.started && b.enabled)) Call(b, "FixedUpdate");
				Physics.Simulate(FixedStep);
			}
			foreach (var b in Running().Where(b => b.started && b.enabled)) Call(b, "Update");
			Input.EndFrame();
			foreach (var b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!b.gameObject.activeInHierarchy) { b.StopAllCoroutines(); continue; }
				foreach (var c in b.coroutines.ToList())
					if (!c.done && (c.waitFor == null || c.waitFor.done) && now >= c.resumeAt && FrameCount >= c.resumeFrame)
						Resume(b, c);
			}
			foreach (var o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			if (pendingLevel.HasValue)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				Output("LoadLevel " + level);
				Build(level, false);
			}
			foreach (int level in pendingAdditive.ToList()) Build(level, true);
			pendingAdditive.Clear();
		}

		internal static void Resume(MonoBehaviour b, Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || c.done) { c.done = true; b.coroutines.Remove(c); return; }
			object wait = c.routine.Current;
			c.waitFor = wait as Coroutine;
			c.resumeFrame = FrameCount + 1;
			c.resumeAt = wait is WaitForSeconds ? time + ((WaitForSeconds)wait).seconds : 0;
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject)
			{
				var go = (GameObject)o;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (o is Component)
			{
				var c = (Component)o;
				c.gameObject.components.Remove(c);
				MarkDestroyed(c);
			}
		}

		static void MarkDestroyed(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
		}

		static void MarkDestroyed(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (var c in o.components) MarkDestroyed(c);
			foreach (var child in o.transform.children.ToList()) MarkDestroyed(child.gameObject);
		}

		/// <summary>Runs one frame and sleeps out the rest of its 1/60 s.</summary>
		public static void Step()
		{
			float next = time + FrameTime;
			Frame();
			int sleep = (int)((next - time) * 1000);
			if (sleep > 0) Thread.Sleep(sleep);
		}

		/// <summary>Runs frames in real time, about 60 a second, for the given seconds.</summary>
		public static void Run(float seconds)
		{
			float end = time + seconds;
			do Step(); while (time < end && !Quitted);
		}
	}
}
