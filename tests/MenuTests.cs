/*
 * Tests that drive the menu scenes by sending text commands such as "tap", "frames", "pause" and
 * "camera" to the host through Do, then check the lines the host prints, the active scene and the
 * state of scene objects. Loaded turns the printed output into the ordered list of scenes loaded
 * so far, so each test can compare the whole sequence of scene changes.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;

public class MenuTests : Session
{
	string[] Loaded()
	{
		// "Scene loaded: " is 14 characters long, so Substring(14) keeps only the scene name, and
		// Trim drops any trailing carriage return; the order of the printed lines is kept.
		return output.ToString().Split('\n').Where(l => l.StartsWith("Scene loaded: ")).Select(l => l.Substring(14).Trim()).ToArray();
	}

	[Fact]
	public void StartsInMenuLoadWhichLoadsMenu()
	{
		// The Session constructor has already started the host, so these two loads happen before
		// any command is sent.
		Assert.Equal(new[] { "MenuLoad", "Menu" }, Loaded());
	}

	// From either menu script
	[Theory]
	[InlineData("ButtonManager.LoadLaunch", "LaunchLoad", "Launch")]
	[InlineData("ButtonEventHandler.Load_AR", "LaunchLoad", "Launch")]
	[InlineData("ButtonManager.LoadXmas", "XmasLoad", "Xmas")]
	[InlineData("ButtonEventHandler.Load_Xmas", "XmasLoad", "Xmas")]
	public void OpensThroughItsLoadingScene(string tap, string loading, string scene)
	{
		// The three frames let the loading scene hand over to its target before the sequence is
		// checked.
		Do("tap " + tap, "frames 3");
		Assert.Equal(new[] { "MenuLoad", "Menu", loading, scene }, Loaded());
	}

	[Fact]
	public void QuitGoesBackToTheMenu()
	{
		Do("tap ButtonManager.LoadXmas", "frames 3", "tap ButtonEventHandler.Quit", "frames 3");
		// Quit also passes through MenuLoad rather than loading Menu directly.
		Assert.Equal(new[] { "MenuLoad", "Menu", "XmasLoad", "Xmas", "MenuLoad", "Menu" }, Loaded());
		Assert.Equal("Menu", SceneManager.ActiveSceneName);
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Do("tap ButtonManager.LoadWebsite", "tap ButtonManager.LoadDralelin", "tap ButtonManager.Load_PDF");
		// Contains only proves that each URL was printed, not the order or how many times.
		Assert.Contains("Application.OpenURL: https://www.brand-site.example/", output.ToString());
		Assert.Contains("Application.OpenURL: https://www.design-studio.example/", output.ToString());
		Assert.Contains("Application.OpenURL: http://www.design-studio.example/Samples/Samples.pdf", output.ToString());
	}

	// Each panel shows itself and hides the other two.
	[Fact]
	public void AboutPopupShowsOnePanelAtATime()
	{
		Do("tap ButtonManager.AboutTab_Open");
		Assert.True(Get("PopupPanel").activeSelf);
		// Each pair names a show action and the one panel it should leave visible.
		foreach ((string show, string panel) in new[] { ("AboutAR_Panel_Show", "ARInfo"), ("AboutDralelin_Panel_Show", "StudioInfo"), ("AboutDRATADEX_Panel_Show", "AppInfo") })
		{
			Do("tap ButtonManager." + show);
			// Filtering the three panel names by activeSelf and comparing against a one-element
			// array proves that exactly that panel is active.
			Assert.Equal(new[] { panel }, new[] { "ARInfo", "StudioInfo", "AppInfo" }.Where(p => Get(p).activeSelf));
		}
		Do("tap ButtonManager.AboutTab_Close");
		Assert.False(Get("PopupPanel").activeSelf);
	}

	// Not played before the stream has arrived, then played once.
	[Fact]
	public void StreamedSoundPlaysOnceReady()
	{
		// Port 0 makes the OS pick a free port, which is read back from LocalEndpoint to build the
		// sound URL.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Object.FindObjectOfType<AudioStreamer>().sourceUrl = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/jingle.wav";
		Do("tap AudioStreamer.SetSoundPath");
		// AcceptSocket blocks until the request started by SetSoundPath connects, so that tap has
		// to come first.
		using (Socket client = server.AcceptSocket())
		{
			Do("tap AudioStreamer.PlaySound");
			// No response has been sent yet, so the clip cannot be playing.
			Assert.False(Get("AudioStreamer").GetComponent<AudioSource>().isPlaying);
			// A minimal response whose Content-Length of 4 matches the four-byte body.
			client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\nRIFF"));
			Until(() => Get("AudioStreamer").GetComponent<AudioSource>().clip.isReadyToPlay);
		}
		server.Stop();
		Do("tap AudioStreamer.PlaySound", "tap AudioStreamer.PlaySound");
		Assert.True(Get("AudioStreamer").GetComponent<AudioSource>().isPlaying);
		// Two taps but only one printed "playing" line: the second tap does not start playback
		// again.
		Assert.Equal(1, Count("AudioSource on AudioStreamer: playing http://127.0.0.1"));
	}

	// Continuous autofocus once Vuforia has started and again on resume, not before.
	[Fact]
	public void CameraFocusFollowsVuforiaAndResume()
	{
		Do("tap ButtonManager.LoadLaunch", "frames 3", "pause", "resume");
		// Pausing and resuming before the camera command leaves the focus mode at normal.
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_NORMAL, CameraDevice.Instance.Mode);
		Do("camera");
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Mode);
		Do("pause", "resume");
		// One line after the camera command and one after the later resume, for two in total.
		Assert.Equal(2, Count("CameraDevice: focus mode FOCUS_MODE_CONTINUOUSAUTO"));
		Assert.Equal(0, Count("not set"));
	}
}
