/*
 * Swings this object toward random local X/Y angles by easing. Once within one degree of the
 * target, it picks a new one within ±rotateAngle. Show time widens that range to 70, speeds the
 * easing and flashes random colours on the grandchild light.
 */
using UnityEngine;

public class RotateLight : MonoBehaviour {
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
		nextRotate = new Vector3(Random.Range(-30,30),Random.Range(-30,30),0);
		curRotate = Vector3.zero;

	}
	
	// Update is called once per frame
	void Update () {
		// Lerp with a fixed fraction closes 2.5% (or 20% in show time) of the remaining gap each
		// frame, so the motion slows near the target.
		curRotate = Vector3.Lerp(curRotate,nextRotate,rotateSpeed);
		gameObject.transform.localEulerAngles = curRotate;
		distance = (nextRotate - curRotate).magnitude;
		// Easing never lands exactly on the target, so this one-degree threshold is what triggers
		// the next pick.
		if(distance <= 1f){
			nextRotate = new Vector3(Random.Range(-rotateAngle,rotateAngle),Random.Range(-rotateAngle,rotateAngle),0);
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
				child.renderer.material.color = new Color(randomR, randomG,randomB, 1);
			}
		}else{
			rotateAngle = 30;
			rotateSpeed = 0.025f;
			TimeChangeColor = 0;
			child.renderer.material.color = new Color(1,1,1,0.5f);
		}
	}
}
