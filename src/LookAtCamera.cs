using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	public Camera myCamera;
	public bool changeOnlyY = true;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (myCamera == null)
			return;
		Vector3 angle = myCamera.transform.eulerAngles;

		// Only the camera's yaw is copied, so the object stays upright while turning with the
		// view.
		if (changeOnlyY)
		{
			angle.x = angle.z = 0;
		}
		transform.eulerAngles = angle;
	}

	public void setInfo(Camera cam, bool changeY)
	{
		myCamera = cam;
		changeOnlyY = changeY;
	}
}
