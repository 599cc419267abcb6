/*
 * Wraps an Android Java plugin object that is created from a wallet element name when the
 * constructor runs.
 */
using UnityEngine;

public class Offerwall : MonoBehaviour
{
	#region Private members

	private AndroidJavaObject aObj;

	#endregion Private members

	#region Constructor
	public Offerwall (string walletElementName)
	{
		aObj = new AndroidJavaObject ("com.vmax.unity.plugin.android.OfferwallPlugin", walletElementName);
	} 
	#endregion Constructor
}
