/*
 * Uses the same easing swing, but X is always picked from -30 to -11, so the light tilts only one
 * way. Outside show time the grandchild light gets a fixed translucent blue.
 */
using UnityEngine;

public class RotateLightBadBoy : MonoBehaviour {
	GameObject child;
	float rotateSpeed = 0.025f;
	float rotateAngle = 30;
	Material lightMat;
	Vector3 curRotate;
	Vector3 nextRotate;
	float distance;
	float TimeChangeColor;
	// Use this for initialization
	void Start () {
		child = gameObject.transform.GetChild(0).GetChild(0).gameObject;
		nextRotate = new Vector3(Random.Range(-30,-10),Random.Range(-30,30),0);
		curRotate = Vector3.zero;

	}
	
	// Update is called once per frame
	void Update () {
		// At 0.2 in show time, a 40-degree gap shrinks to 32, then 25.6, over successive frames.
		curRotate = Vector3.Lerp(curRotate,nextRotate,rotateSpeed);
		gameObject.transform.localEulerAngles = curRotate;
		distance = (nextRotate - curRotate).magnitude;
		if(distance <= 1f){
			// Only the Y range follows rotateAngle (±30 normally, ±70 in show time). The integer X
			// range excludes its maximum, so -10 itself is never chosen.
			nextRotate = new Vector3(Random.Range(-30,-10),Random.Range(-rotateAngle,rotateAngle),0);
		}
		if(DanceScr.isShowTime){
			rotateAngle = 70;
			rotateSpeed = 0.2f;
			TimeChangeColor ++;
			if(TimeChangeColor > 5f){
				TimeChangeColor = 0;
				float randomR = Random.Range(0,100);
				randomR /= 100;
				float randomG = Random.Range(0,100);
				randomG /= 100;
				float randomB = Random.Range(0,100);
				randomB /= 100;
                child.renderer.material.color = new Color(randomR, randomG, randomB, 1);
            }
		}else{
			rotateAngle = 30;
			rotateSpeed = 0.025f;
			TimeChangeColor = 0;
			child.renderer.material.color = new Color(0.16f,0.385f,0.75f,0.27f);
		}
	}
}
