/*
 * Handles input each frame the same way as PlayerControl, but with no pause, sounds or cached
 * delta, and the roll lift is a linear formula rather than a curve.
 */
using UnityEngine;

public class PlayerControl1 : MonoBehaviour {

	public string playerSuffix;
	//General Movement
	public float speed;
	public float rollSpeedBoost;
	public float rollSpeedSlow;
	public float rollLength;
	public float rollBoostLength;
	
	private bool midRoll;
	private float rollTime;
	
	//Primary Ability - Kick
	public GameObject kickwave;
	public float kickCooldown;
	private float kickTimer;
	
	public PlayerManager manager;
	public Animator animationControl;

	void Update () 
	{
		Vector3 moveDir = new Vector3(Input.GetAxis("Horizontal_" + playerSuffix), 0.0f, Input.GetAxis("Vertical_" + playerSuffix));

		if(moveDir.magnitude > 1.0f)
		{
			moveDir = moveDir.normalized;
		}
		
		if (moveDir.magnitude > .1f)
		{
			animationControl.SetBool("Moving", true);
			
			float angle = Vector3.Angle(moveDir, new Vector3(0, 0, 1));
			
			if(moveDir.x < 0)
			{
				angle *= -1.0f;
			}
			
			transform.localEulerAngles = new Vector3(0, angle, 0);
			
		}
		else
		{
			animationControl.SetBool("Moving", false);
		}
		
		moveDir.y = -1.0f;
		
		// Only an axis value of exactly 1.0 starts a roll, and none can start while one is
		// running.
		if(Input.GetAxis("Dodge_" + playerSuffix) == 1.0 && !midRoll)
		{
			midRoll = true;
			rollTime = 0.0f;
			animationControl.SetTrigger("Jumping");
		}
		
		if(midRoll)
		{
			rollTime += Time.deltaTime;
			
			if(rollTime <= rollBoostLength)
			{
				// Lift shrinks linearly with rollTime: at 0.2 s it adds 0.08, giving y = -0.92;
				// past 1 s the term adds downward pull instead.
				moveDir += new Vector3(0, ((1.0f - rollTime) / 10.0f), 0);
				GetComponent<Rigidbody>().velocity = moveDir * speed * rollSpeedBoost;
			}
			else
			{
				// After the boost window y becomes -3, pulling the player down harder during the
				// slow phase.
				moveDir += new Vector3(0, -2.0f, 0);
				GetComponent<Rigidbody>().velocity = moveDir * speed * (rollSpeedSlow);
				if(rollTime > rollLength)
				{
					midRoll = false;
				}
			}
		}
		else
		{
			GetComponent<Rigidbody>().velocity = moveDir * speed;
		}
		
		//Primary Action (Kick) - Instantiate new kickwave if cooldown is over
		if(Input.GetButtonDown("Kick_" + playerSuffix) && kickTimer == 0.0f)
		{
			// The kickwave spawns under the player at ground height, y = 0.
			Vector3 temp = transform.position;
			temp.y = 0.0f;
			

			Instantiate(kickwave, temp, Quaternion.identity);
			kickTimer = kickCooldown;
			animationControl.SetTrigger("Waving");
		}
		
		//Kick cooldown
		if(kickTimer > 0.0f)
		{
			kickTimer -= 1.0f * Time.deltaTime;
			
			// Clamping to zero lets the exact-zero kick check pass again.
			if (kickTimer < 0)
			{
				kickTimer = 0.0f;
			}
		}
	}
}
