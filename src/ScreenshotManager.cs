/*
 * Captures the screen to a JPEG and passes it to the platform gallery, and loads a picture picked
 * from the gallery into a square texture for the profile or a custom popup. Static flags drive the
 * work. captureScreenshot sets a request that OnGUI runs on its next pass, and Update then polls
 * each frame for the save status, a file still to appear, queued temp files to delete and the
 * gallery WWW load. A gallery pick starts in GetImageFromGallery, and its path arrives through
 * OnPathImageFromGallery or iOS status polling. Call init after Canvas.packageName is set, because
 * Android calls use that value as the Java class name.
 */
using UnityEngine;
using System;
using System.IO;
using UnityPluginForWindowsPhone;

public class ScreenshotManager : MonoBehaviour {
	/// <summary>
	/// Set by captureScreenshot and cleared in OnGUI before capturing, so each request captures at
	/// most once.
	/// </summary>
	public static bool isStartCaptureScreenShot = false;
	/// <summary>
	/// True when the JPEG was not found right after writing; updateScreenshot then waits up to 3
	/// seconds for the file to appear.
	/// </summary>
	public static bool isCaptureScreenshot = false;
	public static Image currentScreenShot;
	
	static string nameScreenShot = string.Empty;
	static string pathScreenShot = string.Empty;
	
	static float timeUpdateScreenshot = 0;
	static float timeDeleteScreenshot = 0;
	
	/// <summary>
	/// Counts polling frames only so that the wait is logged on every 30th frame.
	/// </summary>
	static int paintLog = 0;
	
	/// <summary>
	/// Holds temp file paths that updateScreenshot deletes oldest first, one every 2 seconds.
	/// </summary>
	static MyVector listDeleteScreenShot = new MyVector();
	
	public static bool isSaveScreenshot = false;
	static float timeSaveScreenShot = 0;
	
	public static string statusScreenShot = string.Empty;
	
	/// <summary>
	/// init replaces this with Canvas.packageName before Android plugin calls use it.
	/// </summary>
	static string packgageName = "com.TeaM.AvatarMusik.Main";
	
	public static bool isCaptureProcess = false;
	
	/// <summary>
	/// Read when a gallery load finishes: T_IMAGE_CUSTOM sends the image to CustomInfoTabPopup, and
	/// any other value makes it the uploaded profile image.
	/// </summary>
	public static sbyte type;
	public const sbyte T_PROFILE = 0;
	public const sbyte T_IMAGE_CUSTOM = 1;

	/// <summary>
	/// On WP8, and only when no gallery load is running, this handles a pick left by the native
	/// side. Status "2" means bytes are ready: they are cropped square and uploaded, and a square
	/// wider or taller than 256 is first scaled to 256x256 while one of 200 is kept as is. Any
	/// other status clears the load state. The status is then reset to "0" so the next init does
	/// not handle the same result again.
	/// </summary>
	public static void init () {
		packgageName = Canvas.packageName;
		Out.Log("ScreenshotManager init " + packgageName);
		if (Application.platform == RuntimePlatform.WP8Player && wwwImageFromGallery == null) {
			string status = Class1.GetStatusImageFromGallery();
			if (status == "2") {
				Out.Log("Load ImageFromGallery WP: " + status);
				byte[] data = Class1.GetDataImageFromGallery();
				if (data != null) {
					Image image = Image.createImage(data);
					Texture2D square = Image.CropTextureSquare(image.texture);
					if (square.width > 256 || square.height > 256) {
						ProfileImageManager.myProfileImage = Image.createImage(Image.ScaleTexture(square, 256, 256));
					} else {
						ProfileImageManager.myProfileImage = Image.createImage(square);
					}
					ProfileImageManager.uploadProfileImage(ProfileImageManager.myProfileImage);
				}
			} else {
				startGetImageGallery = false;
				timeGetImg = 0;
				wwwImageFromGallery = null;
				startGetImageGallery = false;
				if (status == "0") {
					Out.Log("ERROR Load ImageFromGallery WP status 0");
				}
			}
			Class1.SetStatusImageFromGallery("0");
		}
	}

	void Start() {
		currentScreenShot = new Image();
	}
	
	void OnGUI() {
		if (isStartCaptureScreenShot) {
			isStartCaptureScreenShot = false;
			StartCaptureScreenshot();
		}
	}
	
	void Update() {
		updateScreenshot();
		// statusScreenShot shows the saved name for 3 seconds after a capture, then the flag
		// clears itself; the timer restarts whenever no save is showing.
		if (isSaveScreenshot) {
			statusScreenShot = "Save screenshot " + nameScreenShot;
			timeSaveScreenShot += Time.deltaTime;
			if (timeSaveScreenShot > 3) {
				timeSaveScreenShot = 0;
				isSaveScreenshot = false;
			}
		} else {
			timeSaveScreenShot = 0;
			statusScreenShot = string.Empty;
		}
		
		updateLoadImageGallery();
	}
	
	/// <summary>
	/// Any of the four flags counts as busy, so a new request is ignored from the moment it is made
	/// until the save status expires.
	/// </summary>
	public static bool isCapturing() {
		if (isCaptureProcess || isStartCaptureScreenShot || isCaptureScreenshot || isSaveScreenshot) {
			return true;
		}
		return false;
	}
	
	public static void captureScreenshot() {
		if (!isCapturing()) {
			isStartCaptureScreenShot = true;
		}
	}
	
	/// <summary>
	/// Reads the whole screen into an RGB24 texture, encodes it as JPEG and keeps it as
	/// currentScreenShot. On WP8 the bytes go to Class1.saveScreenshot and no local file is
	/// written. Elsewhere the file goes to persistentDataPath. If it exists, it is handed to the
	/// iOS plugin or moved into the Android gallery, and its path is queued for deletion. If it is
	/// missing, isCaptureScreenshot starts the polling in updateScreenshot.
	/// </summary>
	static void StartCaptureScreenshot() {
		if (isCaptureScreenshot) {
			return;
		}
		try {
			isCaptureProcess = true;
			string fileName = "AvatarMusik_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" +
				DateTime.Now.Day + "_" + DateTime.Now.Hour + "" + DateTime.Now.Minute + "" + DateTime.Now.Second + ".jpg";
			Out.Log("captureScreenshot " + fileName);
			int width = Screen.width;
			int height = Screen.height;
			Texture2D screenImage = new Texture2D(width, height, TextureFormat.RGB24, false);
			screenImage.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			screenImage.Apply();
			
			byte[] data = screenImage.EncodeToJPG();
		
			currentScreenShot = Image.createImage(screenImage);
			
			isCaptureProcess = false;
			isSaveScreenshot = true;
			if (Application.platform == RuntimePlatform.WP8Player) {
				Out.Log("saveScreenshot WP!");
				Class1.saveScreenshot(data, fileName);
				return;
			}
			string path = Path.Combine(Application.persistentDataPath, fileName);
			nameScreenShot = fileName;
			pathScreenShot = path;
			writeFile(path, data);
			if (File.Exists(path)){ 
				Out.Log("saveScreenshot " + path);
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					iOSPlugins.saveScreenshot(path);
				} else if (Application.platform == RuntimePlatform.Android) {
					refreshGalleryAndroid();
				}
				string pathDelete = path;
				listDeleteScreenShot.addElement(pathDelete);
			} else {
				isCaptureScreenshot = true;
			}
			timeUpdateScreenshot = 0;
			paintLog = 0;
		} catch (Exception ex) {
			isCaptureProcess = false;
			Out.LogError("ERROR captureScreenshot: " + ex.Message);
		}
	}
	
	/// <summary>
	/// The delete queue is served first and runs even when no capture is pending. After that, a
	/// pending file gets 3 seconds to appear. On timeout its path is queued for deletion and the
	/// name and path are cleared. If the file shows up sooner, it goes through the same iOS or
	/// Android steps as an immediate save.
	/// </summary>
	public static void updateScreenshot() {
		if (listDeleteScreenShot.size() > 0) {
			timeDeleteScreenshot += Time.deltaTime;
			if (timeDeleteScreenshot > 2) {
				timeDeleteScreenshot = 0;
				string path = (string)listDeleteScreenShot.elementAt(0);
				Out.Log("DeleteScreenShot ");
				GameData.deleteFile(path);
				listDeleteScreenShot.removeElementAt(0);
			}
		} else {
			timeDeleteScreenshot = 0;
		}
		
		if (!isCaptureScreenshot) {
			return;
		}
		
		timeUpdateScreenshot += Time.deltaTime;
		if (timeUpdateScreenshot > 3) {
			timeUpdateScreenshot = 0;
			isCaptureScreenshot = false;
			string pathDelete = pathScreenShot;
			listDeleteScreenShot.addElement(pathDelete);
			nameScreenShot = string.Empty;
			pathScreenShot = string.Empty;
			paintLog = 0;
			return;
		} else {
			paintLog++;
			if (paintLog % 30 == 0) {
				Out.Log("updateScreenshot ");
			}
		}
		
		try {
			if (File.Exists(pathScreenShot)) {
				Out.Log("saveScreenshot " + nameScreenShot);
				timeUpdateScreenshot = 0;
				isCaptureScreenshot = false;
				paintLog = 0;
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					iOSPlugins.saveScreenshot(pathScreenShot);
				} else if (Application.platform == RuntimePlatform.Android) {
					refreshGalleryAndroid();
				}
				string pathDelete = pathScreenShot;
				listDeleteScreenShot.addElement(pathDelete);
				nameScreenShot = string.Empty;
				pathScreenShot = string.Empty;
			}
		} catch (Exception ex) {
			Out.LogError("ERROR captureScreenshot: " + ex.Message);
		}
	}
	
	/// <summary>
	/// Moves the file named by pathScreenShot and nameScreenShot, so both must be set first. The
	/// Java class supplies the pictures directory, the file moves into an AvatarMusik subfolder,
	/// and GalleryRefresh is called twice: first without arguments, then with the new path.
	/// </summary>
	static void refreshGalleryAndroid() {
		Out.Log("refreshGalleryAndroid");
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(packgageName))
		{
			string imagespath = (string)cls_UnityPlayer.CallStatic<string>("getDirectoryPicture") + "/AvatarMusik/";
			if (!Directory.Exists(imagespath)) {
				Directory.CreateDirectory(imagespath);
			}
			
			File.Move(pathScreenShot, imagespath + nameScreenShot);
			
			cls_UnityPlayer.CallStatic("GalleryRefresh");
			cls_UnityPlayer.CallStatic("GalleryRefresh",imagespath + nameScreenShot);
			
			Out.Log("refreshGalleryAndroid complete! ");
			Out.Log("path: " + imagespath + nameScreenShot);
		}
	}
	
	/// <summary>
	/// Null data writes nothing. If the write throws, any partly written file is deleted so that
	/// later File.Exists checks do not find it.
	/// </summary>
	public static void writeFile (string path,byte[] data) {
		try {
			if(data==null)
				return;
			using(FileStream os=new FileStream(path,FileMode.Create,FileAccess.Write,FileShare.Read)){
				os.Write(data,0,data.Length);
			}
		} catch(Exception ex) {
			Out.LogError("writeFile ERROR!! " + path);
			Out.LogError("Exception: " + ex.Message);
			if (File.Exists(path)) {
				File.Delete(path);
			}
		}
	}
	
	
	static WWW wwwImageFromGallery = null;
	
	/// <summary>
	/// The target type is stored before the native request because updateLoadImageGallery reads it
	/// only when loading ends. On iOS the plugin saves the pick as myProfileImage.jpg, and status
	/// "1" starts polling. A WP8 pick is read later by init.
	/// </summary>
	public static void GetImageFromGallery (sbyte typ) {
		type = typ;
		if (type != T_IMAGE_CUSTOM) {
			InfoPopup.startOK(MyTT.pleaseWait);
		}
		Out.Log("GetImageFromGallery!!!" + packgageName);
		try {
			if (Application.platform == RuntimePlatform.IPhonePlayer ) {
				pathSaveProfileImage = "myProfileImage.jpg";
				string status = iOSPlugins.GetImageFromGallery(pathSaveProfileImage);
				Out.Log("GetImageFromGalleryIOS " + status);
				if (status == "1") {
					startGetImageGallery = true;
				}
			} else if (Application.platform == RuntimePlatform.WP8Player) {
				Class1.GetImageFromGallery();
				Out.Log("GetImageFromGalleryWP");
				Main.isChangeAcc = true;
			} else {
				using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(packgageName))
				{
					cls_UnityPlayer.CallStatic("GetImageFromGallery");
				}
			}
		} catch (Exception ex) {
			Out.LogError("GetImageFromGallery ERROR: " + ex.Message);
		}
	}
	
	static bool startGetImageGallery = false;
	static string pathSaveProfileImage = string.Empty;
	
	public static void OnPathImageFromGallery (string path) {
		Out.Log("setMyAvatar " + path);
		if (path == null || path == string.Empty || path.Length < 10) {
			timeGetImg = 0;
			wwwImageFromGallery = null;
			startGetImageGallery = false;
			return;
		}
		
		wwwImageFromGallery = null;
		
		if (Application.platform == RuntimePlatform.WP8Player) {
			wwwImageFromGallery = new WWW(path);
		} else {
			wwwImageFromGallery = new WWW("file://" + path);
		}
		timeGetImg = 0;
		if (Canvas.currentDialog != CustomInfoTabPopup.gI()) {
			InfoPopup.startOK(MyTT.pleaseWait);
		}
	}
	
	static float timeGetImg = 0;
	
	/// <summary>
	/// While a pick is pending, the request times out after 60 seconds on iOS or 30 elsewhere. With
	/// no load yet, iOS polls the plugin: "0" cancels, and "2" loads the saved file from
	/// persistentDataPath. Because the WWW is then non-null, this polling stops after the first
	/// "2".
	/// </summary>
	public static void updateLoadImageGallery () {
		if (startGetImageGallery) {
			timeGetImg += Time.deltaTime;
			bool isIPhone = Application.platform == RuntimePlatform.IPhonePlayer;
			if ((isIPhone && timeGetImg > 60) || (!isIPhone && timeGetImg > 30)) {
				Out.Log("ERROR Load ImageFromGallery timeout");
				string path = Class1.GetPathImageFromGallery();
				Out.Log("Path: " + path);
				timeGetImg = 0;
				wwwImageFromGallery = null;
				startGetImageGallery = false;
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer && wwwImageFromGallery == null) {
				string status = iOSPlugins.CheckStatusGetImageFromGallery();
				if (status == "0") {
					startGetImageGallery = false;
					Out.Log("ERROR Load ImageFromGallery IOS status 0");
					timeGetImg = 0;
					wwwImageFromGallery = null;
					startGetImageGallery = false;
				} else if (status == "2") {
					string url = Path.Combine(Application.persistentDataPath, pathSaveProfileImage);
					OnPathImageFromGallery(url);
				}
			}
		}
		if (wwwImageFromGallery == null) {
			return;
		}
		
		if (wwwImageFromGallery != null) {
			// A finished load is cropped square; the custom popup gets it unscaled, while a
			// profile image is capped at 256x256. The state is cleared even if the texture is
			// null.
			if (wwwImageFromGallery.isDone) {
				Out.Log("complete Load ImageFromGallery");
				if (wwwImageFromGallery.texture != null) {
					Out.Log("complete Load ImageFromGallery set Texture!");
					
					Texture2D square = Image.CropTextureSquare(wwwImageFromGallery.texture);
					if (type == T_IMAGE_CUSTOM) {
						CustomInfoTabPopup.gI().onLoadImage(square);
					} else {
						if (square.width > 256 || square.height > 256) {
							ProfileImageManager.myProfileImage = Image.createImage(Image.ScaleTexture(square, 256, 256));
						} else {
							ProfileImageManager.myProfileImage = Image.createImage(square);
						}
						ProfileImageManager.uploadProfileImage(ProfileImageManager.myProfileImage);
					}
				}
				wwwImageFromGallery = null;
				timeGetImg = 0;
				startGetImageGallery = false;
			}
			else if (wwwImageFromGallery.error != null)
			{
				Out.Log("ERROR Load ImageFromGallery www error");
				wwwImageFromGallery = null;
				timeGetImg = 0;
				startGetImageGallery = false;
			}
		}
	}
}
