/*
 * Destroys its object once lifeTime seconds pass. Until then its MultiShooter fires once at Start,
 * or, with repeatsShots, every shotRepeatTime seconds after turning rotatePerRepeat degrees about
 * y.
 */
using UnityEngine;

public class TempShooterController : MonoBehaviour 
{
	protected float lifeTimer;
	[Range(0, 2000)]
	public float lifeTime = 4.0f;
	[Header("Shot Repeats")]
	public bool repeatsShots;
	public float shotRepeatTimer;
	public float shotRepeatTime = 5;
	public float rotatePerRepeat = 45.0f;
	
	void Start()
	{
		if (!repeatsShots)
			GetComponent<MultiShooter>().Shoot();
	}
	
	void Update()
	{
		lifeTimer += Time.deltaTime;
		
		if(lifeTimer > lifeTime)
		{
			Die();
		}
		if (repeatsShots)
		{
			shotRepeatTimer += Time.deltaTime;
			// There is no repeat shot at Start; the first comes after one full shotRepeatTime.
			if (shotRepeatTimer > shotRepeatTime)
			{
				transform.Rotate(0, rotatePerRepeat, 0);
				GetComponent<MultiShooter>().Shoot();
				shotRepeatTimer = 0;
			}
		}
	}
	
	void Die()
	{
		Destroy(this.gameObject);
	}
}
