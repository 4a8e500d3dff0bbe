using UnityEngine;

public class tourner : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Turns at 3 degrees per second around the local up axis, independent of frame rate.
	    transform.Rotate(Vector3.up, Time.deltaTime*3);
	}
}
