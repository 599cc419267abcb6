/*
 * Drives an Android Java reward-video plugin from C#. The constructor creates the Java object from
 * a wallet element name, and each setter forwards a call with the same name, plus any argument, to
 * that object, so the constructor must run before any setter is used.
 */
using UnityEngine;

public class RewardVideo : MonoBehaviour
{
	#region Private Members

	/// <summary>
	/// This stays null until the constructor runs, so any setter called before that throws a
	/// NullReferenceException.
	/// </summary>
	private AndroidJavaObject aObj;

	#endregion Private members

	#region Constructor
	public RewardVideo (string walletElementName)
	{
		aObj = new AndroidJavaObject ("com.vmax.unity.plugin.android.RewardVideoPlugin", walletElementName);
	} 

	public void setDelegate ()
	{
		aObj.Call ("setDelegate");
	}

	public void setCallbackHandlerName (string callbackHandlerName)
	{
		aObj.Call ("setCallbackHandlerName", callbackHandlerName);
	}

	public void setPrePopupEnabled (bool enabled)
	{
		aObj.Call ("setPrePopupEnabled", enabled);
	}

	public void setPostPopupEnabled (bool enabled)
	{
		aObj.Call ("setPostPopupEnabled", enabled);
	}

	public void setNoFillPopupEnabled (bool enabled)
	{
		aObj.Call ("setNoFillPopupEnabled", enabled);
	}

	public void setImpressionCapPopupEnabled (bool enabled)
	{
		aObj.Call ("setImpressionCapPopupEnabled", enabled);
	}

	public void setAdInterruptedPopup (bool enabled)
	{
		aObj.Call ("setAdInterruptedPopup", enabled);
	}

	#endregion Constructor
}
