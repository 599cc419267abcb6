/*
 * Eases this object toward random local angles, with X from -15 to -1 and Y within ±rotateAngle,
 * picking a new target once within one degree. Show time widens Y to ±60, speeds the easing to 20%
 * per frame and recolours the grandchild light randomly every six frames.
 */
using UnityEngine;

public class RotateLightKpop : MonoBehaviour {

	float rotateSpeed = 0.025f;
	float rotateAngle = 30;
	Vector3 curRotate;
	Vector3 nextRotate;
	GameObject child;
	float distance;
	float TimeChangeColor;
	// Use this for initialization
	void Start () {
		child = gameObject.transform.GetChild(0).GetChild(0).gameObject;
		nextRotate = new Vector3(Random.Range(-15,0),Random.Range(-30,30),0);
		curRotate = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		// The angle is kept in curRotate rather than read back from the transform, so easing works
		// on signed angles matching the targets instead of wrapped 0 to 360 values.
		curRotate = Vector3.Lerp(curRotate,nextRotate,rotateSpeed);
		gameObject.transform.localEulerAngles = curRotate;
		distance = (nextRotate - curRotate).magnitude;
		if(distance <= 1f){
			nextRotate = new Vector3(Random.Range(-15,0),Random.Range(-rotateAngle,rotateAngle),0);
		}
		if(DanceScr.isShowTime){	
			rotateAngle = 60;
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
