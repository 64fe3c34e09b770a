// Stand-in for the video plug-in's player component: it keeps and prints the state a video player
// would have (the loaded URL, looping, whether it holds a video texture); it decodes and shows
// nothing.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public string LoadedUrl { get; private set; }
	public bool Loop { get; private set; }
	public bool HasVideoTexture { get; private set; }

	public void Load(string strFileName)
	{
		LoadedUrl = strFileName;
		HasVideoTexture = true;
		Console.WriteLine("MediaPlayerCtrl: load " + strFileName);
	}

	public void UnLoad()
	{
		Console.WriteLine("MediaPlayerCtrl: unload " + LoadedUrl);
		LoadedUrl = null;
	}

	public void DeleteVideoTexture()
	{
		HasVideoTexture = false;
		Console.WriteLine("MediaPlayerCtrl: video texture deleted");
	}

	public void EnableLoop()
	{
		Loop = true;
		Console.WriteLine("MediaPlayerCtrl: loop on");
	}

	public void DisableLoop()
	{
		Loop = false;
		Console.WriteLine("MediaPlayerCtrl: loop off");
	}
}
