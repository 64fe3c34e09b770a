using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the example host afresh in MenuLoad, with its PlayerPrefs and files in a temp
// folder, and reads what the host and the stand-ins print.
public abstract class Session : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected Session()
	{
		Console.SetOut(output);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.FilePath = Path.Combine(folder, "prefs.json");
		Scenes.JsonServerUrl = new Uri(folder + "/").AbsoluteUri;
		Scenes.SoundUrl = Write("jingle.wav", "RIFF....WAVE");
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected void Do(params string[] actions)
	{
		foreach (string action in actions)
			Host.Execute(action);
	}

	// Frames until done, as a download takes real time.
	protected static void Until(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++)
			Engine.Frame();
		Assert.True(done());
	}

	protected static GameObject Get(string name)
	{
		return Engine.SceneObjects.First(g => g.name == name);
	}

	// Writes a file into the test's folder and gives its file:// URL.
	protected string Write(string file, string text)
	{
		File.WriteAllText(Path.Combine(folder, file), text);
		return new Uri(Path.Combine(folder, file)).AbsoluteUri;
	}

	protected int Count(string printed)
	{
		return output.ToString().Split('\n').Count(l => l.Contains(printed));
	}
}
