using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// HTTP requests through WWW; update() (every frame) hands each finished one to its handler on
/// the main thread.
/// </summary>
public class Net
{
	private class Request
	{
		public WWW www;

		public HTTPHandler handler;
	}

	/// <summary>
	/// Keeps the answer of a server's status link in its InfoSV.
	/// </summary>
	private class StatusHandler : HTTPHandler
	{
		private InfoSV info;

		public StatusHandler(InfoSV info)
		{
			this.info = info;
		}

		public override void onOK(string text)
		{
			info.status = text.Trim();
		}

		public override void onFail(string error)
		{
			Out.Log("status " + info.linkStatus + " fail: " + error);
		}
	}

	private static List<Request> requests = new List<Request>();

	public static void connectHTTP(string url, HTTPHandler handler)
	{
		Request r = new Request();
		r.www = new WWW(url);
		r.handler = handler;
		requests.Add(r);
	}

	/// <summary>
	/// Asks the status link of a server of the list: index -10 is the data server
	/// (DownloadScr.InfoSVDownload), any other index an entry of DownloadScr.listSV.
	/// </summary>
	public static void connectStatusSV(int index, string link)
	{
		InfoSV info = (index == -10) ? DownloadScr.InfoSVDownload : (InfoSV)DownloadScr.listSV.elementAt(index);
		if (link != string.Empty)
		{
			connectHTTP(link, new StatusHandler(info));
		}
	}

	public static void update()
	{
		List<Request> done = requests.FindAll((Request r) => r.www.isDone);
		foreach (Request r in done)
		{
			requests.Remove(r);
			if (string.IsNullOrEmpty(r.www.error))
			{
				r.handler.onOK(Encoding.UTF8.GetString(r.www.bytes));
			}
			else
			{
				r.handler.onFail(r.www.error);
			}
		}
	}
}
