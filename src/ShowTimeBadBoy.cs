using UnityEngine;

public class ShowTimeBadBoy : MonoBehaviour {
	bool isShowTime;
	Color defaultColor;
	// Use this for initialization
	void Start () {
		defaultColor = gameObject.renderer.material.color;
		// Read once at Start: setting 1 gives a darker grey, any other value 0.8 grey.
		if (SettingPopup.intEffDanceMap == 1) {
			gameObject.renderer.material.color = new Color (0.578f, 0.578f, 0.578f, 1f);
		} else {
			gameObject.renderer.material.color = new Color (0.8f, 0.8f, 0.8f, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
