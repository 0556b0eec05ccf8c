/*
 * Runs one level of the game scene. Start applies the level's background materials and spawns the
 * invader rows for GameManager's current level, counting them in alienNumber. Start also fires the
 * ship's gun on a timer. Invaders call back into UpdateScore, ShipIsDead and ChooseDestiny. From
 * there the level ends in one of three ways: it completes, it pauses for a continue offer that a
 * finished rewarded ad pays for, or it falls through to game over. gameOverIsLoaded guards the
 * game-over path against running twice.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameSceneBro : MonoBehaviour
{   
    public GameObject alien1;
    private GameObject alien1Clone;

    public GameObject alien2;
    private GameObject alien2Clone;

    public GameObject alien3;
    private GameObject alien3Clone;

    public GameObject bulletPrefab;
    public Transform muzzle;
    private GameObject bulletClone;
    /// <summary>
    /// Row spacing. Row n sits at startPosition plus n times this vector, so row 2 starts at y =
    /// 12.69 - 8 = 4.69.
    /// </summary>
    public Vector3 raw = new Vector3 (0f, -4f,0f);
    Vector3 startPosition = new Vector3(-6.94f, 12.69f, 8.9f);
        
    Vector3 bulletSpeed = new Vector3(0f, 50f, 0f);
    
    public bool gameOverIsLoaded;
    
    public Text scoreText;
    string preScore;    
    public GameObject greetPanel;
    public Text greetText;
    public GameObject finalScorePanel;
    public Text finalScoreText;
    public GameObject gameOverPanel;
    public Text choiseText;
    
    public GameObject Life1;
    public GameObject Life2;
    public GameObject Life3;   
    
   
    /// <summary>
    /// Paired by index with GameManager.instance.bgMatArray, which must be at least as long as this
    /// array.
    /// </summary>
    public MeshRenderer [] bgArray;
    
    public GameObject shipModel;

    public int alienNumber;
    
	GoogleMobileAdsDemoScript localGoogleAds;
	
	static public GameSceneBro _currentLilBro;
       
	
    void Start()
    {
		localGoogleAds = GetComponent<GoogleMobileAdsDemoScript>();
	
		
        for (int i = 0; i < bgArray.Length; i++)
		{
		    bgArray[i].material = GameManager.instance.bgMatArray[i];
		}
		
	    ShowLives();
 
        // Fires the ship automatically every 0.5 s after a 1 s delay. LevelIsComplete and
        // LocalGameOver cancel it by name.
        InvokeRepeating ("Shoot", 1f, 0.5f);

        // Any level value without a case spawns nothing. alienNumber then stays 0, so the
        // UpdateScore call below starts LevelIsComplete at once if lives remain.
        switch (GameManager.instance.currentLevel)
        {
           
           case 0:
           CreateLineOfGray(0);
           CreateLineOfGray(1);
           CreateLineOfGray(2);
           break;
           
           case 1:
           CreateLineOfGray(0);
           CreateLineOfGray(1);
           CreateLineOfRed(2);
           break;

           case 2:
           CreateLineOfGray(0);
           CreateLineOfRed(1);
           CreateLineOfGray(2);
           CreateLineOfGray(3);
           break;

           case 3:
           CreateLineOfGray(0);
           CreateLineOfGray(1);
           CreateLineOfArmored(2);
           break;

           case 4:
           CreateLineOfGray(0);
           CreateLineOfGray(1);
           CreateLineOfArmored(2);
           CreateLineOfRed(3);
           break;

           case 5:
           CreateLineOfGray(0);
           CreateLineOfRed(1);
           CreateLineOfRed(2);
           CreateLineOfArmored(3);
           break;

           case 6:
           CreateLineOfRed(1);
           CreateLineOfArmored(2);
           CreateLineOfArmored(3);
           CreateLineOfRed(4);
           break;

           case 7:
           CreateLineOfArmored(0);
           CreateLineOfRed(1);
           CreateLineOfRed(2);
           CreateLineOfRed(3);
           break;
        }

        UpdateScore();
    }
    
    void FixedUpdate()
    {
    }
     
    
    /// <summary>
    /// Places six invaders 2.7 apart, from x = -6.94 to -6.94 + 5 × 2.7 = 6.56, and adds six to the
    /// live count.
    /// </summary>
    private void CreateLineOfGray (int rowNumber)                       
    {
        Vector3 startPos = startPosition + raw * rowNumber;
        
        for (int i = 0; i < 6; i++)
        {
            Vector3 alienOffset = new Vector3 (2.7f, 0f ,0f);
            
  
            alien1Clone = Instantiate(alien1, startPos + alienOffset * i, alien1.transform.rotation) as GameObject;
        }

        alienNumber = alienNumber + 6;
    }
    
    private void CreateLineOfRed (int rowNumber)                       
    {
        Vector3 startPos = startPosition + raw * rowNumber;
        
        for (int i = 0; i < 6; i++)
        {
            Vector3 alienOffset = new Vector3 (2.7f, 0f ,0f);
            
            alien2Clone = Instantiate(alien2, startPos + alienOffset * i, alien2.transform.rotation) as GameObject;
        }

        alienNumber = alienNumber + 6;
    }
    
    /// <summary>
    /// Armored rows hold four invaders starting at x = -4: -4, -1.3, 1.4 and 4.1, so the row stays
    /// roughly centred.
    /// </summary>
    private void CreateLineOfArmored (int rowNumber)                       
    {                       
        Vector3 startPos = new Vector3(-4f, 12.69f, 8.9f);
        startPos = startPos + raw * rowNumber;
        
        for (int i = 0; i < 4; i++)
        {
            Vector3 alienOffset = new Vector3 (2.7f, 0f ,0f);
            
            alien3Clone = Instantiate(alien3, startPos + alienOffset * i, alien3.transform.rotation) as GameObject;
        }
        
        alienNumber = alienNumber + 4;
    }
         
    void Shoot()					
    {
        bulletClone = Instantiate(bulletPrefab, muzzle.position, transform.rotation) as GameObject;
        bulletClone.GetComponent<Rigidbody>().AddForce(bulletSpeed, ForceMode.Impulse);
    }

    /// <summary>
    /// Left-pads the score with zeros to six digits. For example, 250 takes "000" and shows
    /// "000250".
    /// </summary>
    public void UpdateScore()
    {
        if (GameManager.instance.currentScore < 10)
            preScore = "00000";
        if (GameManager.instance.currentScore >= 10 && GameManager.instance.currentScore < 100)
            preScore = "0000";
        if (GameManager.instance.currentScore >= 100 && GameManager.instance.currentScore < 1000)
            preScore = "000";
        if (GameManager.instance.currentScore >= 1000 && GameManager.instance.currentScore < 10000)
            preScore = "00";
        if (GameManager.instance.currentScore >= 10000 && GameManager.instance.currentScore < 100000)
            preScore = "0";

        scoreText.text = preScore + GameManager.instance.currentScore.ToString();

        // Runs on every score update and from Start. Reaching zero invaders with lives left is the
        // only way a level completes here.
        if (alienNumber == 0 && GameManager.instance.lives > 0)
        {
            StartCoroutine(LevelIsComplete());
        }
    }
    
    private void ShowLives()
    {
        // A level can start with fewer than three lives while all three icons show, so cases 2
        // and 1 hide every icon above the count. Case 3 turns all three back on.
        switch (GameManager.instance.lives)
        {
            case 3:
                Life1.SetActive(true);            
                Life2.SetActive(true);  
                Life3.SetActive(true);  
                break;
        
            case 2:
                Life3.SetActive(false);  
                break;
        
            case 1:
                Life2.SetActive(false);  
                Life3.SetActive(false);  
                break;
             
          case 0:
                Life1.SetActive(false);  
                break;
            
          default:
            Debug.Log("ShowLivesError"); 
            break;
    
        }
    }
    
    /// <summary>
    /// Called when an invader touches the ship. Lives are decremented and the icons redrawn before
    /// the zero-lives check opens the continue prompt.
    /// </summary>
    public void ShipIsDead ()
    {
        GameManager.instance.DecrementLives();
        ShowLives();
        
        if (GameManager.instance.lives <= 0)
        {
            ChooseDestiny();
        }
    }
    
    
    /// <summary>
    /// Stops firing and shows the clear message. The ship is tweened up to y = 20 over 2 s after a
    /// 0.5 s delay. After 3 s of scaled time, GameManager advances the level.
    /// </summary>
    private IEnumerator LevelIsComplete()
    {    
        CancelInvoke("Shoot");
        
        int levelNumber = GameManager.instance.currentLevel + 1;
        
        greetText.text = "Level " + levelNumber + " is clear\n\nGood Job";
        
        greetPanel.SetActive(true);
       
        shipModel.transform.DOMoveY(20f, 2f, true).SetDelay(0.5f);        
        
        yield return new WaitForSeconds(3f);
  
        GameManager.instance.LevelComplete();
    }
    
     /// <summary>
     /// Shows an interstitial, then the continue prompt with the remaining invader count. Setting
     /// timeScale to 0 freezes physics, FixedUpdate movement and scaled waits until a choice is
     /// made.
     /// </summary>
     public void ChooseDestiny ()
    {
			localGoogleAds.PressForInterstitial();
			
	

        choiseText.text = alienNumber + " invaders left!\nrestart lives?";
        
        gameOverPanel.SetActive(true);
        
        finalScoreText.text = "score: " + GameManager.instance.currentScore;        
        finalScorePanel.SetActive(true);
        Time.timeScale = 0;
    }
    
    /// <summary>
    /// Only a ShowResult.Finished callback grants the continue. If no ad is ready, nothing is shown
    /// and the prompt stays open.
    /// </summary>
    public void ChooseYES ()
    {
       ShowRewardedAd();
    }

    public void ChooseNO ()
    {
        gameOverPanel.SetActive(false);
        // Time is restored before LocalGameOver so that its 2 s scaled wait can elapse.
        Time.timeScale = 1;
        LocalGameOver();
    }
    
  
    public void ShowRewardedAd(string zone = "rewardedVideo")
    {
        var options = new ShowOptions { resultCallback = AdCallbackHandler };
        if (Advertisement.IsReady(zone)) 
        {
            Advertisement.Show(zone, options);
        }
    }
    
      void AdCallbackHandler(ShowResult result) 
      {
        switch (result)
        {
          case ShowResult.Finished:
            Debug.Log("The ad was successfully shown.");
            GiveAReward();
            break;
            
          case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            break;
            
          case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            break;
        }
    }
    
    
    
    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    
    /// <summary>
    /// Adds three lives and moves every remaining invader back to its bornPosition, which undoes
    /// the descent that triggered the prompt. It then closes the panels and unpauses.
    /// </summary>
    private void GiveAReward ()
    {
        GameManager.instance.IncrementLives(3);
        ShowLives();
        
       GameObject[] aliens = GameObject.FindGameObjectsWithTag("Alien");

         foreach (GameObject al in aliens) 
         {
            AlienTrigger alien = al.GetComponent<AlienTrigger>();
            al.transform.position = alien.bornPosition;
         }
        
        gameOverPanel.SetActive(false);
        finalScorePanel.SetActive(false);
        Time.timeScale = 1;
    }
    
    /// <summary>
    /// The flag makes repeat calls no-ops while the game-over wait is pending. AlienTrigger also
    /// reads the flag before reopening the prompt.
    /// </summary>
    private void LocalGameOver ()
    {
        if (!gameOverIsLoaded)
        {
            gameOverIsLoaded = true;
            CancelInvoke("Shoot");
            Destroy(shipModel);
            
            greetText.text = "Game Over";        
            greetPanel.SetActive(true);  
            
            finalScoreText.text = "score: " + GameManager.instance.currentScore;        
            finalScorePanel.SetActive(true);        
            
            StartCoroutine(WaitSecGameOver());            
        }     
    }
        
    /// <summary>
    /// Clears the flag after 2 s of scaled time, then hands control to GameManager.GameOver.
    /// </summary>
    private IEnumerator WaitSecGameOver()
    {      
        yield return new WaitForSeconds(2f);
        
        gameOverIsLoaded = false;
        
        GameManager.instance.GameOver();
    }
}
