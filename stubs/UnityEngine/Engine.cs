// Stand-in for the Unity engine's player loop, scene loading, time, input, PlayerPrefs and the
// device and service calls that the project's scripts make. The host drives the loop (Engine) and
// builds each scene when SceneManager loads it (SceneManager.sceneLoading); device and service calls
// only print what they were asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
	// The host's side of the frame loop.
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
		}

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();

		// Game time of one frame; the loop also waits this long in real time.
		public static float FrameTime = 1f / 60f;

		public static IReadOnlyList<GameObject> SceneObjects { get { return sceneObjects; } }
		public static int CoroutineCount { get { return routines.Count; } }

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		// Start once before a component's first Update, Update for active enabled components, then
		// the coroutines that were waiting before this frame, then the frame's destroys.
		public static void Frame()
		{
			Stopwatch clock = Stopwatch.StartNew();
			SceneManagement.SceneManager.LoadPending();
			Routine[] waiting = routines.ToArray();
			MonoBehaviour[] behaviours = sceneObjects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Runs(b)))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.started && Runs(b)))
				Call(b, "Update");
			Input.EndFrame();
			foreach (Routine r in waiting.Where(routines.Contains))
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (!(r.body.Current is WWW www && !www.isDone) && !(r.body.Current is AsyncOperation op && !op.isDone))
					Step(r);
			}
			foreach (Object o in pendingDestroy.ToArray())
				Remove(o);
			pendingDestroy.Clear();
			int rest = (int)(FrameTime * 1000) - (int)clock.ElapsedMilliseconds;
			if (rest > 0)
				Thread.Sleep(rest);
		}

		// OnApplicationPause on every active component that has it.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
				Call(b, "OnApplicationPause", paused);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		internal static void ClearScene()
		{
			foreach (GameObject g in sceneObjects.ToArray())
				Remove(g);
			routines.Clear();
			pendingDestroy.Clear();
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
					routines.Remove(r);
			}
			catch (Exception e)
			{
				routines.Remove(r);
				LogException(r.owner, "coroutine", e);
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			try
			{
				m?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(b, method, e.InnerException);
			}
		}

		static void LogException(MonoBehaviour b, string where, Exception e)
		{
			Console.WriteLine("[exception] " + b.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}

		static void Remove(Object o)
		{
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray())
					Remove(child.gameObject);
				g.transform.parent = null;
				sceneObjects.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
			o.destroyed = true;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	// A drag across the screen, fed by the host for the next frame.
	public static class Input
	{
		static float mouseX;

		public static void FeedDrag(float deltaX)
		{
			mouseX = deltaX;
		}

		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse X" ? mouseX : 0f;
		}

		internal static void EndFrame()
		{
			mouseX = 0f;
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return Math.Min(Math.Max(value, min), max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[error] " + message);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Console.WriteLine("Handheld.PlayFullScreenMovie: " + path + " on " + bgColor + ", " + controlMode);
		}
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	// Kept as JSON in the file FilePath names, written on every change, so a relaunch sees what the
	// last run saved.
	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.json";
		static Dictionary<string, object> values;

		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(path))
						foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
							values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
				}
				return values;
			}
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Loading replaces the scene at the start of the next frame: the current scene's objects go and
	// the host builds the named scene in sceneLoading.
	public static class SceneManager
	{
		static string pending;
		static AsyncOperation pendingOperation;

		public static event Action<string> sceneLoading;
		public static string ActiveSceneName { get; private set; }

		public static void LoadScene(string sceneName)
		{
			LoadSceneAsync(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			pending = sceneName;
			return pendingOperation = new AsyncOperation();
		}

		internal static void LoadPending()
		{
			if (pending == null)
				return;
			string sceneName = pending;
			pending = null;
			Engine.ClearScene();
			ActiveSceneName = sceneName;
			Console.WriteLine("Scene loaded: " + sceneName);
			sceneLoading?.Invoke(sceneName);
			pendingOperation.isDone = true;
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName)
		{
			Console.WriteLine("Analytics.CustomEvent: " + customEventName);
		}
	}
}
