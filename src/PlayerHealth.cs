/*
 * Holds health that starts at maxHealth, is lowered by TakeDamage and is raised by a regen tick
 * roughly once a second. It tints the renderer from healthGradient by the fraction of maxHealth
 * left. At zero health it decrements the manager's alive count and destroys its object.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour 
{
	public Gradient healthGradient;
	public PlayerManager playerManager;
	[Header("Health Cap")]
	public float maxHealth;
	protected float curHealth;
	[Header("Regen")]
	public float regenPerSecond;
	protected float tickTimer;
	protected float tickTime = 1.0f;

	// Use this for initialization
	void Start () 
	{
		curHealth = maxHealth;
		playerManager = GameObject.FindGameObjectWithTag("PlayerManager").GetComponent<PlayerManager>();		
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		tickTimer += Time.deltaTime;
		
		// Tick resets the timer to zero, so any time past tickTime is dropped.
		if (tickTimer > tickTime)
		{
			Tick();
		}
	}
	
	protected void Tick()
	{
		tickTimer = 0.0f;
		
		Regen();
	}
	
	public void TakeDamage(float damageAmount)
	{
		curHealth -= damageAmount;
		if(curHealth <= 0.0f) 
		{
			curHealth = 1000.0f;
			Die();
		}
		UpdateColor();
		CamShake.instance.AddKick(1.0f);
	}
	
	protected void Regen()
	{
		// Each tick adds regenPerSecond * tickTime, capped at the maximum: regen 5, max 100 and
		// current 97 give 100.
		curHealth = Mathf.Min(curHealth + regenPerSecond * tickTime, maxHealth);
		UpdateColor();
	}
	
	protected void UpdateColor()
	{
		// The gradient is sampled at the health fraction: 25 of 100 reads it at 0.25, so maxHealth
		// must be nonzero.
		GetComponent<Renderer>().material.color = healthGradient.Evaluate(curHealth / maxHealth);
	}
	
	protected void Die()
	{
		playerManager.PlayerAliveCount--;
		Destroy(gameObject);
	}
}
