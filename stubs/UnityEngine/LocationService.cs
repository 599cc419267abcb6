// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// No GPS: never enabled, never running.
	public class LocationService
	{
		public bool isEnabledByUser { get { return false; } }
		public LocationServiceStatus status { get; private set; }
		// No GPS to start: it fails at once.
		public void Start()
		{
			status = LocationServiceStatus.Failed;
		}

		public void Stop()
		{
			status = LocationServiceStatus.Stopped;
		}

		public LocationInfo lastData { get { return new LocationInfo(); } }
	}
}
