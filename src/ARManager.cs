using UnityEngine;

/// <summary>
/// AR view state: while isLoadAR is on, the map is not loaded and camera gestures turn and scale
/// the tracked object (the avatar shown over the camera picture) instead of the camera.
/// </summary>
public class ARManager
{
	public static bool isLoadAR = false;
	public static GameObject trackingObj;

	/// <summary>
	/// value is CameraPlayer's pinch amount (tenths); the scale stays within 0.2..5.
	/// </summary>
	public static void scaleTrackingObj(float value)
	{
		if (trackingObj == null)
		{
			return;
		}
		float s = Mathf.Clamp(trackingObj.transform.localScale.x * (1f + value / 1000f), 0.2f, 5f);
		trackingObj.transform.localScale = new Vector3(s, s, s);
	}

	public static void rotateTrackingObj(float angle)
	{
		if (trackingObj == null)
		{
			return;
		}
		trackingObj.transform.eulerAngles += new Vector3(0f, angle, 0f);
	}
}
