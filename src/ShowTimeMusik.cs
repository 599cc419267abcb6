using UnityEngine;

public class ShowTimeMusik : MonoBehaviour {
	bool isShowTime;
	Color defaultColor;
	// Use this for initialization
	void Start () {
		defaultColor = gameObject.renderer.material.color;
		if (SettingPopup.intEffDanceMap == 1) {
			// Read once at Start: setting 1 removes the texture and leaves a flat, near-black
			// colour.
			gameObject.renderer.material.SetTexture ("_MainTex", null);
			gameObject.renderer.material.color = new Color (0.035f, 0.035f, 0.035f, 1);
		} else {
			gameObject.renderer.material.color = new Color (1, 1, 1, 1);

		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
