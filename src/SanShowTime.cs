using UnityEngine;

public class SanShowTime : MonoBehaviour
{
	bool isShowTime;
	Color defaultColor;
	// Use this for initialization
	void Start()
	{
		// The starting colour is kept so it can be restored when show time ends.
		defaultColor = gameObject.renderer.material.color;
	}

	// Update is called once per frame
	void Update()
	{
			// Edge-triggered: colour is written only when the phase changes, dimmed for show time.
			if(!isShowTime && DanceScr.isShowTime){
				isShowTime = true;
				gameObject.renderer.material.color = new Color(0.3f,0.3f,0.3f,0.3f);
			}
			if(isShowTime && !DanceScr.isShowTime){
				isShowTime = false;
				gameObject.renderer.material.color = defaultColor;
			}
	}
}
