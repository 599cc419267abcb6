/*
 * Bobs this object vertically and tilts it about Z around its starting pose, easing toward random
 * targets. Its child particle emitters switch between two emission settings on entering and
 * leaving show time. With SettingPopup.intEffDanceMap at 0, it only disables the emitters.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {
	Vector3 oldPos;
	Vector3 oldAngles;
	Vector3 curPos;
	Vector3 curAngles;
	Vector3 NextPos;
	Vector3 NextAngles;
	ParticleEmitter[] listParticle;
	bool isShowTime;
	float distance;
	// Use this for initialization
	void Start () {
		oldPos = transform.position;
		oldAngles = transform.eulerAngles;
		// The first target can be up to 25 units high, while later targets stay within 0 to 4, so
		// the first rise is the largest.
		NextPos = new Vector3(0,Random.Range(0f,25f),0);
		NextAngles = new Vector3(0,0,Random.Range(-6,6));
		listParticle = gameObject.GetComponentsInChildren<ParticleEmitter>();
	}
	
	// Update is called once per frame
	void Update () {
		if (SettingPopup.intEffDanceMap == 0) {
			for(int i = 0;i < listParticle.Length; i++){
				listParticle[i].enabled = false;
			}
			return;
		} else {
			distance = (NextPos - curPos).magnitude;
			// A new target is picked once the position is within 0.1 units. The angle target is
			// replaced at the same moment and is never checked on its own.
			if (distance < 0.1f) {
				NextPos = new Vector3 (0, Random.Range (0f, 4f), 0);
				NextAngles = new Vector3 (0, 0, Random.Range (-6, 6));
			}
			curPos = Vector3.Lerp (curPos, NextPos, 0.25f);

			curAngles = Vector3.Lerp (curAngles, NextAngles, 0.35f);
			// curPos and curAngles are offsets, so adding the saved start pose keeps all movement
			// relative to where the object began.
			transform.position = curPos + oldPos;
			transform.eulerAngles = curAngles + oldAngles;
			if (listParticle == null) {
				return;
			}
			// The local isShowTime copy makes the emitter settings change only on the frame the
			// global flag flips, not every frame.
			if (!isShowTime && DanceScr.isShowTime) {
				isShowTime = true;
				for(int i = 0;i < listParticle.Length; i++){
					listParticle[i].localVelocity = new Vector3(0,5,50);
					listParticle[i].rndVelocity = new Vector3(50,0,0);
					listParticle[i].maxEmission = 5;
				}
			}
			if (isShowTime && !DanceScr.isShowTime) {
				isShowTime = false;
				for(int i = 0;i < listParticle.Length; i++){
					listParticle[i].localVelocity = new Vector3(0,0,10);
					listParticle[i].rndVelocity = new Vector3(5,0,0);
					listParticle[i].maxEmission = 2;
				}
			}
		}
	}
}
