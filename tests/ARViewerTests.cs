/*
 * Drives the example's Launch scene through host commands passed to Do: taps, frame runs, cloud
 * recognition results, tracking status reports and drags. It then checks scene objects, components
 * and the printed log. Target writes a JSON file of default settings plus overrides and returns
 * the metadata handed to recognition. Show recognises that metadata and waits for the content to
 * settle. Objects are read by name through Get and Component, and many tests end by checking that
 * no [exception] line was printed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// The AR viewer in the example's Launch scene, on targets whose JSON, logo, sound and model bundle
// lie in the test's folder.
public class ARViewerTests : Session
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins here: the tap loads the
	/// Launch scene and three frames run before the camera command.
	/// </summary>
	public ARViewerTests()
	{
		Do("tap ButtonManager.LoadLaunch", "frames 3", "camera");
	}

	// Writes a target's JSON: a VIDEO target that expands, with one website button, changed by the
	// key and value pairs given; returns its metadata.
	string Target(string name, params string[] pairs)
	{
		// Colour channels that are not listed stay unset, so button1 is opaque red and its text is
		// blue at alpha 128, which reads back as 0.502 (128 / 255). The bundle text defines one
		// asset named Robot with tag Robot, which is why the tests find the instantiated model by
		// that tag and by the name Robot(Clone). The values returned by Write are used as the
		// URLs.
		Dictionary<string, string> values = new Dictionary<string, string>
		{
			["target_Name"] = name, ["target_Type"] = "VIDEO", ["target_SupportExpand"] = "YES",
			["button_Setup_OnFound"] = "ONTARGET", ["button_Setup_OnExpand"] = "ONSCREEN",
			["logo_Setup_OnFound"] = "ONTARGET", ["logo_Setup_OnExpand"] = "ONSCREEN",
			["video_Url"] = "http://127.0.0.1:8080/" + name + ".mp4", ["video_Loop"] = "YES",
			["video_ScaleX"] = "2", ["video_ScaleY"] = "1", ["video_ScaleZ"] = "3",
			["video_PositionX_OnTarget"] = "1", ["video_PositionY_OnScreen"] = "4",
			["model_UrlAndroid"] = Write("robot.bundle", "# stand-in bundle\nRobot Robot\n"), ["model_Name"] = "Robot", ["model_Version"] = "1",
			["model_Interaction_OnFound"] = "STATIC", ["model_Interaction_OnExpand"] = "STATIC", ["model_SpinType"] = "UP30",
			["model_ScaleX"] = "2", ["model_ScaleY"] = "2", ["model_ScaleZ"] = "2", ["model_PositionZ_OnTarget"] = "5",
			["greenscreen_ColourG"] = "255", ["greenscreen_ColourA"] = "255", ["greenscreen_Sensitivity"] = "0.3", ["greenscreen_Smooth"] = "0.1",
			["logo_Url"] = Write("logo.png", "PNG"), ["logo_PositionY_OnTarget"] = "7", ["logo_PositionY_OnScreen"] = "-7",
			["button1_Status"] = "ACTIVE", ["button1_Type"] = "WEBSITE", ["button1_Url"] = "https://shop.example:8443/", ["button1_Text"] = "Shop",
			["button1_ColourR"] = "255", ["button1_ColourA"] = "255", ["button1_TextColourB"] = "255", ["button1_TextColourA"] = "128",
			["button1_PositionX_OnTarget"] = "10", ["button1_PositionX_OnScreen"] = "20",
			["button2_Status"] = "INACTIVE", ["button3_Status"] = "INACTIVE",
		};
		// Overrides come as key, value pairs and replace defaults of the same key. An odd count
		// throws at pairs[i + 1].
		for (int i = 0; i < pairs.Length; i += 2)
			values[pairs[i]] = pairs[i + 1];
		// Every value, numbers included, is written as a quoted JSON string. The returned file
		// name is the metadata that recognition fetches from Scenes.JsonServerUrl.
		Write(name + ".json", "{\n" + string.Join(",\n", values.Select(p => "\"" + p.Key + "\": \"" + p.Value + "\"")) + "\n}");
		return name + ".json";
	}

	// Recognises the target and runs the frames until its content is up and its downloads are over.
	void Show(string metadata)
	{
		// For Poster.json this is "Analytics.CustomEvent: Poster Loaded". Counting it beforehand
		// makes a second Show of the same name wait for a new event rather than an earlier one.
		string loaded = "Analytics.CustomEvent: " + metadata.Replace(".json", "") + " Loaded";
		int before = Count(loaded);
		Do("reco " + metadata);
		// Waiting for no running coroutines also lets the logo and model downloads finish before
		// the test looks at them.
		Until(() => Count(loaded) > before && Engine.CoroutineCount == 0);
	}

	static T Component<T>(string name)
	{
		return Get(name).GetComponent<T>();
	}

	// A recognised target, with tracking reported before its JSON has arrived.
	[Fact]
	public void RecognisedTargetLoadsItsJson()
	{
		// Tracking is reported in the same step as recognition, so it arrives before the JSON.
		// Scanning is already paused one frame later.
		Do("reco " + Target("Poster"), "track TRACKED", "frames 1");
		Assert.False(Object.FindObjectOfType<CloudRecoBehaviour>().CloudRecoEnabled);
		Assert.Contains("WWW GET " + Scenes.JsonServerUrl + "Poster.json", output.ToString());
		Until(() => output.ToString().Contains("Poster Loaded"));
		Assert.Equal("http://127.0.0.1:8080/Poster.mp4", Component<MediaPlayerCtrl>("VideoController").LoadedUrl);
		Assert.DoesNotContain("[exception]", output.ToString());
	}

	// A metadata with no JSON behind it, then a JSON that can't be parsed: each error is
	// logged once and scanning resumes.
	[Fact]
	public void MissingJsonEndsTheTargetAndScansAgain()
	{
		// An unquoted number for video_ScaleX is a value the parser rejects (JSONParserTests
		// expects an exception for it), so this file reaches the parsing error path.
		Write("Broken.json", "{\"target_Name\": \"Broken\", \"video_ScaleX\": 5}");
		foreach ((string metadata, string error) in new[] { ("Nothere.json", "[error] Error downloading json"), ("Broken.json", "[error] Error parsing json") })
		{
			// After each error appears, five more frames and a lost target must not log it again.
			Do("reco " + metadata, "track TRACKED");
			Until(() => Count(error) > 0);
			Do("frames 5", "track NO_POSE");
			Assert.Equal(1, Count(error));
		}
		Assert.DoesNotContain("[exception]", output.ToString());
		Assert.True(Object.FindObjectOfType<CloudRecoBehaviour>().CloudRecoEnabled);
		// Recognising a good target afterwards shows that both failures left the viewer usable.
		Show(Target("Clip"));
	}

	// Each target type's content on the target, the loading indicator gone.
	[Fact]
	public void ShowsContentPerTargetType()
	{
		// Position (1, 0, 0) comes from video_PositionX_OnTarget and scale (2, 1, 3) from the
		// video_Scale keys. video_Loop NO turns looping off.
		Show(Target("Video", "video_Loop", "NO"));
		Assert.True(Get("VideoPlayerStandard").activeSelf && Component<Renderer>("VideoPlayerStandard").enabled);
		Assert.False(Get("VideoPlayerGreenscreen").activeSelf);
		Assert.Equal("(1.00, 0.00, 0.00) (2.00, 1.00, 3.00)", Get("VideoPlayerStandard").transform.localPosition + " " + Get("VideoPlayerStandard").transform.localScale);
		Assert.False(Component<MediaPlayerCtrl>("VideoController").Loop);
		Assert.False(Get("LoadingButton").activeSelf);

		Do("tap ContentManager.OnCancel", "frames 1");
		// With only green and alpha set to 255, the mask colour is (0, 1, 0, 1). The sensitivity
		// and smoothing values pass through as written, and looping is back on from the YES
		// default.
		Show(Target("Green", "target_Type", "GREENSCREEN"));
		Material chroma = Component<Renderer>("VideoPlayerGreenscreen").material;
		Assert.True(Get("VideoPlayerGreenscreen").activeSelf && !Get("VideoPlayerStandard").activeSelf);
		Assert.Equal("Unlit/Transparent Chroma _MaskCol=RGBA(0.000, 1.000, 0.000, 1.000) _Sensitivity=0.3 _Smooth=0.1", chroma.ToString());
		Assert.True(Component<MediaPlayerCtrl>("VideoController").Loop);

		Do("tap ContentManager.OnCancel", "frames 1");
		// model_PositionZ_OnTarget 5 and scale 2 give the local position (0, 0, 5) and scale (2,
		// 2, 2) under AugmentationObject.
		Show(Target("Robot", "target_Type", "MODEL"));
		GameObject model = GameObject.FindWithTag("Robot");
		Assert.Equal("Robot(Clone)", model.name);
		Assert.Equal(Get("AugmentationObject").transform, model.transform.parent);
		Assert.Equal("(0.00, 0.00, 5.00) (2.00, 2.00, 2.00)", model.transform.localPosition + " " + model.transform.localScale);
		Assert.False(Get("VideoController").activeSelf || Get("VideoPlayerStandard").activeSelf);
		// The bundle is fetched with LoadFromCacheOrDownload, whose log line carries the
		// model_Version.
		Assert.Contains("WWW GET " + Scenes.JsonServerUrl + "robot.bundle version 1", output.ToString());
	}

	// Buttons on the target, the logo on the screen and in both canvases, anchors centred.
	[Fact]
	public void ButtonsAndLogoFollowTheirSetup()
	{
		// The logo setup is swapped, so the found state shows the screen logo at
		// logo_PositionY_OnScreen, -7.
		Show(Target("Poster", "logo_Setup_OnFound", "ONSCREEN", "logo_Setup_OnExpand", "ONTARGET"));
		// Waits for the screen logo's texture, since the logo arrives by a separate download.
		Until(() => Component<RawImage>("ScreenCanvasLogo").texture != null);
		Button button = Component<Button>("TargetCanvasButton1");
		Text label = button.GetComponentInChildren<Text>();
		Assert.True(button.gameObject.activeSelf && !Get("ScreenCanvasButton1").activeSelf && !Get("TargetCanvasButton2").activeSelf);
		Assert.Equal("Shop RGBA(0.000, 0.000, 1.000, 0.502) (10.00, 0.00, 0.00)", label.text + " " + label.color + " " + button.transform.localPosition);
		Assert.Equal("normal RGBA(1.000, 0.000, 0.000, 1.000), pressed RGBA(1.000, 0.000, 0.000, 0.784), highlighted RGBA(1.000, 0.000, 0.000, 1.000)", button.colors.ToString());
		Assert.True(Get("ScreenCanvasLogo").activeSelf && !Get("TargetCanvasLogo").activeSelf);
		Assert.Equal("(0.00, -7.00, 0.00)", Get("ScreenCanvasLogo").transform.localPosition.ToString());
		// The texture name is the file name of logo_Url.
		Assert.Equal("logo.png", Component<RawImage>("TargetCanvasLogo").texture.name);

		// After the tap, all three screen buttons, including the inactive ones, have their anchors
		// at bottom centre and their pivot in the middle.
		Do("tap ContentManager.UIAnchors");
		foreach (string name in new[] { "ScreenCanvasButton1", "ScreenCanvasButton2", "ScreenCanvasButton3" })
		{
			RectTransform rt = Component<RectTransform>(name);
			Assert.Equal("(0.50, 0.00) (0.50, 0.00) (0.50, 0.50)", rt.anchorMin + " " + rt.anchorMax + " " + rt.pivot);
		}
	}

	// Each action kind, with its analytics event.
	[Theory]
	[InlineData("ANIMATION", "Wave", "Animator on Robot(Clone): trigger Wave")]
	[InlineData("ANIMATION+SOUND", "Wave", "Animator on Robot(Clone): trigger Wave", "AudioSource on AudioPlayer: playing file://")]
	[InlineData("SOUND", "", "AudioSource on AudioPlayer: playing file://")]
	[InlineData("WEBSITE", "", "Application.OpenURL: file://")]
	[InlineData("PHONE", "5550100", "Application.OpenURL: tel://5550100")]
	[InlineData("EMAIL", "info@studio.example", "Application.OpenURL: mailto:info@studio.example")]
	[InlineData("FULLSCREEN", "", "Handheld.PlayFullScreenMovie: http://127.0.0.1:8080/Robot.mp4 on RGBA(0.000, 0.000, 0.000, 1.000), CancelOnInput")]
	public void ButtonActions(string type, string actionPath, params string[] printed)
	{
		Show(Target("Robot", "target_Type", "MODEL", "button3_Status", "ACTIVE", "button3_Type", type, "button3_ActionPath", actionPath, "button3_Url", Write("click.wav", "RIFF")));
		Do("tap ContentManager.Button3_Click");
		// Each expected line is matched as a substring of the whole log, so the printed file URLs
		// only need the prefix.
		Until(() => printed.All(output.ToString().Contains));
		Assert.Contains("Analytics.CustomEvent: Robot:" + type + " Activated", output.ToString());
	}

	// A model that spins on the target and is dragged on the screen, then one whose drag
	// stops 90 degrees either way.
	[Fact]
	public void ModelSpinsAndTurnsByDragging()
	{
		// AUTOROTATE spins the model while it is on the target. Thirty frames add 15 degrees to
		// its y angle.
		Show(Target("Robot", "target_Type", "MODEL", "model_Interaction_OnFound", "AUTOROTATE", "model_Interaction_OnExpand", "DYNAMIC360"));
		Transform model = GameObject.FindWithTag("Robot").transform;
		float start = model.localRotation.eulerAngles.y;
		Do("frames 30");
		Assert.Equal(start + 15f, model.localRotation.eulerAngles.y, 0.01f);

		// Once the target is lost, the DYNAMIC360 setup applies, and a drag of 3 leaves the model
		// at 330 degrees.
		Do("track NO_POSE", "frames 2", "drag 3", "frames 10");
		Assert.Equal(330f, model.localRotation.eulerAngles.y, 0.01f);

		Do("track TRACKED", "frames 2", "drag 3", "frames 30");
		// Back on the target, the drag handler is disabled. The angle checked is 16.5 degrees.
		Assert.False(model.GetComponent<RotateObject360>().enabled);
		Assert.Equal(16.5f, model.localRotation.eulerAngles.y, 0.01f);

		Do("tap ContentManager.OnCancel", "frames 1");
		// With DYNAMIC180 on the target, a drag of 20 stops at the -90 limit (270), and a drag of
		// -50 swings to the +90 stop.
		Show(Target("Robot", "target_Type", "MODEL", "model_Interaction_OnFound", "DYNAMIC180", "model_Interaction_OnExpand", "DYNAMIC360"));
		model = GameObject.FindWithTag("Robot").transform;
		Do("track TRACKED", "frames 2", "drag 20");
		Assert.Equal(270f, model.localRotation.eulerAngles.y, 0.01f);
		Do("drag -50");
		Assert.Equal(90f, model.localRotation.eulerAngles.y, 0.01f);

		// Static on the target, turned by dragging once on the screen.
		Do("tap ContentManager.OnCancel", "frames 1");
		// The model is static on the target and only turns on the screen, where a drag of 3 stays
		// inside the 90-degree limit and gives 330.
		Show(Target("Robot", "target_Type", "MODEL", "model_Interaction_OnExpand", "DYNAMIC180"));
		model = GameObject.FindWithTag("Robot").transform;
		Do("track TRACKED", "track NO_POSE", "frames 2", "drag 3");
		Assert.Equal(330f, model.localRotation.eulerAngles.y, 0.01f);
		Assert.DoesNotContain("[exception]", output.ToString());
	}

	// A VIDEO target that expands moves to the screen and comes back when found.
	[Fact]
	public void LostTargetExpandsToTheScreen()
	{
		Show(Target("Poster"));
		Transform augmentation = Get("AugmentationObject").transform;
		// After 40 frames lost, the augmentation hangs 1 unit in front of ARCamera. The video and
		// button1 take their OnScreen positions, (0, 4, 0) and X 20, and Cancel replaces Home.
		Do("track NO_POSE", "frames 40");
		Assert.Equal("ARCamera (0.00, 0.00, 1.00)", augmentation.parent.name + " " + augmentation.localPosition);
		Assert.Equal("(0.00, 4.00, 0.00)", Get("VideoPlayerStandard").transform.localPosition.ToString());
		Assert.True(Get("ScreenCanvasButton1").activeSelf && !Get("TargetCanvasButton1").activeSelf && Get("ScreenCanvasLogo").activeSelf);
		Assert.Equal("(20.00, 0.00, 0.00)", Get("ScreenCanvasButton1").transform.localPosition.ToString());
		Assert.True(Get("CancelButton").activeSelf && !Get("HomeButton").activeSelf);

		// Found again, everything returns to the ImageTarget origin and the OnTarget positions,
		// and Home is back.
		Do("track TRACKED", "frames 40");
		Assert.Equal("ImageTarget (0.00, 0.00, 0.00)", augmentation.parent.name + " " + augmentation.localPosition);
		Assert.Equal("(1.00, 0.00, 0.00)", Get("VideoPlayerStandard").transform.localPosition.ToString());
		Assert.True(Get("TargetCanvasButton1").activeSelf && !Get("ScreenCanvasButton1").activeSelf && Get("TargetCanvasLogo").activeSelf);
		Assert.True(Get("HomeButton").activeSelf && !Get("CancelButton").activeSelf);

		// A model target lost and found again before its model has arrived.
		Do("tap ContentManager.OnCancel", "frames 1", "reco " + Target("Robot", "target_Type", "MODEL", "model_Interaction_OnFound", "DYNAMIC180"));
		// Waits only until the bundle request is logged, so losing and finding the target swap the
		// Cancel and Home buttons before the model exists.
		Until(() => Count("robot.bundle version 1") == 1);
		Do("track NO_POSE");
		Assert.True(Get("CancelButton").activeSelf);
		Do("track TRACKED");
		Assert.True(Get("HomeButton").activeSelf);
		Until(() => GameObject.FindWithTag("Robot") != null);
		Assert.DoesNotContain("[exception]", output.ToString());
	}

	// One that does not expand ends the experience.
	[Fact]
	public void LostTargetWithoutExpandIsCancelled()
	{
		Show(Target("Poster", "target_SupportExpand", "NO"));
		// Without expand support, losing the target ends the experience. Scanning resumes, the
		// video URL is cleared, and the augmentation stays on the ImageTarget.
		Do("track TRACKED", "track NO_POSE");
		Assert.True(Object.FindObjectOfType<CloudRecoBehaviour>().CloudRecoEnabled);
		Assert.Null(Component<MediaPlayerCtrl>("VideoController").LoadedUrl);
		Assert.Equal("ImageTarget", Get("AugmentationObject").transform.parent.name);
	}

	// Cancelling a model whose bundle can't be downloaded, a model, then a green-screen
	// video, then recognising a fourth target.
	[Fact]
	public void CancelClearsContentForTheNextTarget()
	{
		// The ghost bundle is a file URL in the test folder that is never written, so its download
		// fails. Show still returns once the Loaded event appears and the coroutines finish.
		Show(Target("Ghost", "target_Type", "MODEL", "model_UrlAndroid", new System.Uri(folder + "/ghost.bundle").AbsoluteUri));
		Do("tap ContentManager.OnCancel", "frames 1");
		Show(Target("Robot", "target_Type", "MODEL"));
		Do("tap ContentManager.OnCancel", "frames 1");
		Assert.Null(GameObject.FindWithTag("Robot"));
		// Besides FindWithTag, this checks the scene list, so the model must be removed from the
		// scene and not just untagged.
		Assert.DoesNotContain(Engine.SceneObjects, g => g.name == "Robot(Clone)");
		Assert.True(Object.FindObjectOfType<CloudRecoBehaviour>().CloudRecoEnabled);

		Show(Target("Green", "target_Type", "GREENSCREEN"));
		Do("tap ContentManager.OnCancel");
		// Checked right after the tap, with no frame run: among these objects only HomeButton is
		// still active.
		Assert.Equal(new[] { "HomeButton" }, new[] { "HomeButton", "CancelButton", "TargetCanvas", "TargetCanvasButton1", "TargetCanvasLogo", "ScreenCanvas", "ScreenCanvasButton1", "ScreenCanvasLogo",
			"VideoController", "VideoPlayerGreenscreen" }.Where(n => Get(n).activeSelf));
		MediaPlayerCtrl player = Component<MediaPlayerCtrl>("VideoController");
		Assert.True(player.LoadedUrl == null && !player.HasVideoTexture);
		// Cancelling also resets the chroma material to these fixed values, and the next
		// green-screen target sets its own.
		Assert.Equal("Unlit/Transparent Chroma _MaskCol=RGBA(1.000, 1.000, 1.000, 0.098) _Sensitivity=1 _Smooth=1", Component<Renderer>("VideoPlayerGreenscreen").material.ToString());
		Assert.True(Object.FindObjectOfType<CloudRecoBehaviour>().CloudRecoEnabled);

		Show(Target("Third"));
		// The next target plays through the same player component that was cleared.
		Assert.Equal("http://127.0.0.1:8080/Third.mp4", player.LoadedUrl);
		Assert.DoesNotContain("[exception]", output.ToString());
	}
}
