/*
 * During show time, sets this object's material colour to a random opaque colour every six frames.
 * Otherwise it restores white and resets the frame counter.
 */
using UnityEngine;

public class RandomColorShowTime : MonoBehaviour {
	Color defaultColor = new Color(1,1,1,1);
	int TimeChangeColor;
	// Update is called once per frame
	void Update () {
		if(DanceScr.isShowTime){
			TimeChangeColor ++;
			if(TimeChangeColor > 5){
				TimeChangeColor = 0;
				float randomR = Random.Range(0,100);
				randomR /= 100;
				float randomG = Random.Range(0,100);
				randomG /= 100;
				float randomB = Random.Range(0,100);
				randomB /= 100;
				gameObject.renderer.material.color = new Color(randomR, randomG,randomB, 1);
			}
		}else{
			// Comparing first skips the write when the colour is already white.
			if(gameObject.renderer.material.color != defaultColor){
				gameObject.renderer.material.color = defaultColor;
			}
			TimeChangeColor = 0;
		}
	}
}
