using UnityEngine;

public class camraRotate : MonoBehaviour {
	// The car that the camera circles once GameManagr switches this on at the finish.
	public Transform target;

	// Update is called once per frame
	void Update () {
		// Turns 30 degrees per second around world-up through the car, independent of frame rate.
		transform.RotateAround (target.position, Vector3.up, Time.deltaTime * 30);
	}
}
