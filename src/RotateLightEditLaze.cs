/*
 * Drives a laser light through three steps each frame: easing this object's local angles, blinking
 * the grandchild renderer and cycling its _TintColor. Targets are either random within x1..x2 and
 * y1..y2, or alternate between corner angles (x1,y1) and (x2,y2). typeLight 0 blinks constantly;
 * typeLight 1 blinks only during show time and hides the light otherwise. Colours come from
 * colorLaze in order or at random, on a timer that differs in show time. Start disables any
 * RotateLightEdit on the same object, so only this script writes the angles.
 */
using UnityEngine;

public class RotateLightEditLaze : MonoBehaviour {
	public int x1 = -30;
	public int x2 = 30;
	public int y1 = -30;
	public int y2 = 30;
	float rotateSpeed = 0.025f;
	public float speedLightShowTime = 0.2f;
	public float speedLightNormal = 0.025f;
	Material lightMat;
	Vector3 curRotate;
	Vector3 nextRotate;
	GameObject child;
	float distance;
	float TimeChangeColor;
	public bool isRandomRotateLight;
	bool changeAngle;
	public int typeLight;
	public float timeOn = 1;
	public float timeOff = 3;
	/// <summary>
	/// timeLight and timeColor start at -1, so the first Update performs a blink switch and a
	/// colour change immediately.
	/// </summary>
	float timeLight = -1;
	bool onOffLight;
	int indexColor;
	public bool isRandomColor;
	public Color defaultColor = new Color(0,0.65f, 0.11f, 1);
	public Color[] colorLaze = new Color[]{new Color(0.5f,1,0,1),new Color(1,0,0,1), new Color(1,0.51f,0,1),new Color(0.99f,1,0.3f,1)
		,new Color(0,0,1,1),new Color(0.77f,0,1,1),new Color(0,0.65f, 0.11f, 1)};
	public float timeColorST = 0.2f;
	public float timeColorNormal = 0.2f;
	float timeColor = -1;
	// Use this for initialization
	void Start () {
		if(gameObject.GetComponent<RotateLightEdit>() != null){
			gameObject.GetComponent<RotateLightEdit>().enabled = false;
		}
		child = gameObject.transform.GetChild(0).GetChild(0).gameObject;
		nextRotate = new Vector3(Random.Range(x1,x2),Random.Range(y1,y2),0);
		curRotate = Vector3.zero;

	}
	
	// Update is called once per frame
	void Update () {
		UpdateRotate();
		UpdateLightMode();
		UpdateColor();
	}

	void UpdateRotate(){
		if(DanceScr.isShowTime){
			rotateSpeed = speedLightShowTime;
		}else{
			rotateSpeed = speedLightNormal;
		}
		curRotate = Vector3.Lerp(curRotate,nextRotate,rotateSpeed);
		gameObject.transform.localEulerAngles = curRotate;
		distance = (nextRotate - curRotate).magnitude;
		if(distance <= 1f){
			if(isRandomRotateLight){
				nextRotate = new Vector3(Random.Range(x1,x2),Random.Range(y1,y2),0);
			}else{
				// In non-random mode each arrival flips changeAngle, so the light ping-pongs
				// between (x1,y1) and (x2,y2).
				changeAngle = !changeAngle;
				if(changeAngle){
					nextRotate = new Vector3(x1,y1,0);
				}else{
					nextRotate = new Vector3(x2,y2,0);
				}
			}
		}
	}

	void UpdateLightMode(){

		switch(typeLight){
		case 0:{
			// onOffLight starts false, so the first expiry takes the off branch and hides the
			// light for timeOff seconds. The next expiry shows it for timeOn seconds.
			timeLight -= Time.deltaTime;
			if(timeLight < 0){
				if(onOffLight){
					onOffLight = false;
					timeLight = timeOn;
					if(timeOn < 0){
						child.renderer.enabled = false;
						return;
					}
					if(!child.renderer.enabled){
						child.renderer.enabled = true;
					}
				}else{
					onOffLight = true;
					timeLight = timeOff;
					if(timeOn < 0){
						child.renderer.enabled = true;
						return;
					}
					if(child.renderer.enabled){
						// With timeOff at zero or below, the light is never hidden, and the next
						// frame returns to the on branch, so it stays lit.
						if(timeLight > 0){
							child.renderer.enabled = false;
						}
					}
				}
			}
			break;
		}
		case 1:{
			if(DanceScr.isShowTime){
				timeLight -= Time.deltaTime;
				if(timeLight < 0){
					if(onOffLight){
						onOffLight = false;
						timeLight = timeOn;
						if(timeOn < 0){
							child.renderer.enabled = false;
							return;
						}
						if(!child.renderer.enabled){
							if(timeLight > 0){
								child.renderer.enabled = true;
							}
						}
					}else{
						onOffLight = true;
						timeLight = timeOff;
						if(timeOn < 0){
							child.renderer.enabled = true;
							return;
						}
						if(child.renderer.enabled){
							if(timeLight > 0){
								child.renderer.enabled = false;
							}
						}
					}
				}
			}else{
				// Outside show time, type 1 holds timeLight at -1 and onOffLight true. The first
				// show-time frame therefore takes the on branch at once and shows the light for
				// timeOn seconds.
				timeLight = -1;
				onOffLight = true;
				if(child.renderer.enabled){
					child.renderer.enabled = false;
				}
			}
			break;
		}

		}
	}

	void UpdateColor(){
		timeColor -= Time.deltaTime;
		if(timeColor < 0){
			if(DanceScr.isShowTime){
				timeColor = timeColorST;
			}else{
				timeColor = timeColorNormal;
			}
			if(isRandomColor){
				float randomR = Random.Range(0,100);
				randomR /= 100;
				float randomG = Random.Range(0,100);
				randomG /= 100;
				float randomB = Random.Range(0,100);
				randomB /= 100;
				child.renderer.material.SetColor("_TintColor", new Color(randomR,randomG,randomB,1));
			}else{
				// The index advances before use, so with the seven default colours the first
				// change shows colorLaze[1] and wraps to 0 after index 6. An empty array would
				// make this modulo divide by zero.
				indexColor = (indexColor + 1) % colorLaze.Length;
				child.renderer.material.SetColor("_TintColor", colorLaze[indexColor]);
			}
			// defaultColor overrides the chosen colour only when the selected interval,
			// timeColorST or timeColorNormal, is negative.
			if(timeColor < 0){
				child.renderer.material.SetColor("_TintColor",defaultColor);
			}
		}
	}
}
