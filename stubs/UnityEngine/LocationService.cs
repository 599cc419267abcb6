// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.Globalization;

namespace UnityEngine
{
	// The device's GPS: off (not enabled by the user; a start fails at once) unless a fix is set:
	// $UNITY_LOCATION as "latitude,longitude", or a test's own. With a fix it is enabled, a start
	// runs at once and lastData is the fix.
	public class LocationService
	{
		public static LocationInfo? fix = parse(Environment.GetEnvironmentVariable("UNITY_LOCATION"));

		public bool isEnabledByUser { get { return fix != null; } }
		public LocationServiceStatus status { get; private set; }

		public void Start()
		{
			status = (fix != null) ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
		}

		public void Stop()
		{
			status = LocationServiceStatus.Stopped;
		}

		public LocationInfo lastData { get { return fix ?? new LocationInfo(); } }

		static LocationInfo? parse(string s)
		{
			string[] p = (s ?? string.Empty).Split(',');
			float lat, lon;
			if (p.Length == 2 && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat) && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
			{
				return new LocationInfo { latitude = lat, longitude = lon };
			}
			return null;
		}
	}
}
