/*
 * Spins the object every physics step at rotateSpeed degrees per second, by default 10 about Y.
 */
using UnityEngine;

public class RotatePlanet : MonoBehaviour {
	public Vector3 rotateSpeed = new Vector3(0, 10, 0);
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void FixedUpdate () 
	{

		gameObject.transform.eulerAngles += rotateSpeed * Time.deltaTime; 
	}
}
