/*
 * Flips between two child frames every 0.75 s. frame2 is always set opposite to frame1, so exactly
 * one shows at a time.
 */
using UnityEngine;

public class InvaderAnim : MonoBehaviour 
{
	public GameObject frame1;
	public GameObject frame2;
	
	void Start () 
	{
		gameObject.SetActive(true);
		
		if (frame1 != null)
		{
		  frame1.SetActive(true);
		}
		
		if (frame2 != null)
		{
		  frame2.SetActive(false);
		}
		
		InvokeRepeating("UpdateFrame", 0f, 0.75f);
	}
	
	public void UpdateFrame ()
	{	
		if (frame1 != null)
		{
		  frame1.SetActive(!frame1.activeSelf);	
		}
		
		if (frame2 != null)
		{
		  frame2.SetActive(!frame1.activeSelf);
		}
	}
}
