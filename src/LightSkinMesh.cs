/*
 * Blinks this object's SkinnedMeshRenderer by alternating an off phase and an on phase. During
 * show time it uses the durations timeOffST and timeOnST; otherwise it uses timeOff and timeOn.
 */
using UnityEngine;

public class LightSkinMesh : MonoBehaviour {
	[Header ("Show Time")]
	public float timeOnST;
	public float timeOffST;
	public float offsetTime;
	[Header ("Normal Time")]
	public float timeOn;
	public float timeOff;
	public float curTime;
	bool turn;
	SkinnedMeshRenderer smr;
	/// <summary>
	/// Raised while not in show time, so the first show-time frame seeds curTime with offsetTime
	/// and starts that blink partway through its phase.
	/// </summary>
	bool isSetInfoST;
	// Use this for initialization
	void Start () {
		smr = gameObject.GetComponent<SkinnedMeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(smr == null){
			return;
		}
		if(DanceScr.isShowTime){
			if(isSetInfoST){
				isSetInfoST = false;
				curTime = offsetTime;
			}
			// When turn is false the renderer is in its off phase. curTime accumulates until it
			// reaches the phase length, then resets to 0 and flips turn. The switching frame
			// itself leaves the renderer unchanged.
			if(!turn){
				if(curTime < timeOffST){
					curTime += Time.deltaTime;
					smr.enabled = false;
				}else{
					curTime = 0;
					turn = !turn;
				}
			}else{
				if(curTime < timeOnST){
					curTime += Time.deltaTime;
					smr.enabled = true;
				}else{
					curTime = 0;
					turn = !turn;
				}
			}
		}else{
			if(!isSetInfoST){
				isSetInfoST = true;
			}
			if(!turn){
				if(curTime < timeOff){
					curTime += Time.deltaTime;
					smr.enabled = false;
				}else{
					curTime = 0;
					turn = !turn;
				}
			}else{
				if(curTime < timeOn){
					curTime += Time.deltaTime;
					smr.enabled = true;
				}else{
					curTime = 0;
					turn = !turn;
				}
			}
		}
	}
}
