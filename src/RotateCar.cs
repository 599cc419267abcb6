using UnityEngine;

public class RotateCar : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Runs in FixedUpdate, so the spin is 0.2 degrees per physics step whatever the frame
		// rate.
		transform.Rotate (Vector3.up * 0.2f);
	}
}
