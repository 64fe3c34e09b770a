// Stand-in for the Unity engine's rendering, animation and audio components. Nothing is drawn or
// heard: renderers, colliders, canvases and lights keep their enabled state, materials keep their
// shader and the values set on them by name, Shader.Find finds the shaders declared in the *.shader
// files beside the program, Animator records and prints its triggers and AudioSource prints what
// it plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		Material mMaterial;

		public Material material { get { return mMaterial ??= new Material(); } }
	}

	public class Collider : Behaviour { }

	public class Canvas : Behaviour { }

	public class Light : Behaviour { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Shader shader { get; set; }

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public override string ToString()
		{
			return (shader?.name ?? "no shader") + string.Concat(colors.Select(p => " " + p.Key + "=" + p.Value).Concat(floats.Select(p => " " + p.Key + "=" + p.Value)));
		}
	}

	public class Shader : Object
	{
		// null when no shader of that name is shipped, as the engine returns
		public static Shader Find(string name)
		{
			foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.shader"))
			{
				Match m = Regex.Match(File.ReadAllText(file), "^\\s*Shader\\s+\"([^\"]+)\"", RegexOptions.Multiline);
				if (m.Success && m.Groups[1].Value == name)
					return new Shader { name = name };
			}
			return null;
		}
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	// Named after the downloaded file; it is not decoded.
	public class Texture2D : Texture
	{
		internal Texture2D(string name)
		{
			this.name = name;
		}
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public List<string> triggers { get; } = new List<string>();

		// FNV-1a of the name's characters.
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
				hash = (hash ^ c) * 16777619;
			names[(int)hash] = name;
			return (int)hash;
		}

		public void SetTrigger(int id)
		{
			string trigger = names.GetValueOrDefault(id, id.ToString());
			triggers.Add(trigger);
			Console.WriteLine("Animator on " + name + ": trigger " + trigger);
		}
	}

	public class AudioClip : Object
	{
		readonly WWW download;

		internal AudioClip(WWW download)
		{
			this.download = download;
			name = download.url;
		}

		// true once its download has ended
		public bool isReadyToPlay { get { return download.isDone; } }
	}

	public class AudioSource : Behaviour
	{
		AudioClip mClip;

		// A new clip stops the one that was playing.
		public AudioClip clip
		{
			get { return mClip; }
			set { mClip = value; isPlaying = false; }
		}

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("AudioSource on " + name + ": playing " + clip?.name);
		}
	}
}
