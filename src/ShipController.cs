/*
 * Moves the ship model sideways from button input, banking it while moving and easing it level
 * when released. MoveLeft and MoveRight only set flags and a direction sign that FixedUpdate reads
 * each physics step.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
public Transform myModel;
	public float shipSpeed = 10;
	float sideBorder = 8.91f;
	GameSceneBro lilBro;
	float moving;
	bool movingLeft;
	bool movingRight;
	bool autoReturn;

	public GameObject explosion;
	
	// Use this for initialization
	void Start () 
	{
		lilBro = GameObject.Find("_LocalBro").GetComponent<GameSceneBro>();

		myModel.transform.eulerAngles = Vector3.zero;
	}
	
	void FixedUpdate ()
	{
// Holding both buttons freezes movement and rotation.
if(movingLeft && movingRight)
		{
			return;
		}


		if(movingLeft == false && movingRight == false)
		{
			if(myModel.transform.eulerAngles.y != 0)
			autoReturn = true;
		}

		if(autoReturn)
		{
			Quaternion rotateDefault = new Quaternion(0,0,0,1.5f);
			// With a 0.02 s step, t is 0.1, so each step covers a tenth of the remaining turn;
			// autoReturn is cleared and set again next step while no button is held and yaw is
			// nonzero.
			myModel.transform.rotation = Quaternion.Slerp(myModel.transform.rotation,rotateDefault,Time.fixedDeltaTime * 5);
			autoReturn = false;
}
	

		if(movingLeft)
		{
			// eulerAngles wraps to 0–360, so this banks by 5 degrees per step until yaw leaves the
			// band.
			if(this.myModel.transform.eulerAngles.y < 45 || this.myModel.transform.eulerAngles.y > 309)
			{
				this.myModel.transform.Rotate(new Vector3(0f, 5f, 0f));							
			}
			// Checked before moving, so the ship can pass the border by one step.
			if(myModel.position.x >= -sideBorder)
			{
				Vector3 pos = this.myModel.transform.position;

				pos.x += moving * shipSpeed * Time.deltaTime;

				myModel.transform.position = pos;
			}
		}
		else if(movingRight)
		{
			if(this.myModel.transform.eulerAngles.y > 315 || this.myModel.transform.eulerAngles.y < 50)
			{
				myModel.transform.eulerAngles += new Vector3(0,-5,0);
			}
			if(myModel.position.x <= sideBorder)
			{
				Vector3 pos = this.myModel.transform.position;
				
				pos.x += moving * shipSpeed * Time.deltaTime;
				
				myModel.transform.position = pos;

			}
		}
	}

	public void MoveLeft(bool pressed)
	{
		movingLeft = pressed;
		// Letting go turns the way to the other button, which may still be held.
		moving = pressed ? -1 : 1;
	}

	public void MoveRight(bool pressed)
	{
		movingRight = pressed;
		moving = pressed ? 1 : -1;
	}

	void OnCollisionEnter(Collision other)
	{
		Destroy(other.gameObject);

		Handheld.Vibrate();

		lilBro.ShipIsDead();

		Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation);
	}
}
