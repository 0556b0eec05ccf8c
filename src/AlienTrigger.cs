/*
 * Drives one invader. Every invader shares static direction, speed and drop flags, so a border hit
 * by any one of them turns and lowers the whole formation. Bullets that hit an invader are
 * destroyed and either chip its armor or kill it. A kill reports to the scene's GameSceneBro,
 * which updates the score and the count of invaders left. Each kill also speeds up the formation
 * that remains.
 */
using UnityEngine;

public class AlienTrigger : MonoBehaviour
{
	public GameObject explosionPrefab;
	public GameObject shotPrefab;
	private GameObject shotClone;
	public Transform muzzle;
	public int rewardPoints;
	/// <summary>
	/// Static, so every invader reads and writes one shared direction. This keeps the formation
	/// moving in step.
	/// </summary>
	public static bool movingTotheLeft = true;
	public static bool needMoveDown = false;
	Vector3 shotSpeed = new Vector3(0f, -20f, 0f);
	public int AlienType;
	public GameObject SparclesPrefab;
	/// <summary>
	/// Set in Start from the spawn point. GameSceneBro moves every invader back here after a
	/// rewarded continue.
	/// </summary>
	public Vector3 bornPosition = new Vector3(0f, 0f, 0f);	
	
	private static float horizontalSpeed = 0f;
	private static float horizontalSpeedMultiplier = 0f;
	private static float verticalSpeed = 0f;
	private static float shootChance = 0f;

	/// <summary>
	/// Only checked for AlienType 2. Starting at 2, the first hit drops it to 1 with sparkles and
	/// the second hit kills, so these invaders take two hits.
	/// </summary>
	private int armor = 2;
	private GameSceneBro lilBro;
	
	void Start()
	{
		// These are shared, so each invader's Start sets the whole formation to the current
		// level's values and resets it to the level's start speed.
		horizontalSpeed = GameManager.instance.currentLevelHorizontalStartSpeed;
		horizontalSpeedMultiplier = GameManager.instance.currentLevelHorizontalSpeedMultiplier;
		verticalSpeed = GameManager.instance.currentLevelVerticalSpeed;
		shootChance = GameManager.instance.currentLevelAlienFireChance;
		
        lilBro = GameObject.Find("_LocalBro").GetComponent<GameSceneBro>();
        bornPosition = gameObject.transform.position;
	}
		
	void FixedUpdate()
   	{
       	if (movingTotheLeft)	
        {
     		float x = Time.deltaTime * -horizontalSpeed;
        	gameObject.transform.Translate(x, 0f, 0f);            
		}

		if (!movingTotheLeft)	
        {
     		float x = Time.deltaTime * horizontalSpeed;
        	gameObject.transform.Translate(x, 0f, 0f);            
        }

        // The first invader whose FixedUpdate sees the flag lowers every Alien-tagged object by
        // verticalSpeed and clears the flag. The drop therefore happens once per border hit, not
        // once per invader.
        if (needMoveDown == true)
        {
            GameObject[] aliens = GameObject.FindGameObjectsWithTag("Alien");

            foreach (GameObject al in aliens) 
            {
                al.transform.position = al.transform.position - new Vector3(0f, verticalSpeed, 0f);
            }

            needMoveDown = false;
        }      
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "LeftBorder"){
			movingTotheLeft = false;
			needMoveDown = true;
			}
			
		if (other.gameObject.tag == "RightBorder"){
			movingTotheLeft = true;
			needMoveDown = true;
			}
			
		// The panel and loaded checks stop another invader reaching the bottom from reopening the
		// continue prompt while it is already shown or while game over is under way.
		if (other.gameObject.tag == "LowBorder" && !lilBro.gameOverIsLoaded && !lilBro.gameOverPanel.activeSelf) 
			{ 
			lilBro.ChooseDestiny();
			}
		
		if (other.gameObject.tag == "Player")
			{
			AlienDead();
			lilBro.ShipIsDead (); 			
			}
	}
	
	void OnCollisionEnter(Collision other)
	{	
		// Borders and the ship are handled in OnTriggerEnter. Every other colliding object, such
		// as a bullet, is destroyed below.
		if (other.gameObject.tag == "LeftBorder" 
			|| other.gameObject.tag == "RightBorder" 
			|| other.gameObject.tag == "LowBorder" 
			|| other.gameObject.tag == "Player")
			{
    		return;
			}				 
				
		Destroy(other.gameObject);
		
		if (AlienType == 2 && armor > 1)
		{
			armor--;
			Instantiate(SparclesPrefab, gameObject.transform.position , gameObject.transform.rotation);
		}
		else 
		{
			AlienDead();
		}
	}
	
	private void AlienDead()
	{
		Instantiate(explosionPrefab, gameObject.transform.position , gameObject.transform.rotation);		
		AlienTypeBehaviour(AlienType);
		
		// The count drops before UpdateScore runs, so when the last invader dies UpdateScore sees
		// zero and starts the level-complete sequence.
		lilBro.alienNumber -- ;
		// Each kill adds the multiplier to the shared speed. With a start speed of 2.5 and a
		// multiplier of 1, three kills leave the formation moving at 5.5 units per second.
		horizontalSpeed += horizontalSpeedMultiplier;
		GameManager.instance.IncreaseScore(rewardPoints);
		lilBro.UpdateScore(); 
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Spawns a projectile at the muzzle and pushes it downward with an impulse of 20 along
	/// negative y.
	/// </summary>
	public void AlienShot()
	{
		 shotClone = Instantiate(shotPrefab, muzzle.position, transform.rotation) as GameObject;
         shotClone.GetComponent<Rigidbody>().AddForce(shotSpeed, ForceMode.Impulse);
	}
	
	/// <summary>
	/// Type 1 fires one shot as it dies. Type 0 and any other type add nothing more to the death.
	/// </summary>
	private void AlienTypeBehaviour(int type)
	{
		if (type == 0)
			{
			return; 
			}
		
		if (type == 1)
			{
			 AlienShot();		 
			}
	}
}
