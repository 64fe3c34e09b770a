// Plays the host's part for the scripts, as Unity and Vuforia would: starts in MenuLoad, runs the
// stand-in frame loop and turns one line of input into one action (see Actions).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// The text printed at startup and after an unknown action; each alternative starts with the
	/// first word that Execute switches on, and the words after it are that action's arguments.
	/// </summary>
	public const string Actions = "frames N | tap Component.Method [object [label]] | type object text | camera | reco metadata"
		+ " | track NO_POSE|LIMITED|DETECTED|TRACKED|EXTENDED_TRACKED | drag dx | pause | resume | show object [label] | prefs | quit";

	/// <summary>
	/// Keeps Scenes.Build from being added to sceneLoading a second time when Start is called
	/// again, which would build every scene twice per load.
	/// </summary>
	static bool hooked;

	public static void Main(string[] args)
	{
		// Each setting takes the command-line option first, then the environment variable, then
		// the fallback; the default JSON URL is the working directory as a file URI ending in a
		// slash. These must be set before Start, because Scenes reads them when it builds each
		// scene.
		Scenes.JsonServerUrl = Setting(args, "--json-url", "AR_JSON_URL", new Uri(Directory.GetCurrentDirectory() + "/").AbsoluteUri);
		Scenes.FormUrl = Setting(args, "--form-url", "QUIZ_FORM_URL", "http://127.0.0.1:5080/");
		Scenes.SoundUrl = Setting(args, "--sound-url", "MENU_SOUND_URL", new Uri(Path.GetFullPath("jingle.wav")).AbsoluteUri);
		// Assigning FilePath drops any values already loaded, so the next read comes from this
		// file.
		PlayerPrefs.FilePath = Setting(args, "--prefs", "PLAYERPREFS_FILE", "PlayerPrefs.json");
		Console.WriteLine("Actions: " + Actions);
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && Execute(line))
		{
		}
	}

	static string Setting(string[] args, string option, string variable, string fallback)
	{
		int at = Array.IndexOf(args, option);
		// For args {"--prefs", "p.json"} this gives "p.json"; an option that is the last argument
		// has no value and falls through to the variable, then the fallback.
		return at >= 0 && at + 1 < args.Length ? args[at + 1] : Environment.GetEnvironmentVariable(variable) ?? fallback;
	}

	// The app's first scene, run until the menu is up.
	public static void Start()
	{
		if (!hooked)
			SceneManager.sceneLoading += Scenes.Build;
		hooked = true;
		// LoadScene only records the scene name; the first of the three frames clears the scene
		// and builds MenuLoad, and the later frames run its scripts' Start, Update and coroutines.
		SceneManager.LoadScene("MenuLoad");
		Engine.RunFrames(3);
	}

	// Runs one action; false once it is quit.
	public static bool Execute(string line)
	{
		// Empty entries are dropped, so repeated spaces do not matter; a blank line gives no
		// words, FirstOrDefault returns null and nothing runs.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Everything after the action word, single-spaced, for actions that take one argument
		// string.
		string rest = string.Join(" ", words.Skip(1));
		try
		{
			switch (words.FirstOrDefault())
			{
				case null: break;
				case "frames": Engine.RunFrames(int.Parse(rest)); break;
				// Without an object, the method gets null. From the fourth word on, the words form
				// the label, so "tap X.Y Q1 B" hands on the object named Q1 that is labelled B.
				case "tap": Tap(words[1], words.Length > 2 ? Find(words[2], string.Join(" ", words.Skip(3))) : null); break;
				case "type": Find(words[1], "").GetComponent<InputField>().text = string.Join(" ", words.Skip(2)); break;
				case "camera": VuforiaARController.Instance.StartCamera(); break;
				case "reco": Only<CloudRecoBehaviour>().ReportResult(rest); break;
				case "track": Only<TrackableBehaviour>().ReportStatus(Enum.Parse<TrackableBehaviour.Status>(rest)); break;
				// The invariant culture makes "0.5" parse whatever the locale. One frame runs at
				// once so Update reads the drag before Input.EndFrame clears it.
				case "drag": Input.FeedDrag(float.Parse(rest, CultureInfo.InvariantCulture)); Engine.RunFrames(1); break;
				case "pause": Engine.Pause(true); break;
				case "resume": Engine.Pause(false); break;
				case "show": Show(Find(words[1], string.Join(" ", words.Skip(2)))); break;
				case "prefs": Console.WriteLine(File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath) : "No PlayerPrefs saved"); break;
				case "quit": return false;
				default: Console.WriteLine("Unknown action " + words[0] + "; actions: " + Actions); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("Can't " + line.Trim() + " in scene " + SceneManager.ActiveSceneName + ": " + e.Message);
		}
		catch (Exception e)
		{
			// Unwrapping shows the script's own exception type, message and first stack line
			// rather than the reflection wrapper.
			Exception thrown = e is TargetInvocationException ? e.InnerException : e;
			Console.WriteLine("[exception] " + line.Trim() + ": " + thrown.GetType().Name + ": " + thrown.Message + " " + thrown.StackTrace?.Split('\n')[0].Trim());
		}
		return true;
	}

	// As a UI button wired to the method does: the tapped object is selected and handed on where
	// the method takes one.
	static void Tap(string target, GameObject tapped)
	{
		string[] names = target.Split('.');
		// The first word is the class name and the last word the method. Only active objects are
		// searched, and the first component whose type name matches is used.
		MonoBehaviour script = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == names[0]);
		MethodInfo method = script?.GetType().GetMethod(names.Last(), BindingFlags.Public | BindingFlags.Instance);
		if (method == null)
			throw new ArgumentException("no public method " + target + " in an active object");
		// The selection is set before the call, so the invoked method can read the tapped object
		// from EventSystem.current.
		EventSystem.current.currentSelectedGameObject = tapped;
		// A GameObject parameter gets the tapped object, and any other parameter gets its Button,
		// which is null when nothing was tapped. A method without parameters gets an empty array.
		method.Invoke(script, method.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? tapped : (object)tapped?.GetComponent<Button>()).ToArray());
	}

	static T Only<T>()
	{
		return Object.FindObjectOfType<T>() ?? throw new ArgumentException("no active " + typeof(T).Name);
	}

	// An object of the scene by name, active ones first; a label picks among buttons of one name.
	static GameObject Find(string name, string label)
	{
		// The label is matched against the first Text on the object or its active descendants.
		// OrderBy puts false (active) before true and keeps scene order among equals.
		return Engine.SceneObjects.Where(g => g.name == name && (label == "" || g.GetComponentInChildren<Text>()?.text == label)).OrderBy(g => !g.activeInHierarchy).FirstOrDefault()
			?? throw new ArgumentException("no object named " + name + (label == "" ? "" : " labelled " + label));
	}

	static void Show(GameObject shown)
	{
		Transform t = shown.transform;
		Console.WriteLine(shown.name + ": active " + shown.activeSelf + ", in hierarchy " + shown.activeInHierarchy + ", parent " + (t.parent?.name ?? "none") + ", tag " + shown.tag
			+ ", position " + t.localPosition + ", rotation " + t.localRotation.eulerAngles + ", scale " + t.localScale);
		// Transform is left out because it is printed above. The project's own scripts show only
		// whether they are disabled; other components list their public properties, apart from
		// those declared on Object, Component or Transform.
		foreach (Component c in shown.GetComponents<Component>().Where(c => c.GetType() != typeof(Transform)))
			Console.WriteLine("  " + c.GetType().Name + (c.GetType().Assembly.GetName().Name == "Assembly-CSharp" ? (((Behaviour)c).enabled ? "" : " (disabled)") : string.Concat(c.GetType().GetProperties()
				.Where(p => p.DeclaringType != typeof(Object) && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Transform))
				.Select(p => ", " + p.Name + " " + Format(p.GetValue(c))))));
	}

	static string Format(object value)
	{
		// Collections other than strings print as a list, e.g. an Animator's triggers as "[Open,
		// Close]".
		return value == null ? "none" : value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : value.ToString();
	}
}
