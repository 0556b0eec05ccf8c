using UnityEngine;

public class KillTimer : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
	    // Removes this object two seconds after it starts.
	    Destroy (gameObject, 2f);
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
