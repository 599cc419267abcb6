using UnityEngine;

/// <summary>
/// The pinch zoom of the main camera: Canvas sets zoom (distance from the avatar, 50..250) and
/// posTo (the camera spot that distance back along the view), and update glides the camera there.
/// </summary>
public class MyCamera
{
	public static MyCamera me;
	public static Transform transform;
	public static float zoom = 100;
	public static Vector3 posTo = Vector3.zero;

	/// <summary>
	/// Moves a fifth of the way each frame; posTo returns to zero once reached.
	/// </summary>
	public void update()
	{
		if (transform == null || posTo == Vector3.zero)
		{
			return;
		}
		transform.position = Vector3.Lerp(transform.position, posTo, 0.2f);
		if (Vector3.Distance(transform.position, posTo) < 0.5f)
		{
			transform.position = posTo;
			posTo = Vector3.zero;
		}
	}
}
