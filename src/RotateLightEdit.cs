/*
 * Eases this object toward random local X/Y angles drawn from the inspector ranges x1..x2 and
 * y1..y2, picking a new target within one degree. Show time speeds the easing and flashes random
 * colours on the grandchild light; otherwise the light stays half-transparent white.
 */
using UnityEngine;

public class RotateLightEdit : MonoBehaviour {
	/// <summary>
	/// These bounds feed the integer Range overload, so x2 and y2 are never reached: -30..30 yields
	/// -30 to 29.
	/// </summary>
	public int x1 = -30;
	public int x2 = 30;
	public int y1 = -30;
	public int y2 = 30;
	float rotateSpeed = 0.025f;
	float rotateAngle = 30;
	Material lightMat;
	Vector3 curRotate;
	Vector3 nextRotate;
	GameObject child;
	float distance;
	float TimeChangeColor;
	// Use this for initialization
	void Start () {
		child = gameObject.transform.GetChild(0).GetChild(0).gameObject;
		nextRotate = new Vector3(Random.Range(x1,x2),Random.Range(y1,y2),0);
		curRotate = Vector3.zero;

	}
	
	// Update is called once per frame
	void Update () {
		if(child == null){
			return;
		}
		curRotate = Vector3.Lerp(curRotate,nextRotate,rotateSpeed);
		gameObject.transform.localEulerAngles = curRotate;
		distance = (nextRotate - curRotate).magnitude;
		if(distance <= 1f){
			nextRotate = new Vector3(Random.Range(x1,x2),Random.Range(y1,y2),0);
		}
		if(DanceScr.isShowTime){
			// Show time raises easing to 20% of the remaining gap per frame, while targets still
			// come from the inspector ranges.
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
