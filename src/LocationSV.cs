using System.Globalization;
using UnityEngine;

/// <summary>
/// GPS for the server's location quests. startGetLocationAgain restarts the device's location
/// service and sends the first fix (GlobalService.sendLocation), or the service status when no fix
/// comes (off, failed, or none within TIME_OUT seconds). mockLocation is what the game's Java side
/// answered about mock locations (Main.JavaCheckMockLocation); every location message carries it.
/// </summary>
public class LocationSV : MonoBehaviour
{
	public static sbyte mockLocation = 0;
	private const float TIME_OUT = 20f;
	private static LocationSV me;
	private bool isWaitLocation;
	private float timeWait;

	public static void startGetLocationAgain()
	{
		Input.location.Stop();
		if (!Input.location.isEnabledByUser)
		{
			GlobalService.gI().sendLocationStatus();
			return;
		}
		if (me == null)
		{
			if (Main.main == null)
			{
				return;
			}
			me = Main.main.gameObject.AddComponent<LocationSV>();
		}
		Input.location.Start();
		me.isWaitLocation = true;
		me.timeWait = 0f;
	}

	void Update()
	{
		if (!isWaitLocation)
		{
			return;
		}
		timeWait += Time.deltaTime;
		LocationServiceStatus status = Input.location.status;
		if (status == LocationServiceStatus.Running)
		{
			isWaitLocation = false;
			LocationInfo info = Input.location.lastData;
			GlobalService.gI().sendLocation(info.latitude.ToString(CultureInfo.InvariantCulture), info.longitude.ToString(CultureInfo.InvariantCulture), string.Empty);
			Input.location.Stop();
		}
		else if (status != LocationServiceStatus.Initializing || timeWait > TIME_OUT)
		{
			isWaitLocation = false;
			GlobalService.gI().sendLocationStatus();
			Input.location.Stop();
		}
	}

	/// <summary>
	/// The Java side answers through Main.JavaCheckMockLocation. Elsewhere there is no mock
	/// location to find, and the current value is sent at once.
	/// </summary>
	public static void checkMockLocation()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			GlobalService.gI().sendCheckMockLocation(2, mockLocation);
			return;
		}
		try
		{
			using (AndroidJavaClass cls = new AndroidJavaClass(Canvas.packageName))
			{
				cls.CallStatic("CheckMockLocation");
			}
		}
		catch (System.Exception ex)
		{
			Out.LogError("checkMockLocation ERROR: " + ex.Message);
		}
	}

	public static void removeMockLocation()
	{
		mockLocation = 0;
	}
}
