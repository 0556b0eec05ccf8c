using UnityEngine;
using UnityEngine.SceneManagement;


public class Load1ScreenLevel : MonoBehaviour
{

	private bool pll;
		
	
	void Start ()
	{	
		// Shows this screen for three seconds, then loads the "3DMenu" scene.
		Invoke("LoadMainMenu", 3);
	}

	// Update is called once per frame
	void Update () 
	{	
	
	}
	
	void LoadMainMenu()
	{
		SceneManager.LoadScene("3DMenu");	
	}

}
