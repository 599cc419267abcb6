using UnityEngine;

/// <summary>
/// Turns the camera it is added to with the device gyroscope. CameraPlayer stops aiming the camera
/// while isEnable is on; setting isDestroy removes the component on its next Update.
/// CalibrateYAngle makes initialYAngle the yaw that the current attitude maps to.
/// </summary>
public class GyroCamera : MonoBehaviour
{
	public static bool isEnable = false;
	public static bool isDestroy = false;
	public static float initialYAngle = 0f;
	private static float appliedGyroYAngle = 0f;
	private static float calibrationYAngle = 0f;

	void Start()
	{
		Input.gyro.enabled = true;
		isEnable = true;
		isDestroy = false;
		initialYAngle = transform.eulerAngles.y;
		applyGyroRotation();
		CalibrateYAngle();
	}

	void Update()
	{
		if (isDestroy)
		{
			isDestroy = false;
			isEnable = false;
			Input.gyro.enabled = false;
			Destroy(this);
			return;
		}
		applyGyroRotation();
		transform.rotation = Quaternion.Euler(0f, -calibrationYAngle, 0f) * transform.rotation;
	}

	public static void CalibrateYAngle()
	{
		calibrationYAngle = appliedGyroYAngle - initialYAngle;
	}

	/// <summary>
	/// The gyro's right-handed attitude turned into Unity's left-handed frame, device upright.
	/// </summary>
	private void applyGyroRotation()
	{
		Quaternion q = Input.gyro.attitude;
		transform.rotation = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(q.x, q.y, -q.z, -q.w);
		appliedGyroYAngle = transform.eulerAngles.y;
	}
}
