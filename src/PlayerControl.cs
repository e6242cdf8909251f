/*
 * Each frame, turns one player's input into rigidbody velocity, facing, animator parameters and
 * sounds; the axes and buttons are named with playerSuffix. Pause toggles Time.timeScale between 0
 * and 1. The roll and kick timers advance by the cached delta dT, so they stop while paused. Dodge
 * starts a roll that is lifted along rollCurve during its boost window and then slowed until
 * rollLength.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour 
{
	public string playerSuffix;
	public float speed;
	public float rollSpeedBoost;
	public float rollSpeedSlow;
	public float rollLength;
	public float rollBoostLength;
	public AnimationCurve rollCurve;
	private bool midRoll;
	private float rollTime;
	public GameObject kickwave;
	public float kickCooldown;
	private float kickTimer;
	public PlayerManager manager;
	public Animator animationControl;
	[Header("Sounds")]
	public SoundCall kickwaveSound;
	public SoundCall jumpSound;

	protected  float dT;
	
	void Update () 
	{
		dT = Time.deltaTime;
		
		if(Input.GetButtonDown("Pause_" + playerSuffix))
		{
			if(Time.timeScale == 0.0f)
			{
				Time.timeScale = 1.0f;

			}
			else
			{
				Time.timeScale = 0.0f;
			}
		}
		
		Vector3 moveDir = new Vector3(Input.GetAxis("Horizontal_" + playerSuffix), 0.0f, Input.GetAxis("Vertical_" + playerSuffix));

		// Clamps stick length to 1 so diagonals are not faster: (1, 0, 1) has length 1.41 and
		// becomes about (0.71, 0, 0.71).
		if(moveDir.magnitude > 1.0f)
		{
			moveDir = moveDir.normalized;
		}
		
		if (moveDir.magnitude > .1f)
		{
			animationControl.SetBool("Moving", true);
			
			float angle = Vector3.Angle(moveDir, Vector3.forward);
			
			// Vector3.Angle is unsigned, so leftward input is negated: (-1, 0, 0) gives yaw -90.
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
		
		// Y is set only after facing is computed, so every velocity below also pulls downward.
		moveDir.y = -1.0f;
		
		if(Input.GetAxis("Dodge_" + playerSuffix) == 1.0 && !midRoll)
		{
			midRoll = true;
			rollTime = 0.0f;
			animationControl.SetTrigger("Jumping");
			SoundManager.instance.PlaySound(jumpSound, gameObject);
		}
		
		if(midRoll)
		{
			rollTime += dT;
			
			if(rollTime <= rollBoostLength)
			{
				// The curve is sampled over the whole roll: with rollLength 0.5, at rollTime 0.1
				// it reads rollCurve at 0.2 and adds that to y.
				moveDir += new Vector3(0, rollCurve.Evaluate(rollTime/rollLength), 0);
				GetComponent<Rigidbody>().velocity = moveDir * speed * rollSpeedBoost;
			}
			else
			{
				GetComponent<Rigidbody>().velocity = moveDir * speed * (rollSpeedSlow);
				// If rollBoostLength is not below rollLength, the roll ends on the first frame
				// after the boost window.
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
			Vector3 temp = transform.position;
			temp.y = 0.0f;

			Instantiate(kickwave, temp, Quaternion.identity);
			kickTimer = kickCooldown;
			SoundManager.instance.PlaySound(kickwaveSound, gameObject);
			animationControl.SetTrigger("Waving");
		}
		
		//Kick cooldown
		if(kickTimer > 0.0f)
		{
			kickTimer -= dT;
			
			// Clamping to exactly zero lets the kick check above pass again.
			if (kickTimer < 0)
			{
				kickTimer = 0.0f;
			}
		}
	}
}
