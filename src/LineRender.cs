using UnityEngine;

/// <summary>
/// The light line under a dancer, added to the dancer's model while the round loads. It is made
/// hidden and shown by EnableLine once the dancers are loaded.
/// </summary>
public class LineRender : MonoBehaviour
{
	private GameObject lineObj;

	public void EnableLine()
	{
		if (lineObj == null)
		{
			lineObj = Main.loadmap("Particle/lineDance");
			if (lineObj == null)
			{
				return;
			}
			lineObj.transform.parent = transform;
			lineObj.transform.localPosition = Vector3.zero;
		}
		lineObj.SetActive(true);
	}

	public void DetroyLineRender()
	{
		if (lineObj != null)
		{
			Destroy(lineObj);
			lineObj = null;
		}
	}
}
