using UnityEngine;

/// <summary>
/// Side-by-side VR view: the main camera draws the left half and a second camera, a child of it
/// moved right by the eye offset, draws the right half. Screens halve touch x while VRmode is on.
/// </summary>
public class VRcam
{
	public static bool VRmode = false;
	private static GameObject rightEye;

	/// <summary>
	/// Toggles the mode; offset is the distance between the eyes.
	/// </summary>
	public static void changeVRmode(float offset)
	{
		Camera cam = Camera.main;
		VRmode = !VRmode;
		if (rightEye != null)
		{
			Object.Destroy(rightEye);
			rightEye = null;
		}
		if (!VRmode)
		{
			cam.rect = new Rect(0f, 0f, 1f, 1f);
			return;
		}
		rightEye = new GameObject("VRcamRight");
		Camera right = rightEye.AddComponent<Camera>();
		right.CopyFrom(cam);
		rightEye.transform.parent = cam.transform;
		rightEye.transform.localPosition = new Vector3(offset, 0f, 0f);
		rightEye.transform.localRotation = Quaternion.identity;
		cam.rect = new Rect(0f, 0f, 0.5f, 1f);
		right.rect = new Rect(0.5f, 0f, 0.5f, 1f);
	}
}
