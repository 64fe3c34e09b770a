// Plays the part of the Unity scenes: when SceneManager loads a scene, builds its objects with the
// names, tags, components and field values that the scripts look for.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Scenes
{
	/// <summary>
	/// Set by Host.Main before the first load and read when Menu, Launch and Xmas are built.
	/// </summary>
	public static string JsonServerUrl;
	public static string FormUrl;
	public static string SoundUrl;

	public static void Build(string scene)
	{
		// Runs from SceneManager.sceneLoading after the old scene's objects are cleared. An
		// unknown name only prints, which leaves the scene empty.
		switch (scene)
		{
			case "MenuLoad": Make("MenuLoad", null, true, typeof(AsyncMenu)); break;
			case "LaunchLoad": Make("LaunchLoad", null, true, typeof(AsyncLaunch)); break;
			case "XmasLoad": Make("XmasLoad", null, true, typeof(AsyncXmas)); break;
			case "Menu": Menu(); break;
			case "Launch": Launch(); break;
			case "Xmas": Xmas(); break;
			default: Console.WriteLine("No scene named " + scene); break;
		}
	}

	static GameObject Make(string name, GameObject parent, bool active, params Type[] components)
	{
		// The constructor puts the object in the scene list at once, and a null parent leaves it
		// at the root.
		GameObject made = new GameObject(name, components);
		made.transform.parent = parent?.transform;
		// An inactive object stays listed, so Host.Find still finds it, but Frame, FindWithTag and
		// FindObjectsOfType skip it and its descendants until it is activated.
		made.SetActive(active);
		return made;
	}

	// A UI button with a child Text, named after it, holding its label.
	static GameObject UIButton(string name, GameObject parent, bool active, string label, params Type[] components)
	{
		// The child label is active and named after the button. It is the Text that Host.Find's
		// label filter and GetComponentInChildren<Text> read.
		GameObject button = Make(name, parent, active, components.Append(typeof(Button)).ToArray());
		Make(name + "Label", button, true, typeof(Text)).GetComponent<Text>().text = label;
		return button;
	}

	static void Menu()
	{
		ButtonManager menu = Make("ButtonManager", null, true, typeof(ButtonManager)).GetComponent<ButtonManager>();
		// The panel starts inactive, so AppInfo is hidden through its parent even though AppInfo
		// is itself active.
		menu.PopupPanel = Make("PopupPanel", null, false);
		menu.DRATADEXInfo = Make("AppInfo", menu.PopupPanel, true);
		menu.DralelinInfo = Make("StudioInfo", menu.PopupPanel, false);
		menu.ARInfo = Make("ARInfo", menu.PopupPanel, false);
		Make("ButtonEventHandler", null, true, typeof(ButtonEventHandler));
		Make("AudioStreamer", null, true, typeof(AudioSource), typeof(AudioStreamer)).GetComponent<AudioStreamer>().sourceUrl = SoundUrl;
	}

	static void Launch()
	{
		GameObject camera = Make("ARCamera", null, true, typeof(CameraFocus));
		// The nested Make makes ImageTarget the parent of AugmentationObject, the target that
		// AnimationsManager records and moves the augmentation back to.
		GameObject augmentation = Make("AugmentationObject", Make("ImageTarget", null, true, typeof(TrackableBehaviour)), true);
		GameObject targetCanvas = Make("TargetCanvas", augmentation, false, typeof(Canvas));
		GameObject screenCanvas = Make("ScreenCanvas", null, false, typeof(Canvas));
		Make("CloudRecognition", null, true, typeof(CloudRecoBehaviour));
		Make("ButtonEventHandler", null, true, typeof(ButtonEventHandler));
		ContentManager content = Make("ContentManager", null, true, typeof(ContentManager)).GetComponent<ContentManager>();
		// This is set by hand because the object's name differs from the field's name, which Wire
		// needs to match.
		content.VideoPlayerController = Make("VideoController", augmentation, false, typeof(MediaPlayerCtrl));
		// Each object's name must equal a public field of ContentManager; for a name with no
		// field, GetField returns null and the SetValue call throws. RectTransform, when listed,
		// replaces the button's plain Transform.
		Wire(content, camera, augmentation, targetCanvas, screenCanvas,
			Make("VideoPlayerStandard", augmentation, false, typeof(Renderer)),
			Make("VideoPlayerGreenscreen", augmentation, false, typeof(Renderer)),
			UIButton("TargetCanvasButton1", targetCanvas, false, ""),
			UIButton("TargetCanvasButton2", targetCanvas, false, ""),
			UIButton("TargetCanvasButton3", targetCanvas, false, ""),
			Make("TargetCanvasLogo", targetCanvas, false, typeof(RawImage)),
			UIButton("ScreenCanvasButton1", screenCanvas, false, "", typeof(RectTransform)),
			UIButton("ScreenCanvasButton2", screenCanvas, false, "", typeof(RectTransform)),
			UIButton("ScreenCanvasButton3", screenCanvas, false, "", typeof(RectTransform)),
			Make("ScreenCanvasLogo", screenCanvas, false, typeof(RectTransform), typeof(RawImage)),
			UIButton("HomeButton", null, true, "Home"),
			UIButton("CancelButton", null, false, "Cancel"),
			UIButton("LoadingButton", null, false, "Loading"),
			Make("AudioPlayer", null, true, typeof(AudioSource)));
		content.AnimationsManager = Make("AnimationsManager", null, true, typeof(AnimationsManager)).GetComponent<AnimationsManager>();
		content.AnimationsManager.ARCamera = camera;
		content.JsonServerUrl = JsonServerUrl;
	}

	static void Xmas()
	{
		DataManager data = Make("DataManager", null, true, typeof(DataManager)).GetComponent<DataManager>();
		GameObject register = Make("RegisterPanel", null, true);
		data.NameInput = Make("NameInput", register, true, typeof(InputField)).GetComponent<InputField>();
		data.EmailInput = Make("EmailInput", register, true, typeof(InputField)).GetComponent<InputField>();
		data.InfoMessage = Make("InfoMessage", register, true, typeof(Text)).GetComponent<Text>();
		data.QuizTick = new Sprite { name = "QuizTick" };
		Make("ButtonEventHandler", null, true, typeof(ButtonEventHandler));
		Wire(data, register, Make("PanelBackground", null, true), Make("HowToPanel", null, true), Make("CompletePanel", null, false),
			Make("QuizProgressPanel", null, true), UIButton("QuizHomeButton", null, true, "Home"),
			Make("ARCamera", null, true, typeof(CameraFocus)));
		// BASE_URL is a non-public instance field, so it can only be set through reflection with
		// NonPublic binding flags.
		typeof(DataManager).GetField("BASE_URL", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(data, FormUrl);
		for (int n = 1; n <= 10; n++)
		{
			GameObject panel = Make("Question" + n + "Panel", null, true, typeof(Image));
			// Each panel is tagged with its own name, such as "Question3Panel", for lookups by
			// FindWithTag.
			panel.tag = panel.name;
			Make("Question" + n + "Image", panel, true, typeof(Image)).tag = "Question" + n + "Image";
			Make("Question" + n + "Text", panel, true, typeof(Text)).tag = "Q" + n;
			foreach (string label in new[] { "A", "B", "C" })
				UIButton("Q" + n, panel, true, label).tag = label == "ABC"[n % 3].ToString() ? "CORRECT" : "INCORRECT";
		}
	}

	// Sets each of the script's GameObject fields to the object of the same name.
	static void Wire(MonoBehaviour script, params GameObject[] objects)
	{
		foreach (GameObject o in objects)
			script.GetType().GetField(o.name).SetValue(script, o);
	}
}
