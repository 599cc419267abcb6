/*
 * Routes log text to the Unity console in the editor and to an in-memory listDebug for viewing on
 * the device. Every entry point first loads its settings once from PlayerPrefs, and
 * saveAdminCommand writes the current flags back.
 */
using UnityEngine;

public class Out {
	public static bool showPCLog = false;
	public static bool showPhoneLog = false;
	public static bool showPhoneLogError = false;
	private static long count;
	
	public static MyVector listDebug = new MyVector();
	
	public static void Log(string text){
		loadAdminCommnad();
		// Console output needs both a non-isBuildUp build and showPCLog, which is true only in the
		// Windows or macOS editor.
		if(!Canvas.isBuildUp){
			if(showPCLog){
				Debug.Log(text);
			}
		}
		
		if(showPhoneLog){
			listDebug.addElement(text);
		}
	}
	
	public static void printLine(string text){
		loadAdminCommnad();
		if(!Canvas.isBuildUp){
			if(showPCLog){
				Debug.Log(text);
			}
		}
	}
	
	public static void printLine2(string text){
		loadAdminCommnad();
		
	}
	public static void LogWarning(string text){
		loadAdminCommnad();
		if(!Canvas.isBuildUp){
			if(showPCLog){
				Debug.LogWarning(text);
			}
		}
		// Warnings and errors are buffered when showPhoneLogError alone is set; plain Log needs
		// showPhoneLog.
		if(showPhoneLog || showPhoneLogError) {
			listDebug.addElement("WARNING: " + text);
		}
	}
	public static void LogError(string text){
		loadAdminCommnad();
		if(!Canvas.isBuildUp){
			if(showPCLog){
				Debug.LogError(text);
			}
		}
		if(showPhoneLog || showPhoneLogError) {
			listDebug.addElement("ERROR: " + text);
		}
	}
	
	public static void logError(System.Exception e){
		loadAdminCommnad();

		if(!Canvas.isBuildUp){
			if(showPCLog){
				Debug.LogError(e.Message+"\n"+e.StackTrace);
			}
		}
		if(showPhoneLog || showPhoneLogError) {
			listDebug.addElement(e.Message+"\n"+e.StackTrace);
		}
	}
	private static bool isLoadAdnimCommand = false;
	/// <summary>
	/// Runs once per process, so later PlayerPrefs changes are not re-read. It also sets
	/// Canvas.isSVTest from the isSVTest pref, and forces it true in the editor or when
	/// Main.EDITOR_MODE is set.
	/// </summary>
	public static void loadAdminCommnad(){
		if(isLoadAdnimCommand)
			return;
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			showPCLog = true;
		} else {
			showPCLog = false;
		}
		// Only the value 1 turns on phone logging; a missing key reads as 0.
		int debugMod = PlayerPrefs.GetInt("debugmode", 0);
		if(debugMod == 1) {
			showPhoneLog = true;
		} else {
			showPhoneLog = false;
		}
		
		int isServerTest = PlayerPrefs.GetInt("isSVTest", 0);
		if(isServerTest == 1) {
			Canvas.isSVTest = true;
		} else {
			Canvas.isSVTest = false;
		}
		
		if(Main.EDITOR_MODE || Application.platform.Equals(RuntimePlatform.WindowsEditor) || Application.platform.Equals(RuntimePlatform.OSXEditor)) {
			Canvas.isSVTest = true;
		}
		
		isLoadAdnimCommand = true;
	}
	
	public static void saveAdminCommand() {
		if(showPhoneLog) {
			PlayerPrefs.SetInt("debugmode", 1);
		} else {
			PlayerPrefs.SetInt("debugmode", 0);
		}
		
		if(Canvas.isSVTest) {
			PlayerPrefs.SetInt("isSVTest", 1);
		} else {
			PlayerPrefs.SetInt("isSVTest", 0);
		}
	}
}
