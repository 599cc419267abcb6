/*
 * Scrolls this object's main texture downward by an eighth every 0.2 seconds and wraps at -1,
 * cycling through eight vertical positions.
 */
using UnityEngine;

public class MusicScriptIn : MonoBehaviour
{
	float deltaOffsetY;
	Vector2 offSetText = Vector2.zero;
	float timeDelay = 0.2f;
	
	// Update is called once per frame
	void Update()
	{
		timeDelay -= Time.deltaTime;
		if (timeDelay < 0) {
			timeDelay = 0.2f;
			deltaOffsetY -= 0.125f;
			if (deltaOffsetY <= -1) {
				deltaOffsetY = 0f;
			}
			transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, deltaOffsetY));
		}
	}
}
