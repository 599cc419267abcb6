/*
 * Downloads video files into the persistent data folder and plays them, either full screen through
 * Handheld or as in-scene players tracked by ID in listVideo. Played files are named savePath +
 * name + ".partical" and checked with Canvas.gamedata.checkPartData under the VIDEO type; a
 * missing file is passed to removeVersionMissingBundle and nothing plays. Each VideoInfo owns one
 * scene object and its asset, and DeleteData releases both.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Collections;
using System.IO;

public class VideoManager : MonoBehaviour
{
    public static VideoManager me;

    private static Color bgColor = Color.black;
    private static FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Full;
    private static FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFill;
    private static string savePath = Application.persistentDataPath + "/";
	public static MyVector listVideo = new MyVector ();
	// Videos are kept as particle data files (savePath + name + ".partical"); PlayVideo3D's type codes.
	public const sbyte VIDEO = DownloadData.TYPE_PARTICLE, ADD_VIDEO = 0, REMOVE_VIDEO = 1;


	/// <summary>
	/// Creates a host game object on first use; Start also registers an instance placed in a scene.
	/// </summary>
	public static VideoManager gI(){
		if (me == null){
			me = new GameObject("VideoManager").AddComponent<VideoManager>();
		}
		return me;
	}

	void Start()
	{
        me = this;
    }

    public void DownloadVideo(string link, string nameSave)
    {
        StartCoroutine(DownloadVideoIE(link, nameSave));
    }

    IEnumerator DownloadVideoIE(string link, string nameSave)
    {
        string basePath = Path.GetFullPath(savePath);
        string filePath = Path.GetFullPath(savePath + nameSave);
        // The name is resolved against the save folder and rejected unless the result lies inside
        // it and is longer than it: "../x" escapes the folder and an empty name resolves to the
        // folder itself, so both return here.
        if (!filePath.StartsWith(basePath, StringComparison.Ordinal) || filePath.Length <= basePath.Length)
        {
            Out.Log("VideoManager DownloadVideo invalid name: " + nameSave);
            yield break;
        }

        WWW www = new WWW(link);
        yield return www;

        // Nothing is written, and nothing is logged, when the request fails; a successful download
        // overwrites any file of that name.
        if (www != null && www.isDone && www.error == null)
        {
            FileStream fsteam = new FileStream(filePath, FileMode.Create);
            fsteam.Write(www.bytes, 0, www.bytes.Length);
            fsteam.Close();
            Out.Log("VideoManager DownloadVideo complete: " + savePath + nameSave);
        }
    }

    public static void PlayVideoFullScreen(sbyte type, string name)
	{
		Out.Log ("VideoManager PlayVideo " + name);
		if (!Canvas.gamedata.checkPartData (name, VIDEO)) {
			Canvas.gamedata.removeVersionMissingBundle(VIDEO, name);
			return;
		}

        // The name is checked by checkPartData first, then expanded to the on-disk path, so
        // callers pass the bare name.
        name = savePath + name + ".partical";
        try
        {
            Handheld.PlayFullScreenMovie(name, bgColor, controlMode, scalingMode);
        }
        catch(Exception e)
        {
            Out.Log("VideoManager ERROR " + e.Message);
        }
    }
    public static void PlayLocalVideo(string name, bool isLocal)
    {
        Out.Log("VideoManager PlayLocalVideo " + name);
        Handheld.PlayFullScreenMovie(name, bgColor, controlMode, scalingMode);
    }

	public static void PlayVideo3D(sbyte type, short ID, string name, float volume, float w, float h, Vector3 angle, Vector3 pos)
	{
		Out.Log ("VideoManager PlayVideo3D " + type + " " + ID + " " + name + " " + volume + " " + pos);
		// The passed position and angle are replaced: the video sits 25 units above the avatar and
		// 10 units along negative z, and the angle becomes zero.
		pos = Canvas.avatar.transform.position + new Vector3 (0, 25, -10);
		angle = Vector3.zero;
		// At most one entry per ID is handled, since every match returns, so removing at i cannot
		// skip elements.
		for (int i = 0; i < listVideo.size (); i++) {
			VideoInfo video = (VideoInfo)listVideo.elementAt (i);
			if (video.ID == ID) {
				if (type == REMOVE_VIDEO) {
					video.DeleteData ();
					listVideo.removeElementAt (i);
				}else if(type == ADD_VIDEO && video.objVideo != null)
				{
					video.objVideo.transform.position = pos;
					if (angle != Vector3.zero) {
						video.objVideo.transform.eulerAngles = angle;
					}
                    // Scale is applied only when both sizes are nonzero; z scale is set to 0,
                    // flattening the object.
                    if(w != 0 && h != 0)
					    video.objVideo.transform.localScale = new Vector3(w, h, 0);

                    // A new name is checked before it is used, then loaded into the existing
                    // player at once with looping on.
                    if (name != video.name)
                    {
                        if (!Canvas.gamedata.checkPartData(name, VIDEO))
                        {
                            Canvas.gamedata.removeVersionMissingBundle(VIDEO, name);
                            return;
                        }
                        video.name = name;
                        video.objVideo.name = "objVideo_" + name;
                        MediaPlayerCtrl mpc = video.objVideo.GetComponentInChildren<MediaPlayerCtrl>();
                        if (mpc != null)
                        {
                            name = "file://" + savePath + name + ".partical";
                            mpc.m_fVolume = volume;
                            mpc.m_strFileName = name;
                            mpc.m_bLoop = true;
                            mpc.Load(name);
                        }
                    }
				}
				return;
			}
		}
		// Removing an ID that isn't listed does nothing; any type other than REMOVE_VIDEO creates
		// a new entry.
		if (type == REMOVE_VIDEO) {
			return;
		}
		if (!Canvas.gamedata.checkPartData (name, VIDEO)) {
			Canvas.gamedata.removeVersionMissingBundle(VIDEO, name);
			return;
		}
		VideoInfo info = new VideoInfo ();
		info.ID = ID;
		info.name = name;
		// The entry is added even when the prefab fails to load. A later ADD_VIDEO for this ID
		// then finds objVideo null and only returns.
		info.objVideo = Main.loadmap ("VideoPlayer/VideoObj");
		if (info.objVideo != null)
		{
			info.objVideo.name = "objVideo_" + name;
			info.objVideo.transform.position = pos;
			if (angle != Vector3.zero) {
				info.objVideo.transform.eulerAngles = angle;
			}
			if (w !=0 && h !=0) {
				info.objVideo.transform.localScale = new Vector3(w, h, 0);

			}

            // Sets the file URL, volume and looping on the player; unlike the rename path, Load is
            // not called here.
            MediaPlayerCtrl mpc = info.objVideo.GetComponentInChildren<MediaPlayerCtrl>();
            if (mpc != null)
            {
                name = "file://" + savePath + name + ".partical";
                mpc.m_fVolume = volume;
                mpc.m_strFileName = name;
                mpc.m_bLoop = true;
            }
		}
		listVideo.addElement (info);
	}
	
	void Update()
	{

    }

	/// <summary>
	/// Releases each entry's object and asset before emptying the list.
	/// </summary>
	public static void ClearData()
	{
		for (int i = 0; i < listVideo.size (); i++) {
			VideoInfo video = (VideoInfo)listVideo.elementAt (i);
			video.DeleteData();
		}
		listVideo.removeAllElements ();
	}
}

class  VideoInfo {
	public short ID;
	public GameObject objVideo;
	public string name = string.Empty;
	
	public VideoInfo(){
	}
	
	/// <summary>
	/// Destroys the scene object and deletes the bundle asset under VIDEO; an entry whose name is
	/// empty keeps its asset.
	/// </summary>
	public void DeleteData(){
		if (objVideo != null) {
			UnityEngine.Object.Destroy (objVideo);
		}
		objVideo = null;
		if (name != string.Empty) {
			LoadAssetFromBundle.main.DeleteAsset(VideoManager.VIDEO, name);
		}
	}
}
