// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;

namespace UnityEngine
{
	// A perspective camera over rect (a part of the screen from 0 to 1); projects points but
	// renders nothing.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.live)
				{
					if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
						{
							return c;
						}
					}
				}
				return null;
			}
		}

		public Light light { get { return GetComponent<Light>(); } }

		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView;
			nearClipPlane = other.nearClipPlane;
			farClipPlane = other.farClipPlane;
			rect = other.rect;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		float pw { get { return rect.width * Screen.width; } }
		float ph { get { return rect.height * Screen.height; } }

		// Screen pixels from the bottom-left corner; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (v.z == 0f)
			{
				return new Vector3(0f, 0f, 0f);
			}
			float nx = v.x / (v.z * tanHalf * pw / ph);
			float ny = v.y / (v.z * tanHalf);
			return new Vector3(rect.x * Screen.width + (nx + 1f) / 2f * pw, rect.y * Screen.height + (ny + 1f) / 2f * ph, v.z);
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float nx = (pos.x - rect.x * Screen.width) / pw * 2f - 1f;
			float ny = (pos.y - rect.y * Screen.height) / ph * 2f - 1f;
			Vector3 d = new Vector3(nx * tanHalf * pw / ph, ny * tanHalf, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
