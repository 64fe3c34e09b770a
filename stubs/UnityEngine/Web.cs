// Stand-in for the Unity engine's WWW, WWWForm and AssetBundle. WWW really downloads file:// and
// http:// URLs in the background (a POST when it is given data, sent as a url-encoded form), sets
// error when the download fails, and LoadFromCacheOrDownload keeps one copy per URL and version.
// An asset bundle here is the stand-in's own plain text format, UTF-8, one asset per line:
//     <name> <tag>
// Blank lines and lines starting with # are skipped. Each asset is a GameObject with that name and
// tag, a Renderer and an Animator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();

		readonly Task<byte[]> download;
		AssetBundle mAssetBundle;

		public string url { get; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			Console.WriteLine("WWW " + (postData == null ? "GET " : "POST ") + url);
			download = Fetch(url, postData);
		}

		WWW(string url, int version)
		{
			this.url = url;
			string key = url + "#" + version;
			Console.WriteLine("WWW " + (cache.ContainsKey(key) ? "cached " : "GET ") + url + " version " + version);
			download = cache.TryGetValue(key, out byte[] kept) ? Task.FromResult(kept) : Keep(key, Fetch(url, null));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, version);
		}

		public bool isDone { get { return download.IsCompleted; } }

		public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }

		public string text { get { return Encoding.UTF8.GetString(Bytes); } }

		public Texture2D texture { get { return new Texture2D(Path.GetFileName(url)); } }

		public AssetBundle assetBundle { get { return mAssetBundle ??= new AssetBundle(text); } }

		public AudioClip GetAudioClip()
		{
			return new AudioClip(this);
		}

		byte[] Bytes { get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; } }

		static async Task<byte[]> Fetch(string url, byte[] postData)
		{
			Uri uri = new Uri(url);
			if (uri.IsFile)
				return await File.ReadAllBytesAsync(uri.LocalPath);
			ByteArrayContent form = postData == null ? null : new ByteArrayContent(postData);
			if (form != null)
				form.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			HttpResponseMessage response = form == null ? await http.GetAsync(uri) : await http.PostAsync(uri, form);
			if (!response.IsSuccessStatusCode)
				throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
			return await response.Content.ReadAsByteArrayAsync();
		}

		static async Task<byte[]> Keep(string key, Task<byte[]> fetch)
		{
			byte[] data = await fetch;
			lock (cache)
				cache[key] = data;
			return data;
		}
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

		internal AssetBundle(string text)
		{
			foreach (string[] words in text.Split('\n').Select(l => l.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0 && !w[0].StartsWith("#")))
				assets[words[0]] = new GameObject(words[0], false, new[] { typeof(Renderer), typeof(Animator) }) { tag = words.Length > 1 ? words[1] : "Untagged" };
		}

		public Object LoadAsset(string name)
		{
			return assets.GetValueOrDefault(name);
		}

		// Assets already instantiated stay in the scene either way.
		public void Unload(bool unloadAllLoadedObjects)
		{
			assets.Clear();
			Console.WriteLine("AssetBundle unloaded");
		}
	}
}
