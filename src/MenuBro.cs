/*
 * Fills the menu's top-score label on Start. StartNewGame forwards to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuBro : MonoBehaviour
{

	public Text topScoreText;
	
	public void StartNewGame()
	{
    GameManager.instance.StartNewGame();
	}
	
	void Start()
	{
	   // The zero padding follows the same rule as GameSceneBro.UpdateScore and is computed from
	   // topScore. The digits that follow come from GetTopScore(), so the label stays six digits
	   // only if the two agree.
	   string preScore = null;
        if (GameManager.instance.topScore < 10)
            preScore = "00000";
        if (GameManager.instance.topScore >= 10 && GameManager.instance.topScore < 100)
            preScore = "0000";
        if (GameManager.instance.topScore >= 100 && GameManager.instance.topScore < 1000)
            preScore = "000";
        if (GameManager.instance.topScore >= 1000 && GameManager.instance.topScore < 10000)
            preScore = "00";
        if (GameManager.instance.topScore >= 10000 && GameManager.instance.topScore < 100000)
            preScore = "0";
        
       topScoreText.text = "Top score:    " + preScore + GameManager.instance.GetTopScore();
	}
}
