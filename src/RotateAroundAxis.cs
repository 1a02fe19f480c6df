using UnityEngine;

public class RotateAroundAxis : MonoBehaviour {
	public float speed = 20;
	public Vector3 axis = Vector3.up;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime so speed is per second, not per frame.
		transform.RotateAround(axis, Time.deltaTime * speed);
	}
}
