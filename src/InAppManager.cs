using System;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Store purchases. The game's Java side runs the store and reports each purchase to
/// Main.JavaCompletePurchase with the store's purchase record (JSON with productId, purchaseToken
/// and purchaseState, 0 meaning paid). Only a paid purchase goes to the server
/// (GlobalService.purchaseProduct), at once when logged in, else from update once logged in. The
/// server credits it and answers -66, and consumeProduct then lets the store consume it so that
/// it can be bought again.
/// </summary>
public class InAppManager
{
	public static bool isInit = false;
	/// <summary>Paid purchases not yet sent: {productId, token}.</summary>
	public static MyVector listPurchase = new MyVector();
	/// <summary>Sent purchases waiting for the server's -66.</summary>
	public static MyVector listWaitConsume = new MyVector();

	/// <summary>
	/// Called after login. The store then reports the purchases it holds unconsumed.
	/// </summary>
	public static void init()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;
		callJava("InitInApp");
	}

	/// <summary>
	/// Starts the store purchase of productId; the store answers with JavaCompletePurchase.
	/// </summary>
	public static void buyProduct(string productId)
	{
		InfoPopup.gI().start(MyTT.KiemTraMuaHangTrongStore, null);
		callJava("BuyProduct", productId);
	}

	public static void JavaCompletePurchase(string data)
	{
		// The store answered: the check started by buyProduct is over.
		InfoPopup.endWaitTime();
		string productId = null;
		string token = null;
		int state = -1;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(data))
			{
				JsonElement root = doc.RootElement;
				productId = root.GetProperty("productId").GetString();
				token = root.GetProperty("purchaseToken").GetString();
				state = root.GetProperty("purchaseState").GetInt32();
			}
		}
		catch (Exception)
		{
			Out.LogError("JavaCompletePurchase bad data: " + data);
			return;
		}
		if (state != 0 || string.IsNullOrEmpty(productId) || string.IsNullOrEmpty(token))
		{
			Out.Log("JavaCompletePurchase not paid: " + productId + " state " + state);
			return;
		}
		listPurchase.addElement(new string[] { productId, token });
		update();
	}

	public static void update()
	{
		if (Canvas.avatar == null)
		{
			return;
		}
		while (listPurchase.size() > 0)
		{
			string[] p = (string[])listPurchase.elementAt(0);
			listPurchase.removeElementAt(0);
			GlobalService.gI().purchaseProduct(p[0], p[1]);
			listWaitConsume.addElement(p);
		}
	}

	/// <summary>
	/// info is the server's note on the credited purchase and goes to the store with it.
	/// </summary>
	public static void consumeProduct(string productId, string info)
	{
		for (int i = 0; i < listWaitConsume.size(); i++)
		{
			string[] p = (string[])listWaitConsume.elementAt(i);
			if (p[0] == productId)
			{
				listWaitConsume.removeElementAt(i);
				callJava("ConsumeProduct", productId, p[1], info);
				return;
			}
		}
		Out.Log("consumeProduct: no purchase of " + productId);
	}

	private static void callJava(string method, params object[] args)
	{
		try
		{
			using (AndroidJavaClass cls = new AndroidJavaClass(Canvas.packageName))
			{
				cls.CallStatic(method, args);
			}
		}
		catch (Exception ex)
		{
			Out.LogError("InAppManager " + method + " ERROR: " + ex.Message);
		}
	}
}
