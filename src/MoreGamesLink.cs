/*
 * Button handlers that open two store pages through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoreGamesLink : MonoBehaviour
{

	public void MoreGames () 
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");	
	}
	
	public void RateThisGame ()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.DorroVan.alien.spaceCraft");
	}
	
}
