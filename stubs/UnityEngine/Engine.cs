// Plain stand-in for the Unity engine: the frame loop, time, input, scenes and the player.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's frame loop: one Frame call per frame with the frame's delta time.
	/// </summary>
	public static class Engine
	{
		// Builders of the game's scenes, by name; the start fills this.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		internal static string sceneToLoad;

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (GameObject o in objects.ToArray())
				if (o.activeSelf) AwakeAll(o);
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started)
				{
					b.started = true;
					Invoke(b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started) Invoke(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner.destroyed) coroutines.Remove(c);
				else if (Ready(c))
				{
					Step(c);
					if (c.done) coroutines.Remove(c);
				}
			foreach (var d in destroyQueue.ToArray())
				if (d.Key <= Time.time)
				{
					destroyQueue.Remove(d);
					d.Value.MarkDestroyed();
				}
			Input.keysDown.Clear();
			if (sceneToLoad != null)
			{
				foreach (GameObject o in objects.ToArray()) o.MarkDestroyed();
				SceneManagement.SceneManager.active = sceneToLoad;
				sceneToLoad = null;
				Action build;
				if (scenes.TryGetValue(SceneManagement.SceneManager.active, out build)) build();
			}
		}

		// The behaviours of the active objects, each checked as the pass reaches it.
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (o.activeSelf && c is MonoBehaviour) yield return (MonoBehaviour)c;
		}

		internal static void AwakeAll(GameObject o)
		{
			foreach (Component c in o.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.awoken) continue;
				b.awoken = true;
				Invoke(b, "Awake");
			}
		}

		static void Invoke(MonoBehaviour b, string name)
		{
			MethodInfo method = FindMethod(b.GetType(), name, true);
			if (method != null) method.Invoke(b, null);
		}

		// Public, protected or private, declared on the type or one of its bases.
		internal static MethodInfo FindMethod(Type type, string name, bool parameterless)
		{
			for (; type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (!parameterless || m.GetParameters().Length == 0)) return m;
			return null;
		}

		static bool Ready(Coroutine c)
		{
			object wait = c.routine.Current;
			if (wait is WaitForSeconds) return Time.time >= c.resumeAt;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return Time.frameCount > c.frame;
		}

		// Runs the coroutine up to its next yield.
		internal static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			if (!c.routine.MoveNext()) { c.done = true; return; }
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			if (wait != null) c.resumeAt = Time.time + wait.seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		// Set by the start, standing in for the mouse and keyboard; keys are down for one frame.
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Application
	{
		public static bool isQuitting { get; private set; }
		public static void Quit() { isQuitting = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static string active;
		public static Scene GetActiveScene() { Scene s = new Scene(); s.name = active; return s; }
		// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
	}
}

namespace UnityEngine.Audio { }

namespace UnityEngine.U2D { }
