using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JSONParserTests
{
	// A full settings text, one line per key of JSONParser, each value reaching the ARData
	// property of the same name; URLs, with and without a port, keep every colon and are trimmed;
	// a comma or a colon inside a value stays in it.
	[Fact]
	public void EveryKeyReachesItsField()
	{
		string[] keys = typeof(JSONParser).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => f.IsLiteral).Select(f => (string)f.GetValue(null)).ToArray();
		PropertyInfo[] fields = keys.Select(k => typeof(ARData).GetProperty(char.ToUpper(k[0]) + k.Substring(1).Replace("_", ""))).ToArray();
		StringBuilder text = new StringBuilder("{\n");
		for (int i = 0; i < keys.Length; i++)
			text.Append("\t\"" + keys[i] + "\": \"" + (fields[i].Name.EndsWith("Url") ? " " + Expected(fields[i], i) + " " : Expected(fields[i], i)) + "\",\n");

		ARData data = new JSONParser().ParseString(text + "}");

		Assert.Equal(116, keys.Length);
		for (int i = 0; i < keys.Length; i++)
			Assert.Equal(Expected(fields[i], i), fields[i].GetValue(data));
	}

	static object Expected(PropertyInfo field, int i)
	{
		if (field.Name.EndsWith("Url"))
			return field.Name == "VideoUrl" ? "https://host/video.mp4" : "http://host:8080/" + field.Name + "?a=1,2";
		if (field.PropertyType == typeof(float))
			return (float)i;
		if (field.PropertyType == typeof(byte))
			return (byte)i;
		if (field.PropertyType == typeof(int))
			return i;
		return "text: " + i + ", more";
	}

	// The error paths that the parser's comments state; unknown keys and lines without a colon are
	// skipped.
	[Fact]
	public void BadValuesThrowAsTheCommentsSay()
	{
		JSONParser parser = new JSONParser();
		Assert.Throws<ArgumentOutOfRangeException>(() => parser.ParseString("{\"video_ScaleX\": 5}"));
		Assert.Throws<FormatException>(() => parser.ParseString("{\"video_ScaleX\": \"\"}"));
		Assert.Throws<OverflowException>(() => parser.ParseString("{\"greenscreen_ColourR\": \"256\"}"));
		Assert.Throws<FormatException>(() => parser.ParseString("{\"button2_ColourA\": \"0.5\"}"));
		Assert.Throws<FormatException>(() => parser.ParseString("{\"model_Version\": \"1.5\"}"));

		ARData data = parser.ParseString("{\"unknown_Key\": \"x\", no colon here, \"target_Name\": \"Poster\"}");
		Assert.Equal("Poster", data.TargetName);
		Assert.Null(parser.ParseString("").TargetType);
	}

	// A period is the decimal separator on a device whose locale uses a comma.
	[Fact]
	public void NumbersReadTheSameInEveryLocale()
	{
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal(1.5f, new JSONParser().ParseString("{\"video_ScaleX\": \"1.5\"}").VideoScaleX);
		}
		finally
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}
}
