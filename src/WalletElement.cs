/*
 * Connects C# to an Android Java wallet plugin. The constructor creates the Java object for one
 * wallet element name and also stores that name, and each method forwards a call with the same
 * name, plus any argument, to that object.
 */
using UnityEngine;

public class WalletElement : MonoBehaviour
{
	#region Private members

	private AndroidJavaObject aObj;
	private string walletElement;

	#endregion Private members

	#region Constructor
	public WalletElement (string walletElement)
	{
		aObj = new AndroidJavaObject ("com.vmax.unity.plugin.android.WalletElementPlugin", walletElement);
		this.walletElement = walletElement;
	}

	public void setWalletListener ()
	{
		aObj.Call ("setWalletListener");
	}

	public void setCallbackHandlerName (string callbackHandlerName)
	{
		aObj.Call ("setCallbackHandlerName", callbackHandlerName);
	}

	/// <summary>
	/// Any value the Java method returns is dropped, because the non-generic Call returns nothing
	/// and this method returns void.
	/// </summary>
	public void getTotalVirtualCurrency ()
	{
		aObj.Call ("getTotalVirtualCurrency");
	}

	/// <summary>
	/// The amount is passed through as the given string, without being parsed or checked on the C#
	/// side.
	/// </summary>
	public void awardVirtualCurrency (string currency)
	{
		aObj.Call ("awardVirtualCurrency", currency);
	}

	public void spendVirtualCurrency (string currency)
	{
		aObj.Call ("spendVirtualCurrency", currency);
	}

	public void setCurrencyIcon (string drawableIconName)
	{
		aObj.Call ("setCurrencyIcon", drawableIconName);
	}
	#endregion Constructor
}
