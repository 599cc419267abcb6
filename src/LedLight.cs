/*
 * Scrolls the main textures of child objects led_01 and led_02 in opposite horizontal directions,
 * one step every 0.1 seconds, and doubles the step size while DanceScr.isShowTime is set.
 */
using UnityEngine;

public class LedLight : MonoBehaviour
{
	GameObject led1, led2;
	bool isSwitch;
	bool isLed1Bright = false;
	Vector2 led1Bright, led2Bright;
	float timeDelay = 1f;
	float speedRun = 0.0625f;
	// Use this for initialization
	void Start()
	{
		led1 = transform.FindChild("led_01").gameObject;
		led2 = transform.FindChild("led_02").gameObject;
		led1Bright = new Vector2(0.5f, 0);
		led2Bright = new Vector2(-0.1875f, 0);
		led1Bright = new Vector2(0, 0);
		led2Bright = new Vector2(0, 0);
	}
	
	// Update is called once per frame
	void Update()
	{
		// The first step waits out the initial one second. After that, steps are 0.1 s apart, so
		// at 0.0625 per step an offset wraps after 16 steps, about 1.6 s.
		timeDelay -= Time.deltaTime;
		if (timeDelay < 0) {
			timeDelay = 0.1f;
			led1Bright += new Vector2(speedRun, 0);
			led2Bright -= new Vector2(speedRun, 0);
			if (led1Bright.x >= 1f) {
				led1Bright.x = 0f;
			}
			if (led2Bright.x <= -1f) {
				led2Bright.x = 0f;
			}
			led1.renderer.material.SetTextureOffset("_MainTex", led1Bright);
			led2.renderer.material.SetTextureOffset("_MainTex", led2Bright);
		}
		if (DanceScr.isShowTime) {
			speedRun = 0.125f;
		} else {
			speedRun = 0.0625f;
		}
	}
}
