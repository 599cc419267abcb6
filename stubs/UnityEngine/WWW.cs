// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	// A real HTTP GET (or a file read for file:// and plain paths) on a background task; poll
	// isDone. With serverOverride set, the scheme, host and port of every http(s) URL are replaced
	// by it, so no request reaches the address written in the game.
	public class WWW
	{
		public static string serverOverride;
		static readonly HttpClient client = new HttpClient();

		readonly Task task;
		byte[] data;
		string err;
		Texture2D tex;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = redirect(url);
			task = fetch(this.url);
		}

		static string redirect(string url)
		{
			Uri u;
			if (string.IsNullOrEmpty(serverOverride) || !Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https"))
			{
				return url;
			}
			return serverOverride.TrimEnd('/') + u.PathAndQuery;
		}

		async Task fetch(string address)
		{
			try
			{
				Uri u;
				if (!Uri.TryCreate(address, UriKind.Absolute, out u) || u.IsFile)
				{
					data = await File.ReadAllBytesAsync(u != null ? u.LocalPath : address);
					return;
				}
				using (HttpResponseMessage r = await client.GetAsync(u))
				{
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode)
					{
						err = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				err = e.GetBaseException().Message;
				data = new byte[0];
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				if (tex == null)
				{
					tex = new Texture2D(2, 2) { name = url };
					tex.LoadImage(bytes);
				}
				return tex;
			}
		}
	}
}
