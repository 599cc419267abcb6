/*
 * Spins this object one degree about Y per frame. During show time it recolours the first child's
 * _TintColor randomly every six frames; otherwise it sets a fixed half-grey.
 */
using UnityEngine;

public class RotateCylinderLight : MonoBehaviour {
	int TimeChangeColor;
	GameObject child;
	// Use this for initialization
	void Start () {
		child = gameObject.transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// The rotation is per frame rather than per second, so the spin speed follows the frame
		// rate.
		gameObject.transform.Rotate(new Vector3(0,1,0));
		if(DanceScr.isShowTime){
			TimeChangeColor++;
			if(TimeChangeColor > 5){
				TimeChangeColor = 0;
				float randomR = Random.Range(0,100);
				randomR /= 100;
				float randomG = Random.Range(0,100);
				randomG /= 100;
				float randomB = Random.Range(0,100);
				randomB /= 100;
				child.renderer.material.SetColor("_TintColor", new Color(randomR,randomG,randomB,1));
			}
		}else{
			TimeChangeColor = 0;
			child.renderer.material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,0.5f));
		}
	}
}
