/*
 * Tests that take the Xmas quiz from registration through the tenth answer and the upload of the
 * results, checking the PlayerPrefs keys, the panels and the buttons after each step. Saved
 * progress lives in PlayerPrefs, so Host.Start can relaunch the app partway through and the quiz
 * should go on from what was stored. FormListener points Scenes.FormUrl at a local HttpListener
 * that collects the decoded posts on a background task, and Completes waits for exactly one post
 * and checks its fields before closing the complete panel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The quiz in the example's Xmas scene; questions are answered by label, the correct one of
// question N being "ABC"[N % 3].
public class QuizTests : Session
{
	void OpenQuiz()
	{
		Do("tap ButtonManager.LoadXmas", "frames 3");
	}

	void Register()
	{
		OpenQuiz();
		Do("type NameInput Ann", "type EmailInput ann@example.org", "tap DataManager.SubmitDetails");
	}

	void Answer(int question, bool correct)
	{
		// A wrong answer uses the next label: for question 2, correct gives "ABC"[2] = "C" and
		// incorrect gives "ABC"[0] = "A".
		string label = correct ? "ABC"[question % 3].ToString() : "ABC"[(question + 1) % 3].ToString();
		Do("tap DataManager.OnClicked Q" + question + " " + label);
	}

	string[] Active(params string[] names)
	{
		// Only the active names are kept, in the order given, so the assertions also check that
		// order.
		return names.Where(n => Get(n).activeSelf).ToArray();
	}

	// The register panel first, each missing-details message, then success.
	[Fact]
	public void RegisterChecksNameAndEmail()
	{
		OpenQuiz();
		// Before registering, only the background and the register panel are shown.
		Assert.Equal(new[] { "PanelBackground", "RegisterPanel" }, Active("PanelBackground", "RegisterPanel", "HowToPanel", "QuizProgressPanel", "QuizHomeButton"));
		foreach ((string name, string email, string message) in new[] {
			("", "ann@example.org", "Name is missing!"), ("Ann", "ann.example.org", "Valid Email is missing!"),
			("", "ann", "Name is Missing! Valid Email is missing!"), ("", "", "Name is Missing! Email is missing!") })
		{
			Do("type NameInput " + name, "type EmailInput " + email, "tap DataManager.SubmitDetails");
			// Messages are compared exactly, wrapped in the red color tag.
			Assert.Equal("<color=#ff0000ff>" + message + "</color>", Get("InfoMessage").GetComponent<Text>().text);
			// The "Empty" default comes back, which shows that no name was stored after a failed
			// submit.
			Assert.Equal("Empty", PlayerPrefs.GetString("strName", "Empty"));
		}
		Do("type NameInput Ann", "type EmailInput ann@example.org", "tap DataManager.SubmitDetails");
		Assert.Equal("<color=#008000ff>Success! Loading...</color>", Get("InfoMessage").GetComponent<Text>().text);
		// After a successful submit, SubmitState still reads "Empty".
		Assert.Equal("Ann ann@example.org Empty", PlayerPrefs.GetString("strName") + " " + PlayerPrefs.GetString("strEmailAddress") + " " + PlayerPrefs.GetString("SubmitState"));
		Assert.Equal(new[] { "HowToPanel" }, Active("RegisterPanel", "HowToPanel"));
	}

	[Fact]
	public void StartQuizSavesTheStartTime()
	{
		Register();
		Do("tap DataManager.StartQuiz");
		// The same dd-MM-yyyy HH:mm:ss form that RelaunchGoesOnFromWhatWasSaved writes back.
		Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d$", PlayerPrefs.GetString("strStart"));
		Assert.Equal(new[] { "QuizProgressPanel", "QuizHomeButton" }, Active("PanelBackground", "HowToPanel", "QuizProgressPanel", "QuizHomeButton"));
	}

	// A correct then an incorrect answer.
	[Fact]
	public void AnswerIsSavedAndItsPanelMarked()
	{
		Register();
		Do("tap DataManager.StartQuiz");
		Answer(1, true);
		Answer(2, false);
		// Q1 was answered correctly with "B" and Q2 incorrectly with "A", which gives a score of 1
		// and a progress of 2.
		Assert.Equal("B CORRECT A INCORRECT 1 2", string.Join(" ", PlayerPrefs.GetString("strQ1AnswerSubmitted"), PlayerPrefs.GetString("strQ1AnswerResult"),
			PlayerPrefs.GetString("strQ2AnswerSubmitted"), PlayerPrefs.GetString("strQ2AnswerResult"), PlayerPrefs.GetInt("intQuizScore"), PlayerPrefs.GetInt("QuizProgress")));
		Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d$", PlayerPrefs.GetString("strQ2TimeSubmitted"));
		// Every object named Q2 is disabled, while the Q3 buttons stay interactable.
		Assert.All(Engine.SceneObjects.Where(g => g.name == "Q2"), g => Assert.False(g.GetComponent<Button>().interactable));
		Assert.True(Engine.SceneObjects.Where(g => g.name == "Q3").All(g => g.GetComponent<Button>().interactable));
		// The color string is compared literally, and relies on the invariant culture that Session
		// sets.
		Assert.Equal("RGBA(0.318, 0.698, 0.220, 1.000)", Get("Question2Panel").GetComponent<Image>().color.ToString());
		Assert.Equal("QuizTick", Get("Question2Image").GetComponent<Image>().sprite.name);
		Assert.Equal("Question 2 Submitted!", Get("Question2Text").GetComponent<Text>().text);
	}

	// Opens a listener on 127.0.0.1 as the form's URL and collects the decoded posts; the first
	// refused ones are answered 500 and not kept.
	List<List<(string name, string value)>> FormListener(int refused = 0)
	{
		// The first listener only finds a free port, and it is stopped so that HttpListener can
		// bind that same port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Scenes.FormUrl = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/formResponse";
		free.Stop();
		HttpListener listener = new HttpListener();
		// Removing "formResponse" leaves a prefix that ends in "/", as HttpListener prefixes must.
		listener.Prefixes.Add(Scenes.FormUrl.Replace("formResponse", ""));
		listener.Start();
		List<List<(string, string)>> posts = new List<List<(string, string)>>();
		Task.Run(() =>
		{
			while (true)
			{
				// GetContext blocks, so this loop serves requests one at a time for as long as the
				// process runs.
				HttpListenerContext context = listener.GetContext();
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				// Post-decrement: with refused = 1, the first request sees 1 and gets a 500, and
				// the following ones are stored.
				if (refused-- > 0)
					context.Response.StatusCode = 500;
				else
					lock (posts)
						posts.Add(FormServer.Decode(body));
				context.Response.Close();
			}
		});
		return posts;
	}

	void Completes(List<List<(string name, string value)>> posts, int score, string duration = "0 Hours, 0 Minutes, ")
	{
		Until(() => posts.Count == 1);
		// Ten more frames followed by Assert.Single prove that no second post arrives.
		Do("frames 10");
		Assert.Single(posts);
		Dictionary<string, string> fields = posts[0].ToDictionary(f => f.name, f => f.value);
		Assert.Equal(36, fields.Count);
		// These three keys carry the name, the email and the score.
		Assert.Equal("Ann ann@example.org " + score, fields["entry.848780425"] + " " + fields["entry.856781643"] + " " + fields["entry.1923912930"]);
		Assert.Equal("B CORRECT C INCORRECT", fields["entry.1105635060"] + " " + fields["entry.1850804480"] + " " + fields["entry.1271642434"] + " " + fields["entry.2123217384"]);
		// Only the start of the duration is checked, because the seconds depend on how long the
		// test takes.
		Assert.StartsWith(duration, fields["entry.994784816"]);
		Assert.True(Get("CompletePanel").activeSelf);
		Do("tap DataManager.ReturnToAR");
		Assert.Equal(new string[0], Active("CompletePanel", "PanelBackground"));
	}

	// The tenth answer posts every field once.
	[Fact]
	public void TenthAnswerPostsTheResultsOnce()
	{
		List<List<(string name, string value)>> posts = FormListener();
		Register();
		Do("tap DataManager.StartQuiz");
		for (int question = 1; question <= 10; question++)
			Answer(question, question != 10 && question != 4);
		Completes(posts, 8);
	}

	// An upload that fails is not counted as sent, and the next launch sends it again.
	[Fact]
	public void FailedUploadIsSentAgainOnRelaunch()
	{
		List<List<(string name, string value)>> posts = FormListener(1);
		Register();
		Do("tap DataManager.StartQuiz");
		for (int question = 1; question <= 10; question++)
			Answer(question, question != 10 && question != 4);
		// The failed upload shows up as a printed 500, and nothing is stored in posts.
		Until(() => Count("500 Internal Server Error") == 1);
		Assert.Empty(posts);
		// The prefs file is kept across the relaunch so that the unsent results are still there.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Host.Start();
		OpenQuiz();
		Completes(posts, 8);
	}

	// How-to when registered, then a relaunch a day later after four answers that goes on
	// to the end.
	[Fact]
	public void RelaunchGoesOnFromWhatWasSaved()
	{
		List<List<(string name, string value)>> posts = FormListener();
		Register();
		// A relaunch after registering skips the register panel and goes straight to the how-to
		// panel.
		Host.Start();
		OpenQuiz();
		Assert.Equal(new[] { "PanelBackground", "HowToPanel" }, Active("PanelBackground", "RegisterPanel", "HowToPanel", "QuizProgressPanel"));

		Do("tap DataManager.StartQuiz");
		for (int question = 1; question <= 4; question++)
			Answer(question, question % 2 == 1);
		// Moving the start 26 hours back makes the posted duration begin with "26 Hours, 0
		// Minutes, ".
		PlayerPrefs.SetString("strStart", DateTime.Now.AddHours(-26).ToString("dd-MM-yyyy HH:mm:ss"));
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Host.Start();
		OpenQuiz();
		Assert.Equal(new[] { "QuizProgressPanel" }, Active("PanelBackground", "RegisterPanel", "HowToPanel", "QuizProgressPanel"));
		Assert.Equal("Question 4 Submitted!", Get("Question4Text").GetComponent<Text>().text);
		// Question 5 has not been answered, so its text is still empty.
		Assert.Equal("", Get("Question5Text").GetComponent<Text>().text);
		Assert.False(Get("Q4").GetComponent<Button>().interactable);
		for (int question = 5; question <= 10; question++)
			Answer(question, question != 10);
		Completes(posts, 7, "26 Hours, 0 Minutes, ");
	}

	[Fact]
	public void SubmitAnswerLogsTheSelectedObject()
	{
		Register();
		Do("tap DataManager.SubmitAnswer Q3 B");
		// The log line joins its parts without spaces, and is matched literally.
		Assert.Contains("Answer submittedQ3 (UnityEngine.GameObject)result: ", output.ToString());
	}
}
