/*
 * Keeps the Animation component playing the "ShowTime" clip during show time and the "Normal" clip
 * otherwise. Whenever the wanted clip is not playing, it starts that clip at its inspector time
 * offset.
 */
using UnityEngine;

public class OffSetAnim : MonoBehaviour {
	AnimationClip clipNormal;
	AnimationClip clipShowTime;
	Animation ani;
	public float offsetTimeNormal;
	public float offsetTimeShowTime;
	// Use this for initialization
	void Start () {
		ani = gameObject.GetComponent<Animation>();
		ani.Stop();
		clipNormal = ani.GetClip("Normal");
		clipShowTime = ani.GetClip("ShowTime");
	}
	
	// Update is called once per frame
	void Update () {
		
		if(DanceScr.isShowTime){
			if(clipShowTime == null){
				return;
			}
			// The clip is restarted only when not playing, so a clip that has finished is started
			// again from the offset.
			if(!ani.IsPlaying("ShowTime")){
				ani["ShowTime"].time = offsetTimeShowTime;
				ani.Play("ShowTime");
			}
		}else{
			if(clipNormal == null){
				return;
			}
			if(!ani.IsPlaying("Normal")){
				ani["Normal"].time = offsetTimeNormal;
				ani.Play("Normal");
			}

		}
	}
}
