using UnityEngine;

public class LightLedVMap : MonoBehaviour {
	Vector2 offsetX;
	float deltaTime;
	// Use this for initialization
	void Start () {
		offsetX = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
		deltaTime = 0.2f;
		// The offset advances per frame, not per second, so it wraps after 100 frames and its
		// speed follows the frame rate.
		offsetX.x+= 0.01f;
		if(offsetX.x >= 1f){
			offsetX.x = 0;
		}
		transform.gameObject.transform.renderer.material.SetTextureOffset("_MainTex",offsetX);
	}
}
