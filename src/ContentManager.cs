/*
 * Runs one cloud-recognised AR experience from recognition to teardown. A Vuforia cloud result
 * supplies metadata that is appended to JsonServerUrl, and the downloaded JSON becomes mARData.
 * Update then does a one-time setup that places buttons and logo, picks a spin axis, and turns on
 * video players or starts an asset-bundle model download for the target type. Tracking callbacks
 * switch between an on-target layout and an expanded on-screen layout, or cancel when expansion is
 * off. Cancelling destroys the loaded content, clears the state flags and resumes scanning, and
 * nearly every method reads mARData, so they only work between a successful load and
 * TargetDeleted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;
using UnityEngine.UI;
using UnityEngine.Analytics;

//ContentManager controls the content of the AR object
public class ContentManager : MonoBehaviour, ITrackableEventHandler, ICloudRecoEventHandler
{
	// Linked references to gameobjects
    public GameObject ARCamera;
	/// <summary>
	/// DefineTarget activates at most one of these two video surfaces, choosing by target type: the
	/// standard one for VIDEO and MODEL+VIDEO, the greenscreen one for GREENSCREEN and
	/// MODEL+GREENSCREEN.
	/// </summary>
	public GameObject VideoPlayerStandard;
	public GameObject VideoPlayerGreenscreen;
	/// <summary>
	/// Must carry a MediaPlayerCtrl component, which DefineTarget fetches to set looping; it is
	/// switched on for every video target type and off for MODEL.
	/// </summary>
	public GameObject VideoPlayerController;
	/// <summary>
	/// HomeButton and CancelButton are always set to opposite states: Home shows while the target
	/// is tracked, Cancel shows in the expanded on-screen mode.
	/// </summary>
	public GameObject HomeButton;
	public GameObject CancelButton;
	/// <summary>
	/// Shown when the one-time setup begins in Update and hidden again by ShowObject.
	/// </summary>
	public GameObject LoadingButton;
	/// <summary>
	/// Each of the three buttons exists twice, once on TargetCanvas and once on ScreenCanvas;
	/// OnTargetButtons and OnScreenButtons make at most one copy of each pair visible.
	/// </summary>
	public GameObject TargetCanvasButton1;
	public GameObject TargetCanvasButton2;
	public GameObject TargetCanvasButton3;
	/// <summary>
	/// Both logo objects need a RawImage component, because DownloadingLogo writes the fetched
	/// texture into it.
	/// </summary>
	public GameObject TargetCanvasLogo;
	public GameObject TargetCanvas;
	public GameObject ScreenCanvasButton1;
	public GameObject ScreenCanvasButton2;
	public GameObject ScreenCanvasButton3;
	public GameObject ScreenCanvasLogo;
	public GameObject ScreenCanvas;
	/// <summary>
	/// Needs an AudioSource component; DownloadingAudio plays downloaded clips through it.
	/// </summary>
	public GameObject AudioPlayer;
    /// <summary>
    /// Its parent needs a TrackableBehaviour for Start to register tracking events. It is also the
    /// parent of the instantiated model and the root whose renderers, colliders, canvases and
    /// lights HideObject and ShowObject switch.
    /// </summary>
    public GameObject AugmentationObject;
	/// <summary>
	/// Receives AugmentationObject whenever tracking moves the content between the on-target and
	/// the expanded layout.
	/// </summary>
	public AnimationsManager AnimationsManager;

	// Url for JSON file
	public string JsonServerUrl;

	/// <summary>
	/// The three flags form the life cycle of one target: TargetCreated sets showing and loading
	/// and clears active; LoadJSONARData clears loading once the download ends; Update then sets
	/// active after its one-time setup; TargetDeleted clears all three.
	/// </summary>
	private bool mIsShowingARData = false; // true if AR data is being displayed
	private bool mIsLoadingARData = false; // true if AR data is currently downloading
	private bool mIsTargetActive = false; // For checking if the current AR target has been set up, so it doesn't keep running on every update
	/// <summary>
	/// Kept as a field so its text and error can be read after the coroutine resumes from the
	/// download.
	/// </summary>
	private WWW mJsonARInfo; // json AR file
	private WWW mModelUrl; // 3d model from asset bundle
	/// <summary>
	/// Null until the JSON has been parsed and again after TargetDeleted; the methods below read it
	/// without null checks, so they depend on the flag guards in Update, TargetFound and
	/// TargetLost.
	/// </summary>
	private ARData mARData; // local AR data container
	/// <summary>
	/// Created in Start, bound to AugmentationObject there, and handed each newly parsed ARData.
	/// </summary>
	private ARInformationParser mARInformationParser; // ARInformationParser object
	private bool mIsShowingMenu = false; // true if a menu UI is showing
	/// <summary>
	/// Scanning is switched off in OnNewSearchResult and switched back on only in OnCancel and the
	/// two failure paths of LoadJSONARData.
	/// </summary>
	private CloudRecoBehaviour mCloudRecoBehaviour; // Vuforia cloud reco behaviour. Used to re-enable scanning when an AR experience is cancelled
	/// <summary>
	/// Fetched again in each DefineTarget video branch, and in KillProcess from the child named
	/// "VideoController".
	/// </summary>
	private MediaPlayerCtrl mMediaPlayerCtrl; //media player controller
	private TrackableBehaviour mTrackableBehaviour;
	/// <summary>
	/// The instantiated clone made by DownloadingModel. Unity's overloaded truth test makes checks
	/// such as if (model) false once the clone has been destroyed, so they also cover a finished
	/// teardown.
	/// </summary>
	private GameObject model;
	private Transform arTransform;
	/// <summary>
	/// The bundle from the last model download; DownloadingModel unloads it with Unload(false)
	/// after cloning, which keeps objects already loaded from it.
	/// </summary>
	private AssetBundle bundle;
	private Animator anim;
	private AudioSource source;
	/// <summary>
	/// Set by a button click just before DownloadAudio; the coroutine reads it synchronously when
	/// started, so the WWW request uses the value current at that moment.
	/// </summary>
	private string AudioUrl;
	/// <summary>
	/// Resolved with System.Type.GetType plus the ",Assembly-CSharp" qualifier, so the script class
	/// must have exactly this name in Unity's default script assembly to be added by reflection.
	/// </summary>
	string ScriptName180 = "RotateObject180";
	string ScriptName360 = "RotateObject360";
	/// <summary>
	/// Gates the per-frame rotation in SetSpinObject. DownloadingModel sets it from
	/// ModelInteractionOnFound, the interaction methods switch it between modes, and TargetDeleted
	/// clears it.
	/// </summary>
	public bool CanSpin = false;
    /// <summary>
    /// Axis components and speed in degrees per second, filled by SetSpin. They start at zero and
    /// TargetDeleted does not reset them, so an unmatched spin type keeps the previous target's
    /// values.
    /// </summary>
    float SpinX = 0f;
    float SpinY = 0f;
    float SpinZ = 0f;
    float Speed = 0f;

	/// <summary>
	/// Registers this component for tracking and cloud-recognition events, then hides the content
	/// until data arrives.
	/// </summary>
	void Start()
	{
		//the AR information parser will get information on the target, animation objects and model attachments
		mARInformationParser = new ARInformationParser ();
		// The parser receives the AR object before any data; later parsed data is passed to it in
		// LoadJSONARData.
		mARInformationParser.SetARObject (AugmentationObject);

		// link to tracker
		TrackableBehaviour tb = AugmentationObject.transform.parent.GetComponent<TrackableBehaviour>();
		
		// Unity's truth test on the component is false when the parent has no TrackableBehaviour,
		// in which case no tracking handler is registered here.
		if (tb)
		{
			// register this handler to the tracker
			tb.RegisterTrackableEventHandler(this);
		}

		// Takes the first active CloudRecoBehaviour in the scene; the event registration below
		// only happens if one is found.
		mCloudRecoBehaviour = GameObject.FindObjectOfType<CloudRecoBehaviour>();

		if (mCloudRecoBehaviour)
		{
			// register this handler for recognised targets
			mCloudRecoBehaviour.RegisterEventHandler(this);
		}

		// Content stays hidden until ShowObject runs at the end of DefineTarget.
		HideObject ();

	}
	
	// Update is called once per frame
	void Update()
	{

		// mIsShowingARData is set by TargetCreated and cleared by TargetDeleted; the one-off setup
		// below waits until LoadJSONARData has filled in mARData.
		if (mIsShowingARData && !mIsLoadingARData)
		{
			// Guards the one-time setup so it runs once per target rather than every frame;
			// TargetCreated and TargetDeleted reset it.
			if (!mIsTargetActive)
			{
				// The loading indicator remains until ShowObject hides it.
				LoadingButton.SetActive(true);

				// Buttons are only laid out here when the found-state setup is ONTARGET or
				// ONSCREEN; any other value leaves them as they were.
				if (mARData.ButtonSetupOnFound.Equals ("ONTARGET") || mARData.ButtonSetupOnFound.Equals ("ONSCREEN")) {
					// Each DownloadLogo call starts its own coroutine that fetches LogoUrl and
					// fills whichever logo images the logo setup fields select.
					DefineButtonsOnFound ();
					DownloadLogo();
				}
				if (mARData.LogoSetupOnFound.Equals ("ONTARGET") || mARData.LogoSetupOnFound.Equals ("ONSCREEN")) {
					DefineLogoOnFound ();
					DownloadLogo();
				}
				// The spin axis is prepared if either state autorotates, so it is ready when the
				// interaction methods later switch CanSpin on.
				if (mARData.ModelInteractionOnFound.Equals ("AUTOROTATE") || mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE")) {
					SetSpin ();
				}
				// Zeroing the AR object and camera first means DefineTarget places video and model
				// relative to a neutral pose.
				ResetTargetCoords();
				DefineTarget();

				// Set after setup so the next frames only run the spin step below.
				mIsTargetActive = true;
			}

			// Runs every frame while content is shown, including while the model is still
			// downloading; CanSpin keeps it inert until the model exists.
			SetSpinObject ();
		}
	}

	/// <summary>
	/// Maps ModelSpinType to an axis and a speed: the prefix picks the axis (UP +Y, DOWN -Y, LEFT
	/// -X, RIGHT +X, ONE the diagonal 1,1,1, BACK -Z, FORWARD +Z) and the numeric suffix is degrees
	/// per second. For example "LEFT30" gives axis (-1,0,0) at 30. A string not in the table
	/// changes nothing.
	/// </summary>
	public void SetSpin () {
		// Vertical axis upward, speeds 10 to 50.
		if (mARData.ModelSpinType.Equals ("UP10")) {
			SpinX = 0f;
			SpinY = 1f;
			SpinZ = 0f;
			Speed = 10f;
		}
		else if (mARData.ModelSpinType.Equals ("UP20")) {
			SpinX = 0f;
			SpinY = 1f;
			SpinZ = 0f;
			Speed = 20f;
		}
		else if (mARData.ModelSpinType.Equals ("UP30")) {
			SpinX = 0f;
			SpinY = 1f;
			SpinZ = 0f;
			Speed = 30f;
		}
		else if (mARData.ModelSpinType.Equals ("UP40")) {
			SpinX = 0f;
			SpinY = 1f;
			SpinZ = 0f;
			Speed = 40f;
		}
		else if (mARData.ModelSpinType.Equals ("UP50")) {
			SpinX = 0f;
			SpinY = 1f;
			SpinZ = 0f;
			Speed = 50f;
		}
		else if (mARData.ModelSpinType.Equals ("DOWN10")) {
			SpinX = 0f;
			SpinY = -1f;
			SpinZ = 0f;
			Speed = 10f;
		}
		else if (mARData.ModelSpinType.Equals ("DOWN20")) {
			SpinX = 0f;
			SpinY = -1f;
			SpinZ = 0f;
			Speed = 20f;
		}
		else if (mARData.ModelSpinType.Equals ("DOWN30")) {
			SpinX = 0f;
			SpinY = -1f;
			SpinZ = 0f;
			Speed = 30f;
		}
		else if (mARData.ModelSpinType.Equals ("DOWN40")) {
			SpinX = 0f;
			SpinY = -1f;
			SpinZ = 0f;
			Speed = 40f;
		}
		else if (mARData.ModelSpinType.Equals ("DOWN50")) {
			SpinX = 0f;
			SpinY = -1f;
			SpinZ = 0f;
			Speed = 50f;
		}
		else if (mARData.ModelSpinType.Equals ("LEFT10")) {
			SpinX = -1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 10f;
		}
		else if (mARData.ModelSpinType.Equals ("LEFT20")) {
			SpinX = -1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 20f;
		}
		else if (mARData.ModelSpinType.Equals ("LEFT30")) {
			SpinX = -1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 30f;
		}
		else if (mARData.ModelSpinType.Equals ("LEFT40")) {
			SpinX = -1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 40f;
		}
		else if (mARData.ModelSpinType.Equals ("LEFT50")) {
			SpinX = -1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 50f;
		}
		else if (mARData.ModelSpinType.Equals ("RIGHT10")) {
			SpinX = 1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 10f;
		}
		else if (mARData.ModelSpinType.Equals ("RIGHT20")) {
			SpinX = 1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 20f;
		}
		else if (mARData.ModelSpinType.Equals ("RIGHT30")) {
			SpinX = 1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 30f;
		}
		else if (mARData.ModelSpinType.Equals ("RIGHT40")) {
			SpinX = 1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 40f;
		}
		else if (mARData.ModelSpinType.Equals ("RIGHT50")) {
			SpinX = 1f;
			SpinY = 0f;
			SpinZ = 0f;
			Speed = 50f;
		}
		else if (mARData.ModelSpinType.Equals ("ONE10")) {
			SpinX = 1f;
			SpinY = 1f;
			SpinZ = 1f;
			Speed = 10f;
		}
		else if (mARData.ModelSpinType.Equals ("ONE20")) {
			SpinX = 1f;
			SpinY = 1f;
			SpinZ = 1f;
			Speed = 20f;
		}
		else if (mARData.ModelSpinType.Equals ("ONE30")) {
			SpinX = 1f;
			SpinY = 1f;
			SpinZ = 1f;
			Speed = 30f;
		}
		else if (mARData.ModelSpinType.Equals ("ONE40")) {
			SpinX = 1f;
			SpinY = 1f;
			SpinZ = 1f;
			Speed = 40f;
		}
		else if (mARData.ModelSpinType.Equals ("ONE50")) {
			SpinX = 1f;
			SpinY = 1f;
			SpinZ = 1f;
			Speed = 50f;
		}
		else if (mARData.ModelSpinType.Equals ("BACK10")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = -1f;
			Speed = 10f;
		}
		else if (mARData.ModelSpinType.Equals ("BACK20")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = -1f;
			Speed = 20f;
		}
		else if (mARData.ModelSpinType.Equals ("BACK30")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = -1f;
			Speed = 30f;
		}
		else if (mARData.ModelSpinType.Equals ("BACK40")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = -1f;
			Speed = 40f;
		}
		else if (mARData.ModelSpinType.Equals ("BACK50")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = -1f;
			Speed = 50f;
		}
		else if (mARData.ModelSpinType.Equals ("FORWARD10")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = 1f;
			Speed = 10f;
		}
		else if (mARData.ModelSpinType.Equals ("FORWARD20")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = 1f;
			Speed = 20f;
		}
		else if (mARData.ModelSpinType.Equals ("FORWARD30")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = 1f;
			Speed = 30f;
		}
		else if (mARData.ModelSpinType.Equals ("FORWARD40")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = 1f;
			Speed = 40f;
		}
		else if (mARData.ModelSpinType.Equals ("FORWARD50")) {
			SpinX = 0f;
			SpinY = 0f;
			SpinZ = 1f;
			Speed = 50f;
		}

	}

	/// <summary>
	/// Applies one frame of the rotation chosen by SetSpin to the model, but only when CanSpin is
	/// set.
	/// </summary>
	public void SetSpinObject () { 
        if(CanSpin)
        {
			// Only target types that include a model have something to rotate.
			if (mARData.TargetType.Equals ("MODEL") || mARData.TargetType.Equals ("MODEL+VIDEO") || mARData.TargetType.Equals ("MODEL+GREENSCREEN")) {
				// The model is found by tag, so the bundle prefab must carry a tag equal to
				// ModelName, and that tag has to exist in the project's tag list.
				GameObject spinObject = GameObject.FindWithTag (mARData.ModelName);
				// The angle is Speed times the frame time, keeping the rate independent of frame
				// rate: at 40 degrees per second and a 0.025 s frame the model turns 1 degree.
				spinObject.transform.Rotate(new Vector3 (SpinX, SpinY, SpinZ), Speed * Time.deltaTime);
			} else {
				// Non-model targets leave the frame untouched.
				return;
			}
        }
	}

	// Executes when target button1 is clicked
	public void Button1_Click()
	{

		// The event name joins target name and button type, so a target "Poster" with a SOUND
		// button logs "Poster:SOUND Activated". It is sent before the type check, so unknown types
		// are still logged.
		Analytics.CustomEvent (mARData.TargetName + ":" + mARData.Button1Type + " Activated"); // Analytics event

		// different action depending on the Button Type from JSON file. For example, in this case three buttons with animations and sound
		if (mARData.Button1Type.Equals ("ANIMATION")) {
			// Button1ActionPath holds the Animator trigger name; hashing it gives the id
			// SetTrigger expects.
			int animId = Animator.StringToHash (mARData.Button1ActionPath); 
			GameObject animObject = GameObject.FindWithTag (mARData.ModelName);
			// The Animator is searched on the tagged model and its children, and the first one
			// found is used.
			anim = animObject.GetComponentInChildren<Animator> ();
			anim.SetTrigger (animId);
		} else if (mARData.Button1Type.Equals ("ANIMATION+SOUND")) {
			// AudioUrl must be set before DownloadAudio because the coroutine reads the field as
			// it starts.
			AudioUrl = mARData.Button1Url;
			DownloadAudio ();
			int animId = Animator.StringToHash (mARData.Button1ActionPath);
			GameObject animObject = GameObject.FindWithTag (mARData.ModelName);
			anim = animObject.GetComponentInChildren<Animator> ();
			anim.SetTrigger (animId);
		} else if (mARData.Button1Type.Equals ("SOUND")) {
			AudioUrl = mARData.Button1Url;
			DownloadAudio ();
		} else if (mARData.Button1Type.Equals ("WEBSITE")) {
			// WEBSITE opens Button1Url, while PHONE and EMAIL build their links from
			// Button1ActionPath instead.
			Application.OpenURL (mARData.Button1Url);
		} else if (mARData.Button1Type.Equals ("PHONE")) {
			Application.OpenURL("tel://" + mARData.Button1ActionPath);
		} else if (mARData.Button1Type.Equals ("EMAIL")) {
			Application.OpenURL("mailto:" + mARData.Button1ActionPath);
		} else if (mARData.Button1Type.Equals ("FULLSCREEN")) {
			// Plays the target's main VideoUrl rather than a button field; CancelOnInput lets a
			// touch end playback. A type that matches no branch does nothing beyond the analytics
			// event.
			Handheld.PlayFullScreenMovie(mARData.VideoUrl, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
	}

	/// <summary>
	/// Same dispatch as Button1_Click, reading the Button2 fields.
	/// </summary>
	public void Button2_Click()
	{
		// Logged as "<TargetName>:<Button2Type> Activated" before any action runs.
		Analytics.CustomEvent (mARData.TargetName + ":" + mARData.Button2Type + " Activated"); // Analytics event

		// different action depending on the Button Type from JSON file. For example, in this case three buttons with animations and sound
		if (mARData.Button2Type.Equals ("ANIMATION")) {
			int animId = Animator.StringToHash (mARData.Button2ActionPath); 
			GameObject animObject = GameObject.FindWithTag (mARData.ModelName);
			anim = animObject.GetComponentInChildren<Animator> ();
			anim.SetTrigger (animId);
		} else if (mARData.Button2Type.Equals ("ANIMATION+SOUND")) {
			AudioUrl = mARData.Button2Url;
			DownloadAudio ();
			int animId = Animator.StringToHash (mARData.Button2ActionPath);
			GameObject animObject = GameObject.FindWithTag (mARData.ModelName);
			anim = animObject.GetComponentInChildren<Animator> ();
			anim.SetTrigger (animId);
		} else if (mARData.Button2Type.Equals ("SOUND")) {
			AudioUrl = mARData.Button2Url;
			DownloadAudio ();
		} else if (mARData.Button2Type.Equals ("WEBSITE")) {
			Application.OpenURL (mARData.Button2Url);
		} else if (mARData.Button2Type.Equals ("PHONE")) {
			Application.OpenURL("tel://" + mARData.Button2ActionPath);
		} else if (mARData.Button2Type.Equals ("EMAIL")) {
			Application.OpenURL("mailto:" + mARData.Button2ActionPath);
		} else if (mARData.Button2Type.Equals ("FULLSCREEN")) {
			Handheld.PlayFullScreenMovie(mARData.VideoUrl, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
	}

	/// <summary>
	/// Same dispatch as Button1_Click, reading the Button3 fields.
	/// </summary>
	public void Button3_Click()
	{
		// Logged as "<TargetName>:<Button3Type> Activated" before any action runs.
		Analytics.CustomEvent (mARData.TargetName + ":" + mARData.Button3Type + " Activated"); // Analytics event

		// different action depending on the Button Type from JSON file. For example, in this case three buttons with animations and sound
		if (mARData.Button3Type.Equals ("ANIMATION")) {
			int animId = Animator.StringToHash (mARData.Button3ActionPath); 
			GameObject animObject = GameObject.FindWithTag (mARData.ModelName);
			anim = animObject.GetComponentInChildren<Animator> ();
			anim.SetTrigger (animId);
		} else if (mARData.Button3Type.Equals ("ANIMATION+SOUND")) {
			AudioUrl = mARData.Button3Url;
			DownloadAudio ();
			int animId = Animator.StringToHash (mARData.Button3ActionPath);
			GameObject animObject = GameObject.FindWithTag (mARData.ModelName);
			anim = animObject.GetComponentInChildren<Animator> ();
			anim.SetTrigger (animId);
		} else if (mARData.Button3Type.Equals ("SOUND")) {
			AudioUrl = mARData.Button3Url;
			DownloadAudio ();
		} else if (mARData.Button3Type.Equals ("WEBSITE")) {
			Application.OpenURL (mARData.Button3Url);
		} else if (mARData.Button3Type.Equals ("PHONE")) {
			Application.OpenURL("tel://" + mARData.Button3ActionPath);
		} else if (mARData.Button3Type.Equals ("EMAIL")) {
			Application.OpenURL("mailto:" + mARData.Button3ActionPath);
		} else if (mARData.Button3Type.Equals ("FULLSCREEN")) {
			Handheld.PlayFullScreenMovie(mARData.VideoUrl, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
	}

	//set up the video players and model for the target type, then scale and push them to the correct position
	public void DefineTarget()
	{
		// Each branch picks the players for one target type, places them from the on-target fields
		// and ends with ShowObject; a TargetType outside these five does nothing, so nothing is
		// shown.
		if (mARData.TargetType.Equals("GREENSCREEN")) {
			// The controller component is fetched afresh each time so looping reflects the current
			// target.
			mMediaPlayerCtrl = VideoPlayerController.GetComponent<MediaPlayerCtrl> ();
			// A VideoLoop value other than YES or NO leaves the player's current loop setting as
			// it is.
			if (mARData.VideoLoop.Equals ("YES")) {
				mMediaPlayerCtrl.EnableLoop ();
			} else if (mARData.VideoLoop.Equals ("NO")) {
				mMediaPlayerCtrl.DisableLoop ();
			}
			VideoPlayerController.SetActive (true);
			VideoPlayerGreenscreen.SetActive (true);
			VideoPlayerStandard.SetActive (false);
			// Position, rotation in Euler degrees and scale are all local to the video player's
			// parent.
			VideoPlayerGreenscreen.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerGreenscreen.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
			VideoPlayerGreenscreen.transform.localScale = new Vector3 (mARData.VideoScaleX, mARData.VideoScaleY, mARData.VideoScaleZ);
			// Reading rend.material gives this renderer its own material instance, so the chroma
			// settings below do not change the shared asset.
			Renderer rend = VideoPlayerGreenscreen.GetComponent<Renderer> ();
			// Shader.Find only succeeds for a shader included in the build, so this chroma shader
			// must be present there.
			rend.material.shader = Shader.Find ("Unlit/Transparent Chroma");
			// Color32 takes bytes from 0 to 255, so the mask colour fields from the JSON are in
			// that range.
			Color col = new Color32 (mARData.GreenscreenColourR, mARData.GreenscreenColourG, mARData.GreenscreenColourB, mARData.GreenscreenColourA);
			// _MaskCol is the colour keyed out; _Sensitivity and _Smooth are the shader's
			// threshold and edge softness values taken from the JSON.
			rend.material.SetColor ("_MaskCol", col);
			rend.material.SetFloat ("_Sensitivity", mARData.GreenscreenSensitivity);
			rend.material.SetFloat ("_Smooth", mARData.GreenscreenSmooth);
			ShowObject ();
		} else if (mARData.TargetType.Equals ("MODEL")) {
			VideoPlayerController.SetActive (false);
			VideoPlayerGreenscreen.SetActive (false);
			VideoPlayerStandard.SetActive (false);
			DownloadModel ();
			ShowObject ();
		} else if (mARData.TargetType.Equals ("VIDEO")) {
			mMediaPlayerCtrl = VideoPlayerController.GetComponent<MediaPlayerCtrl> ();
			if (mARData.VideoLoop.Equals ("YES")) {
				mMediaPlayerCtrl.EnableLoop ();
			} else if (mARData.VideoLoop.Equals ("NO")) {
				mMediaPlayerCtrl.DisableLoop ();
			}
			VideoPlayerController.SetActive (true);
			VideoPlayerGreenscreen.SetActive (false);
			VideoPlayerStandard.SetActive (true);
			VideoPlayerStandard.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerStandard.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
			VideoPlayerStandard.transform.localScale = new Vector3 (mARData.VideoScaleX, mARData.VideoScaleY, mARData.VideoScaleZ);
			ShowObject ();	
		} else if (mARData.TargetType.Equals ("MODEL+VIDEO")) {
			mMediaPlayerCtrl = VideoPlayerController.GetComponent<MediaPlayerCtrl> ();
			if (mARData.VideoLoop.Equals ("YES")) {
				mMediaPlayerCtrl.EnableLoop ();
			} else if (mARData.VideoLoop.Equals ("NO")) {
				mMediaPlayerCtrl.DisableLoop ();
			}
			VideoPlayerController.SetActive (true);
			VideoPlayerGreenscreen.SetActive (false);
			VideoPlayerStandard.SetActive (true);
			VideoPlayerStandard.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerStandard.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
			VideoPlayerStandard.transform.localScale = new Vector3 (mARData.VideoScaleX, mARData.VideoScaleY, mARData.VideoScaleZ);
			DownloadModel ();
			ShowObject ();
		} else if (mARData.TargetType.Equals ("MODEL+GREENSCREEN")) {
			mMediaPlayerCtrl = VideoPlayerController.GetComponent<MediaPlayerCtrl> ();
			if (mARData.VideoLoop.Equals ("YES")) {
				mMediaPlayerCtrl.EnableLoop ();
			} else if (mARData.VideoLoop.Equals ("NO")) {
				mMediaPlayerCtrl.DisableLoop ();
			}
			VideoPlayerController.SetActive (true);
			VideoPlayerGreenscreen.SetActive (true);
			VideoPlayerStandard.SetActive (false);
			VideoPlayerGreenscreen.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerGreenscreen.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
			VideoPlayerGreenscreen.transform.localScale = new Vector3 (mARData.VideoScaleX, mARData.VideoScaleY, mARData.VideoScaleZ);
			Renderer rend = VideoPlayerGreenscreen.GetComponent<Renderer> ();
			rend.material.shader = Shader.Find ("Unlit/Transparent Chroma");
			Color col = new Color32 (mARData.GreenscreenColourR, mARData.GreenscreenColourG, mARData.GreenscreenColourB, mARData.GreenscreenColourA);
			rend.material.SetColor ("_MaskCol", col);
			rend.material.SetFloat ("_Sensitivity", mARData.GreenscreenSensitivity);
			rend.material.SetFloat ("_Smooth", mARData.GreenscreenSmooth);
			DownloadModel ();
			ShowObject ();
		}
	}
		
	//set buttons on target
	public void OnTargetButtons()
	{
		// A button is only configured and shown when its status is ACTIVE; otherwise both copies
		// stay as DefineButtons left them, which is hidden.
		if (mARData.Button1Status.Equals("ACTIVE"))
		{
			TargetCanvasButton1.SetActive(true);
			// Hiding the screen copy ensures a button shows in one place only.
			ScreenCanvasButton1.SetActive(false);
			Button button = TargetCanvasButton1.GetComponent<Button>();
			// ColorBlock is a struct, so these edits take effect only when the whole block is
			// assigned back to button.colors.
			ColorBlock colors = TargetCanvasButton1.GetComponent<Button>().colors;
			Color32 normalCol = new Color32(mARData.Button1ColourR, mARData.Button1ColourG, mARData.Button1ColourB, mARData.Button1ColourA);
			button.GetComponentInChildren<Text>().text = mARData.Button1Text;
			button.GetComponentInChildren<Text>().color = new Color32(mARData.Button1TextColourR, mARData.Button1TextColourG, mARData.Button1TextColourB, mARData.Button1TextColourA);
			// The position is local to the target canvas, using the on-target fields.
			button.transform.localPosition = new Vector3 (mARData.Button1PositionXOnTarget, mARData.Button1PositionYOnTarget, mARData.Button1PositionZOnTarget);
			colors.normalColor = normalCol;
			// The pressed colour is the button colour with alpha fixed at 200 of 255, slightly
			// see-through when pressed.
			colors.pressedColor = new Color32(mARData.Button1ColourR, mARData.Button1ColourG, mARData.Button1ColourB, 200);
			// Highlighted matches normal, so hovering gives no tint.
			colors.highlightedColor = normalCol;
			button.colors = colors;
		}
		// Button 2 follows the same rules with its own fields.
		if (mARData.Button2Status.Equals("ACTIVE"))
		{
			TargetCanvasButton2.SetActive(true);
			ScreenCanvasButton2.SetActive(false);
			Button button = TargetCanvasButton2.GetComponent<Button>();
			ColorBlock colors = TargetCanvasButton2.GetComponent<Button>().colors;
			Color32 normalCol = new Color32(mARData.Button2ColourR, mARData.Button2ColourG, mARData.Button2ColourB, mARData.Button2ColourA);
			button.GetComponentInChildren<Text>().text = mARData.Button2Text;
			button.GetComponentInChildren<Text>().color = new Color32(mARData.Button2TextColourR, mARData.Button2TextColourG, mARData.Button2TextColourB, mARData.Button2TextColourA);
			button.transform.localPosition = new Vector3 (mARData.Button2PositionXOnTarget, mARData.Button2PositionYOnTarget, mARData.Button2PositionZOnTarget);
			colors.normalColor = normalCol;
			colors.pressedColor = new Color32(mARData.Button2ColourR, mARData.Button2ColourG, mARData.Button2ColourB, 200);
			colors.highlightedColor = normalCol;
			button.colors = colors;
		}
		// Button 3 follows the same rules with its own fields.
		if (mARData.Button3Status.Equals("ACTIVE"))
		{
			TargetCanvasButton3.SetActive(true);
			ScreenCanvasButton3.SetActive(false);
			Button button = TargetCanvasButton3.GetComponent<Button>();
			ColorBlock colors = TargetCanvasButton3.GetComponent<Button>().colors;
			Color32 normalCol = new Color32(mARData.Button3ColourR, mARData.Button3ColourG, mARData.Button3ColourB, mARData.Button3ColourA);
			button.GetComponentInChildren<Text>().text = mARData.Button3Text;
			button.GetComponentInChildren<Text>().color = new Color32(mARData.Button3TextColourR, mARData.Button3TextColourG, mARData.Button3TextColourB, mARData.Button3TextColourA);
			button.transform.localPosition = new Vector3 (mARData.Button3PositionXOnTarget, mARData.Button3PositionYOnTarget, mARData.Button3PositionZOnTarget);
			colors.normalColor = normalCol;
			colors.pressedColor = new Color32(mARData.Button3ColourR, mARData.Button3ColourG, mARData.Button3ColourB, 200);
			colors.highlightedColor = normalCol;
			button.colors = colors;
		}
	}

	//set buttons on screen
	public void OnScreenButtons()
	{
		// Mirror of OnTargetButtons: the screen copy is shown, the target copy hidden, and
		// positions come from the on-screen fields.
		if (mARData.Button1Status.Equals("ACTIVE"))
		{
			ScreenCanvasButton1.SetActive(true);
			TargetCanvasButton1.SetActive(false);
			Button button = ScreenCanvasButton1.GetComponent<Button>();
			ColorBlock colors = ScreenCanvasButton1.GetComponent<Button>().colors;
			Color32 normalCol = new Color32(mARData.Button1ColourR, mARData.Button1ColourG, mARData.Button1ColourB, mARData.Button1ColourA);
			button.GetComponentInChildren<Text>().text = mARData.Button1Text;
			button.GetComponentInChildren<Text>().color = new Color32(mARData.Button1TextColourR, mARData.Button1TextColourG, mARData.Button1TextColourB, mARData.Button1TextColourA);
			// Local position within the screen canvas.
			button.transform.localPosition = new Vector3 (mARData.Button1PositionXOnScreen, mARData.Button1PositionYOnScreen, mARData.Button1PositionZOnScreen);
			colors.normalColor = normalCol;
			colors.pressedColor = new Color32(mARData.Button1ColourR, mARData.Button1ColourG, mARData.Button1ColourB, 200);
			colors.highlightedColor = normalCol;
			button.colors = colors;
		}
		// Button 2, same rules.
		if (mARData.Button2Status.Equals("ACTIVE"))
		{
			ScreenCanvasButton2.SetActive(true);
			TargetCanvasButton2.SetActive(false);
			Button button = ScreenCanvasButton2.GetComponent<Button>();
			ColorBlock colors = ScreenCanvasButton2.GetComponent<Button>().colors;
			Color32 normalCol = new Color32(mARData.Button2ColourR, mARData.Button2ColourG, mARData.Button2ColourB, mARData.Button2ColourA);
			button.GetComponentInChildren<Text>().text = mARData.Button2Text;
			button.GetComponentInChildren<Text>().color = new Color32(mARData.Button2TextColourR, mARData.Button2TextColourG, mARData.Button2TextColourB, mARData.Button2TextColourA);
			button.transform.localPosition = new Vector3 (mARData.Button2PositionXOnScreen, mARData.Button2PositionYOnScreen, mARData.Button2PositionZOnScreen);
			colors.normalColor = normalCol;
			colors.pressedColor = new Color32(mARData.Button2ColourR, mARData.Button2ColourG, mARData.Button2ColourB, 200);
			colors.highlightedColor = normalCol;
			button.colors = colors;
		}
		// Button 3, same rules.
		if (mARData.Button3Status.Equals("ACTIVE"))
		{
			ScreenCanvasButton3.SetActive(true);
			TargetCanvasButton3.SetActive(false);
			Button button = ScreenCanvasButton3.GetComponent<Button>();
			ColorBlock colors = ScreenCanvasButton3.GetComponent<Button>().colors;
			Color32 normalCol = new Color32(mARData.Button3ColourR, mARData.Button3ColourG, mARData.Button3ColourB, mARData.Button3ColourA);
			button.GetComponentInChildren<Text>().text = mARData.Button3Text;
			button.GetComponentInChildren<Text>().color = new Color32(mARData.Button3TextColourR, mARData.Button3TextColourG, mARData.Button3TextColourB, mARData.Button3TextColourA);
			button.transform.localPosition = new Vector3 (mARData.Button3PositionXOnScreen, mARData.Button3PositionYOnScreen, mARData.Button3PositionZOnScreen);
			colors.normalColor = normalCol;
			colors.pressedColor = new Color32(mARData.Button3ColourR, mARData.Button3ColourG, mARData.Button3ColourB, 200);
			colors.highlightedColor = normalCol;
			button.colors = colors;
		}
	}

	//defines how to interact with model when target is found
	public void InteractionOnFound () {

		// Nothing to switch until the model has arrived; DownloadingModel then sets its spin.
		if (model && (mARData.TargetType.Equals("MODEL") || mARData.TargetType.Equals("MODEL+VIDEO") || mARData.TargetType.Equals("MODEL+GREENSCREEN"))) {
			// The two mode strings are compared as a pair. Equal modes simply switch that mode on;
			// otherwise the second chain below turns off the expanded-state behaviour and turns on
			// the found-state one. No unequal pair matches this first chain, so at most one chain
			// acts.
			if (mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE") && mARData.ModelInteractionOnFound.Equals ("AUTOROTATE")) {
				CanSpin = true;
			} 
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC180")) {
				// The rotation script is added by reflection only when the tagged model lacks it;
				// if it is already there from an earlier switch it is just re-enabled, so the
				// model never gets two copies through this path.
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC360")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}
			} 

			// From autorotate while expanded to static when found: only the per-frame spin is
			// stopped.
			if (mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE") && mARData.ModelInteractionOnFound.Equals ("STATIC")) {
				CanSpin = false;
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180") && mARData.ModelInteractionOnFound.Equals ("STATIC")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = false;
			} 
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360") && mARData.ModelInteractionOnFound.Equals ("STATIC")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = false;
			} 
			else if (mARData.ModelInteractionOnExpand.Equals ("STATIC") && mARData.ModelInteractionOnFound.Equals ("AUTOROTATE")) {
				CanSpin = true;
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("STATIC") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC180")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("STATIC") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC360")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC180")) {
				// Autorotate and a rotation script are exclusive, so the spin is stopped before
				// the script is added or re-enabled.
				CanSpin = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC360")) {
				CanSpin = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180") && mARData.ModelInteractionOnFound.Equals ("AUTOROTATE")) {
				// The 180 script is switched off before spinning is allowed, keeping one rotation
				// source active.
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = false;
				CanSpin = true;
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC360")) {
				// Switching between the two dynamic scripts disables one and adds or enables the
				// other.
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}

			}
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360") && mARData.ModelInteractionOnFound.Equals ("AUTOROTATE")) {
				// Turns the 360 script off before the autorotate spin takes over.
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = false;
				CanSpin = true;
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC180")) {
				// Turns the 360 script off, then brings in the 180 one.
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
		}
	}

	//defines how to interact with model when target is expanded
	public void InteractionOnExpand () {

		// Nothing to switch until the model has arrived; DownloadingModel then sets its spin.
		if (model && (mARData.TargetType.Equals("MODEL") || mARData.TargetType.Equals("MODEL+VIDEO") || mARData.TargetType.Equals("MODEL+GREENSCREEN"))) {
			// Mirror of InteractionOnFound with the roles of the two mode fields swapped: here the
			// found-state behaviour is turned off and the expanded-state behaviour turned on.
			// Unlike that method, the equal-mode cases and the transitions sit in one else-if
			// chain.
			if (mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE") && mARData.ModelInteractionOnFound.Equals ("AUTOROTATE")) {
				CanSpin = true;
			} 
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC180")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360") && mARData.ModelInteractionOnFound.Equals ("DYNAMIC360")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}
			} 
			else if (mARData.ModelInteractionOnFound.Equals ("AUTOROTATE") && mARData.ModelInteractionOnExpand.Equals ("STATIC")) {
				// From autorotate when found to static when expanded: stop spinning.
				CanSpin = false;
			}
			else if (mARData.ModelInteractionOnFound.Equals ("DYNAMIC180") && mARData.ModelInteractionOnExpand.Equals ("STATIC")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = false;
			} 
			else if (mARData.ModelInteractionOnFound.Equals ("DYNAMIC360") && mARData.ModelInteractionOnExpand.Equals ("STATIC")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = false;
			} 
			else if (mARData.ModelInteractionOnFound.Equals ("STATIC") && mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE")) {
				// From static to autorotate when expanded.
				CanSpin = true;
			}
			else if (mARData.ModelInteractionOnFound.Equals ("STATIC") && mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnFound.Equals ("STATIC") && mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnFound.Equals ("AUTOROTATE") && mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180")) {
				// The spin is stopped before the rotation script becomes active.
				CanSpin = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnFound.Equals ("AUTOROTATE") && mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360")) {
				CanSpin = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnFound.Equals ("DYNAMIC180") && mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = false;
				// The 180 script is disabled so only the autorotate spin moves the model.
				CanSpin = true;
			}
			else if (mARData.ModelInteractionOnFound.Equals ("DYNAMIC180") && mARData.ModelInteractionOnExpand.Equals ("DYNAMIC360")) {
				// Swaps the 180 script for the 360 one.
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName360 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = true;
				}
			}
			else if (mARData.ModelInteractionOnFound.Equals ("DYNAMIC360") && mARData.ModelInteractionOnExpand.Equals ("AUTOROTATE")) {
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = false;
				// Autorotate takes over from the 360 script.
				CanSpin = true;
			}
			else if (mARData.ModelInteractionOnFound.Equals ("DYNAMIC360") && mARData.ModelInteractionOnExpand.Equals ("DYNAMIC180")) {
				// Swaps the 360 script for the 180 one.
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> () != null)
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject360> ().enabled = false;
				if (GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> () == null) {
					System.Type dynamicClass = System.Type.GetType (ScriptName180 + ",Assembly-CSharp");
					model.transform.gameObject.AddComponent (dynamicClass);
				} 
				else {
					GameObject.FindWithTag (mARData.ModelName).GetComponent<RotateObject180> ().enabled = true;
				}
			}
		}
	}

	//defines on found button position
	public void DefineButtonsOnFound()
	{

		// All six button objects are hidden first so the previous layout never lingers; the chosen
		// layout then re-shows only ACTIVE buttons.
		TargetCanvasButton1.SetActive(false);
		TargetCanvasButton2.SetActive(false);
		TargetCanvasButton3.SetActive(false);
		ScreenCanvasButton1.SetActive(false);
		ScreenCanvasButton2.SetActive(false);
		ScreenCanvasButton3.SetActive(false);

		// A setup value other than ONTARGET or ONSCREEN leaves every button hidden.
		if (mARData.ButtonSetupOnFound.Equals("ONTARGET"))
		{
			OnTargetButtons();
		}
		else if (mARData.ButtonSetupOnFound.Equals("ONSCREEN"))
		{
			OnScreenButtons();
		}
	}

	//defines on expand button position
	public void DefineButtonsOnExpand()
	{
		// Same reset as the found-state version before laying out for the expanded state.
		TargetCanvasButton1.SetActive(false);
		TargetCanvasButton2.SetActive(false);
		TargetCanvasButton3.SetActive(false);
		ScreenCanvasButton1.SetActive(false);
		ScreenCanvasButton2.SetActive(false);
		ScreenCanvasButton3.SetActive(false);

		// Reads ButtonSetupOnExpand; any other value leaves all buttons hidden.
		if (mARData.ButtonSetupOnExpand.Equals("ONTARGET"))
		{
			OnTargetButtons();
		}
		else if (mARData.ButtonSetupOnExpand.Equals("ONSCREEN"))
		{
			OnScreenButtons();
		}
	}

	//defines on found logo position
	public void DefineLogoOnFound()
	{

		// Both logos are hidden first, so at most one is visible afterwards.
		ScreenCanvasLogo.SetActive(false);
		TargetCanvasLogo.SetActive(false);

		// An unknown LogoSetupOnFound value leaves both logos hidden.
		if (mARData.LogoSetupOnFound.Equals("ONTARGET"))
		{
			OnTargetLogo();
		}
		else if (mARData.LogoSetupOnFound.Equals("ONSCREEN"))
		{
			OnScreenLogo();
		}
	}

	//defines on expand logo position
	public void DefineLogoOnExpand()
	{
		// Same reset for the expanded state.
		ScreenCanvasLogo.SetActive(false);
		TargetCanvasLogo.SetActive(false);

		// Reads LogoSetupOnExpand; any other value leaves both logos hidden.
		if (mARData.LogoSetupOnExpand.Equals("ONTARGET"))
		{
			OnTargetLogo();
		}
		else if (mARData.LogoSetupOnExpand.Equals("ONSCREEN"))
		{
			OnScreenLogo();
		}
	}

	//defines on target logo position
	public void OnTargetLogo ()
	{
		// Activates the on-target logo and places it with the on-target coordinates; its texture
		// comes from DownloadingLogo.
		TargetCanvasLogo.SetActive (true);
		TargetCanvasLogo.transform.localPosition = new Vector3 (mARData.LogoPositionXOnTarget, mARData.LogoPositionYOnTarget, mARData.LogoPositionZOnTarget);
	}

	//defines on screen logo position
	public void OnScreenLogo ()
	{
		// Screen-space counterpart, using the on-screen coordinates.
		ScreenCanvasLogo.SetActive (true);
		ScreenCanvasLogo.transform.localPosition = new Vector3 (mARData.LogoPositionXOnScreen, mARData.LogoPositionYOnScreen, mARData.LogoPositionZOnScreen);
	}

	//download audio from URL
	public void DownloadAudio()
	{
		// Starts the coroutine; the request is created synchronously here, so AudioUrl is read at
		// call time.
		StartCoroutine (DownloadingAudio ());
	}

	private IEnumerator DownloadingAudio ()
	{
		// Each call makes its own request, so clicking again while one is loading starts a second
		// download.
		WWW www = new WWW (AudioUrl);
		// Yielding the WWW object resumes the coroutine once the download has finished.
		yield return www;
		source = AudioPlayer.GetComponent<AudioSource> ();
		// The clip reference is cleared before the new one is set, so whatever plays next is
		// always the new download.
		source.clip = null;
		source.clip = www.GetAudioClip ();
		// Playing a new clip replaces any sound still playing from an earlier click on the same
		// source.
		source.Play();
	}

    //download logo from URL
    public void DownloadLogo()
    {
		StartCoroutine(DownloadingLogo());
    }

    private IEnumerator DownloadingLogo()
    {
		// Fetches LogoUrl and fills every logo image that either the found or the expanded layout
		// uses.
		WWW www = new WWW(mARData.LogoUrl);
        yield return www;
		// Both images may be filled, since the two states can place the logo differently and
		// switching needs both ready.
		if (mARData.LogoSetupOnFound.Equals ("ONTARGET") || mARData.LogoSetupOnExpand.Equals ("ONTARGET")) {
			RawImage image = TargetCanvasLogo.GetComponent<RawImage> ();
			// The old texture is cleared first so the image never keeps the previous target's
			// logo.
			image.texture = null;
			image.texture = www.texture;
		}
		if (mARData.LogoSetupOnFound.Equals ("ONSCREEN") || mARData.LogoSetupOnExpand.Equals ("ONSCREEN")) {
			RawImage image = ScreenCanvasLogo.GetComponent<RawImage> ();
			image.texture = null;
			image.texture = www.texture;
		}
    }

	//executes when cancel button is pressed
	public void OnCancel()
	{
		// Restores the home state: Home shown, Cancel and every target and screen UI element
		// hidden.
		HomeButton.SetActive (true);
		CancelButton.SetActive (false);
		TargetCanvasButton1.SetActive(false);
		TargetCanvasButton2.SetActive(false);
		TargetCanvasButton3.SetActive(false);
		TargetCanvasLogo.SetActive(false);
		TargetCanvas.SetActive(false);
		ScreenCanvasButton1.SetActive(false);
		ScreenCanvasButton2.SetActive(false);
		ScreenCanvasButton3.SetActive(false);
		ScreenCanvasLogo.SetActive(false);
		ScreenCanvas.SetActive(false);
		// Scanning must resume before teardown so the next target can be recognised.
		mCloudRecoBehaviour.CloudRecoEnabled = true;
		// KillProcess still needs mARData to know what to destroy, so it runs before its own call
		// to TargetDeleted clears the data.
		KillProcess();
	}

	//set scale and position to original value
	public void ResetTargetCoords()
	{
		// Zeroes the local position and rotation of the AR object and camera; their scales are not
		// touched.
		AugmentationObject.transform.localPosition = new Vector3 (0f, 0f, 0f);
		AugmentationObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		ARCamera.transform.localPosition = new Vector3 (0, 0, 0);
		ARCamera.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	}

	//sets anchors to centre
	public void UIAnchors()
	{
		// Anchors each screen button at the bottom centre of its parent with a centred pivot, so
		// its position is measured from that point.
		RectTransform rt = ScreenCanvasButton1.GetComponent<RectTransform>();
		rt.anchorMin = new Vector2(0.5f, 0);
		rt.anchorMax = new Vector2(0.5f, 0);
		rt.pivot = new Vector2(0.5f, 0.5f);
		RectTransform rt2 = ScreenCanvasButton2.GetComponent<RectTransform>();
		rt2.anchorMin = new Vector2(0.5f, 0);
		rt2.anchorMax = new Vector2(0.5f, 0);
		rt2.pivot = new Vector2(0.5f, 0.5f);
		RectTransform rt3 = ScreenCanvasButton3.GetComponent<RectTransform>();
		rt3.anchorMin = new Vector2(0.5f, 0);
		rt3.anchorMax = new Vector2(0.5f, 0);
		rt3.pivot = new Vector2(0.5f, 0.5f);
	}

	//destroy loaded content
	public void KillProcess()
	{
		// Teardown is chosen by TargetType; a type outside the five handled ones leaves the
		// content, flags and mARData as they are.
		GameObject obj = null;

		// C# string == compares values, so this behaves like the Equals calls elsewhere.
		if (mARData.TargetType == "MODEL") { //destroy model
			// The reference is taken before Destroy, because Destroy takes effect only at the end
			// of the frame. SetActive hides the model at once in the meantime; there is none to hide
			// when its download failed or has not finished.
			obj = GameObject.FindWithTag (mARData.ModelName);
			// Unity's Destroy accepts a missing object without error, so a model that never
			// arrived does not stop the teardown.
			GameObject.Destroy (GameObject.FindWithTag (mARData.ModelName));
			if (obj)
				obj.SetActive (false);
			// Clears the flags and mARData once the content is gone.
			TargetDeleted ();
		} else if (mARData.TargetType == "VIDEO" || mARData.TargetType == "GREENSCREEN") { //destroy video and clear stream
			// The controller is switched off before the video texture and stream are released.
			VideoPlayerController.SetActive (false);
			arTransform = AugmentationObject.transform;
			// Transform.Find with a plain name searches only direct children of
			// AugmentationObject, so the controller must be a direct child named
			// "VideoController".
			mMediaPlayerCtrl = arTransform.Find ("VideoController").GetComponent<MediaPlayerCtrl>();
			mMediaPlayerCtrl.DeleteVideoTexture ();
			mMediaPlayerCtrl.UnLoad ();
			Renderer rend = VideoPlayerGreenscreen.GetComponent<Renderer> ();
			rend.material.shader = Shader.Find ("Unlit/Transparent Chroma");
			// The greenscreen material is reset to a fixed white mask with alpha 25, sensitivity 1
			// and smoothness 1, clearing the values the last target applied.
			Color col = new Color32 (255, 255, 255, 25);
			rend.material.SetColor ("_MaskCol", col);
			rend.material.SetFloat ("_Sensitivity", 1f);
			rend.material.SetFloat ("_Smooth", 1f);
			VideoPlayerStandard.SetActive (false);
			VideoPlayerGreenscreen.SetActive (false);
			TargetDeleted ();
		} else if (mARData.TargetType == "MODEL+VIDEO" || mARData.TargetType == "MODEL+GREENSCREEN") { // destroy model and video
			VideoPlayerController.SetActive (false);
			obj = GameObject.FindWithTag (mARData.ModelName);
			GameObject.Destroy (GameObject.FindWithTag (mARData.ModelName));
			if (obj)
				obj.SetActive (false);
			arTransform = AugmentationObject.transform;
			mMediaPlayerCtrl = arTransform.Find ("VideoController").GetComponent<MediaPlayerCtrl>();
			mMediaPlayerCtrl.DeleteVideoTexture ();
			mMediaPlayerCtrl.UnLoad ();
			VideoPlayerStandard.SetActive (false);
			VideoPlayerGreenscreen.SetActive (false);
			// The flags are cleared last, after every object that needed mARData has been handled.
			TargetDeleted ();
		}
	}

	// Executes when target is found and downloads information
	public void TargetCreated (string targetMetadata)
	{
		// Showing and loading together hold Update back until the JSON arrives; clearing active
		// makes Update run its one-time setup for this target.
		mIsShowingARData = true;
		mIsLoadingARData = true;
		mIsTargetActive = false;
		// The download runs as a coroutine; the metadata string is the path appended to
		// JsonServerUrl.
		StartCoroutine(LoadJSONARData (targetMetadata));
	}

	//executes when target has been deleted
	public void TargetDeleted()
	{	
		// Clears the life-cycle flags so Update, TargetFound and TargetLost stop touching mARData.
		mIsShowingARData = false;
		mIsLoadingARData = false;
		mIsTargetActive = false;
		// After this the data is gone; anything called later that reads mARData needs a new
		// TargetCreated first.
		mARData = null;
		// Stops spinning, but the axis and speed from SetSpin stay until the next SetSpin match.
		CanSpin = false;
	}

	//implementation of ICloudRecoEventHandler. A recognised target pauses scanning and loads its content
	public void OnNewSearchResult(TargetSearchResult targetSearchResult)
	{
		// Scanning pauses so no further result arrives while this target's content is loaded.
		mCloudRecoBehaviour.CloudRecoEnabled = false;
		// The result's metadata names the JSON file: a value of "poster1.json" requests
		// JsonServerUrl followed by poster1.json.
		TargetCreated (targetSearchResult.MetaData);
	}

	//implementation of ITrackableEventHandler. Validate tracking of each target
	public void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus)
	{
		// DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status, including the
		// loss of tracking, counts as lost.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED ||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			// Both handlers ignore the call until the data has loaded, so early tracking events do
			// nothing.
			TargetFound ();
		} else
		{
			TargetLost();
		}
	}

	// Hides child components of the AR object to avoid flashing before AR is loaded
	public void HideObject()
	{
		// Disable rendering:
		foreach (var component in AugmentationObject.GetComponentsInChildren<Renderer> ())
			component.enabled = false;

		// Disable colliders:
		foreach (var component in AugmentationObject.GetComponentsInChildren<Collider> ())
			component.enabled = false;

		// Canvases and lights are switched off too, so nothing of the AR object shows or lights
		// the scene before loading.
		foreach (var component in AugmentationObject.GetComponentsInChildren<Canvas> ())
			component.enabled = false;

		// GetComponentsInChildren without includeInactive skips inactive objects, so only active
		// children are hidden.
		foreach (var component in AugmentationObject.GetComponentsInChildren<Light> ())
			component.enabled = false;
	}


	//set whether a menu overlay is showing
	public void SetIsShowingMenu(bool isShowing)
	{
		// Stores the menu flag passed in.
		mIsShowingMenu = isShowing;
	}


	// Executes when target is found. Sets up positions, interaction and button/logo setup
	private void TargetFound ()
	{
		// Acts only once the data has loaded and while a target is shown.
		if (mIsShowingARData && !mIsLoadingARData) 
		{			
			// Restores the neutral pose, then the on-target placement and interaction, and then
			// the logo before the buttons.
			ResetTargetCoords ();
			Setup3DPosition ();
			InteractionOnFound ();
			DefineLogoOnFound();
			DefineButtonsOnFound ();
			// The animation manager moves the AR object back to its tracked presentation.
			AnimationsManager.PlayAnimationTo3D(AugmentationObject);
			// In the tracked state Home is offered and Cancel hidden.
			HomeButton.SetActive (true);
			CancelButton.SetActive (false);
		}
	}

	// executes when target is lost. Button visibility. Kill process method destroys everything
	private void TargetLost ()
	{
		// Same guard as TargetFound, so losing tracking before data loads does nothing.
		if (mIsShowingARData && !mIsLoadingARData) 
		{
			// Only a value of YES keeps the content in an expanded on-screen view; anything else
			// tears it down through OnCancel.
			if (mARData.TargetSupportExpand.Equals ("YES")) {
				// The expanded layout is applied before interaction, buttons and logo, mirroring
				// TargetFound in reverse order for buttons and logo.
				Setup2DPosition ();
				InteractionOnExpand ();
				DefineButtonsOnExpand ();
				DefineLogoOnExpand ();
				AnimationsManager.PlayAnimationTo2D(AugmentationObject);
				// While expanded, Cancel replaces Home so the user can end the experience.
				HomeButton.SetActive (false);
				CancelButton.SetActive (true);
			} else {
				// Cancelling also re-enables scanning and clears all content.
				OnCancel ();
			}
		}
	}

	//set positions for 2d expanded mode
	public void Setup2DPosition () {
		// The model is re-parented under the AR object in case something moved it, so the local
		// coordinates below apply to that parent.
		if (model)
			model.transform.parent = AugmentationObject.transform;
		// Only position and rotation switch between modes; scales stay as DefineTarget and
		// DownloadingModel set them.
		if (mARData.TargetType.Equals ("MODEL+VIDEO")) {
			if (model) {
				model.transform.localPosition = new Vector3 (mARData.ModelPositionXOnScreen, mARData.ModelPositionYOnScreen, mARData.ModelPositionZOnScreen);
				model.transform.localRotation = Quaternion.Euler (mARData.ModelRotationXOnScreen, mARData.ModelRotationYOnScreen, mARData.ModelRotationZOnScreen);
			}
			// The video player always uses the on-screen fields here, with or without a model.
			VideoPlayerStandard.transform.localPosition = new Vector3 (mARData.VideoPositionXOnScreen, mARData.VideoPositionYOnScreen, mARData.VideoPositionZOnScreen);
			VideoPlayerStandard.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnScreen, mARData.VideoRotationYOnScreen, mARData.VideoRotationZOnScreen);
		} else if (mARData.TargetType.Equals ("MODEL+GREENSCREEN")) {
			if (model) {
				model.transform.localPosition = new Vector3 (mARData.ModelPositionXOnScreen, mARData.ModelPositionYOnScreen, mARData.ModelPositionZOnScreen);
				model.transform.localRotation = Quaternion.Euler (mARData.ModelRotationXOnScreen, mARData.ModelRotationYOnScreen, mARData.ModelRotationZOnScreen);
			}
			VideoPlayerGreenscreen.transform.localPosition = new Vector3 (mARData.VideoPositionXOnScreen, mARData.VideoPositionYOnScreen, mARData.VideoPositionZOnScreen);
			VideoPlayerGreenscreen.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnScreen, mARData.VideoRotationYOnScreen, mARData.VideoRotationZOnScreen);
		} else if (mARData.TargetType.Equals ("MODEL")) {
			if (model) {
				model.transform.localPosition = new Vector3 (mARData.ModelPositionXOnScreen, mARData.ModelPositionYOnScreen, mARData.ModelPositionZOnScreen);
				model.transform.localRotation = Quaternion.Euler (mARData.ModelRotationXOnScreen, mARData.ModelRotationYOnScreen, mARData.ModelRotationZOnScreen);
			}
		} else if (mARData.TargetType.Equals ("VIDEO")) {
			VideoPlayerStandard.transform.localPosition = new Vector3 (mARData.VideoPositionXOnScreen, mARData.VideoPositionYOnScreen, mARData.VideoPositionZOnScreen);
			VideoPlayerStandard.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnScreen, mARData.VideoRotationYOnScreen, mARData.VideoRotationZOnScreen);
		} else if (mARData.TargetType.Equals ("GREENSCREEN")) {
			VideoPlayerGreenscreen.transform.localPosition = new Vector3 (mARData.VideoPositionXOnScreen, mARData.VideoPositionYOnScreen, mARData.VideoPositionZOnScreen);
			VideoPlayerGreenscreen.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnScreen, mARData.VideoRotationYOnScreen, mARData.VideoRotationZOnScreen);
		} 
	}

	//set positions for in target mode
	public void Setup3DPosition () {
		// Re-parents the model for the same reason as the 2D layout, then restores the on-target
		// poses that DefineTarget and DownloadingModel first applied.
		if (model)
			model.transform.parent = AugmentationObject.transform;
		// Each branch reads only the on-target fields, so toggling between modes is symmetric.
		if (mARData.TargetType.Equals ("MODEL+VIDEO")) {
			if (model) {
				model.transform.localPosition = new Vector3 (mARData.ModelPositionXOnTarget, mARData.ModelPositionYOnTarget, mARData.ModelPositionZOnTarget);
				model.transform.localRotation = Quaternion.Euler (mARData.ModelRotationXOnTarget, mARData.ModelRotationYOnTarget, mARData.ModelRotationZOnTarget);
			}
			VideoPlayerStandard.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerStandard.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
		} else if (mARData.TargetType.Equals ("MODEL+GREENSCREEN")) {
			if (model) {
				model.transform.localPosition = new Vector3 (mARData.ModelPositionXOnTarget, mARData.ModelPositionYOnTarget, mARData.ModelPositionZOnTarget);
				model.transform.localRotation = Quaternion.Euler (mARData.ModelRotationXOnTarget, mARData.ModelRotationYOnTarget, mARData.ModelRotationZOnTarget);
			}
			VideoPlayerGreenscreen.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerGreenscreen.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
		} else if (mARData.TargetType.Equals ("MODEL")) {
			if (model) {
				model.transform.localPosition = new Vector3 (mARData.ModelPositionXOnTarget, mARData.ModelPositionYOnTarget, mARData.ModelPositionZOnTarget);
				model.transform.localRotation = Quaternion.Euler (mARData.ModelRotationXOnTarget, mARData.ModelRotationYOnTarget, mARData.ModelRotationZOnTarget);
			}
		} else if (mARData.TargetType.Equals ("VIDEO")) {
			VideoPlayerStandard.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerStandard.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
		} else if (mARData.TargetType.Equals ("GREENSCREEN")) {
			VideoPlayerGreenscreen.transform.localPosition = new Vector3 (mARData.VideoPositionXOnTarget, mARData.VideoPositionYOnTarget, mARData.VideoPositionZOnTarget);
			VideoPlayerGreenscreen.transform.localRotation = Quaternion.Euler (mARData.VideoRotationXOnTarget, mARData.VideoRotationYOnTarget, mARData.VideoRotationZOnTarget);
		} 
	}

	// Loads JSON AR information based on the target metadata we set in target manager
	private IEnumerator LoadJSONARData(string jsonARUrl)
	{
		// The metadata is appended to JsonServerUrl without a separator, so the base URL must end
		// where the metadata path begins.
		string fullARURL = JsonServerUrl + jsonARUrl;
		mJsonARInfo = new WWW(fullARURL);

		// Yielding the WWW object resumes once the download has succeeded or failed.
		yield return mJsonARInfo;
		// Loading is marked finished even on error. In that case the target ends as a cancelled one
		// does and scanning resumes, so only an error is logged and the next target can be recognised.
		mIsLoadingARData = false;

		// A null error marks a successful download; any error text takes the failure path.
		if (mJsonARInfo.error == null)
		{
			try
			{
				JSONParser jsonARParser = new JSONParser();
				// Parsing can throw on malformed text, which is why it sits inside the try block.
				ARData arData = jsonARParser.ParseString(mJsonARInfo.text);

				// mARData is only replaced after a successful parse, so Update never sees
				// half-filled data.
				mARData = arData;

				// The information parser receives the same data object.
				mARInformationParser.UpdateARData(arData);
			}
			catch (System.Exception e)
			{
				// Settings text that the parser can't read ends the target as a failed download does.
				Debug.LogError("Error parsing json: " + e.Message);
				// Clearing state and resuming scanning matches the download-failure path below.
				TargetDeleted();
				mCloudRecoBehaviour.CloudRecoEnabled = true;
			}
		}
		else
		{
			// A failed download ends the target the same way a parse failure does.
			Debug.LogError("Error downloading json");
			TargetDeleted();
			mCloudRecoBehaviour.CloudRecoEnabled = true;
		}
	}

	private void DownloadModel ()
	{
		// A model is downloaded only when no object with the ModelName tag exists yet, so an
		// instance already in the scene is reused instead of duplicated.
		if (GameObject.FindWithTag (mARData.ModelName) == null) {
			StartCoroutine (DownloadingModel ());
		}
	}

	private IEnumerator DownloadingModel() {

		// Waits a frame at a time until Unity's asset-bundle cache is ready, since
		// LoadFromCacheOrDownload needs it.
		while (!Caching.ready) {
			yield return null;
		}

		// The cache is keyed by URL and version: a matching ModelVersion reuses the cached bundle,
		// while a new version number downloads it again.
		WWW www = WWW.LoadFromCacheOrDownload (mARData.ModelUrlAndroid, mARData.ModelVersion);

		// Resumes once the bundle has downloaded or failed.
		yield return www;
		bundle = www.assetBundle;
		// On error only a log line is written; model stays unchanged and CanSpin is not touched.
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log (www.error);
		} else {
			// The same ModelName string names the asset in the bundle and serves as the tag used
			// to find the clone later.
			model = (GameObject)bundle.LoadAsset (mARData.ModelName);
			// The loaded asset is replaced by its instantiated clone, so model refers to the copy
			// in the scene.
			model = (GameObject)Instantiate (model);
			model.transform.parent = AugmentationObject.transform;
			// The clone starts in its on-target pose and scale, under the AR object.
			model.transform.localPosition = new Vector3 (mARData.ModelPositionXOnTarget, mARData.ModelPositionYOnTarget, mARData.ModelPositionZOnTarget);
			model.transform.localRotation = Quaternion.Euler (mARData.ModelRotationXOnTarget, mARData.ModelRotationYOnTarget, mARData.ModelRotationZOnTarget);
			model.transform.localScale = new Vector3 (mARData.ModelScaleX, mARData.ModelScaleY, mARData.ModelScaleZ);
			// The found-state mode decides whether the new model starts spinning.
			if (mARData.ModelInteractionOnFound.Equals ("AUTOROTATE")) {
				CanSpin = true;
			} else {
				CanSpin = false;
			}
			// Unload(false) releases the bundle but keeps the objects already loaded from it, so
			// the clone stays intact.
			www.assetBundle.Unload (false);
		}
	}

	// Shows AR child components of the AR object when it has finished loading and is ready.
	private void ShowObject()
	{
		// Only active children are enabled, because GetComponentsInChildren skips inactive
		// objects; the video player DefineTarget turned off therefore stays hidden.
		foreach (var component in AugmentationObject.GetComponentsInChildren<Renderer> ())
			component.enabled = true;

		// Enable colliders:
		foreach (var component in AugmentationObject.GetComponentsInChildren<Collider> ())
			component.enabled = true;

		// Canvases and lights come back along with renderers and colliders, undoing HideObject.
		foreach (var component in AugmentationObject.GetComponentsInChildren<Canvas> ())
			component.enabled = true;

		foreach (var component in AugmentationObject.GetComponentsInChildren<Light> ())
			component.enabled = true;

		// Hides the loading indicator shown at the start of setup.
		LoadingButton.SetActive(false);
		// Both canvases are activated; which buttons and logo they show was decided by the Define
		// methods.
		ScreenCanvas.SetActive (true);
		TargetCanvas.SetActive (true);
		// Logged as "<TargetName> Loaded" once content for a recognised type is visible.
		Analytics.CustomEvent(mARData.TargetName + " Loaded");
	}
}
