/*
 * Scrolls both child LED textures rightward every 0.1 seconds. During show time it also tints both
 * with the same random colour every six frames. Outside show time it resets their _TintColor to
 * mid grey at half alpha on every frame.
 */
using UnityEngine;

public class LedLightKpop : MonoBehaviour
{
	GameObject led1, led2;
	bool isSwitch;
	bool isLed1Bright = false;
	Vector2 led1Bright, led2Bright;
	float timeDelay = 1f;
	private float TimeChangeColor;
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
		timeDelay -= Time.deltaTime;
		if (timeDelay < 0) {
			timeDelay = 0.1f;
			led1Bright += new Vector2(speedRun, 0);
			// Both offsets move in the same direction and wrap back to 0 once they reach 1.
			led2Bright += new Vector2(speedRun, 0);
			if (led1Bright.x >= 1f) {
				led1Bright.x = 0f;
			}
			if (led2Bright.x >= 1f) {
				led2Bright.x = 0f;
			}
			led1.renderer.material.SetTextureOffset("_MainTex", led1Bright);
			led2.renderer.material.SetTextureOffset("_MainTex", led2Bright);
		}
		if (DanceScr.isShowTime) {
			speedRun = 0.125f;
			// TimeChangeColor counts frames, not seconds: it climbs 1 to 6 and the colour changes
			// on the frame it exceeds 5.
			TimeChangeColor++;
			if (TimeChangeColor > 5) {
				TimeChangeColor = 0;
				// The integer Range(0,100) returns 0 to 99, so each channel ends up in 0 to 0.99
				// after dividing by 100.
				float randomR = UnityEngine.Random.Range(0, 100);
				randomR /= 100;
				float randomG = UnityEngine.Random.Range(0, 100);
				randomG /= 100;
				float randomB = UnityEngine.Random.Range(0, 100);
				randomB /= 100;
				led1.renderer.material.SetColor("_TintColor", new Color(randomR, randomG, randomB, 1));
                led2.renderer.material.SetColor("_TintColor", new Color(randomR, randomG, randomB, 1));
            }
		} else {
			speedRun = 0.0625f;
			TimeChangeColor = 0;
			led1.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			led2.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		}
	}
}
