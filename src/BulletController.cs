using UnityEngine;

//Flies forward along its own facing and damages the player it hits
public class BulletController : MonoBehaviour
{
	[Header("Movement")]
	public float speed;
	[Header("Damage")]
	public float damage = 1.0f;

	protected virtual void Update()
	{
		Move();
	}

	protected virtual void Move()
	{
		// Translate moves in the bullet's own space, so forward is its facing
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
	}

	void OnCollisionEnter(Collision collision)
	{
		PlayerHealth health = collision.collider.GetComponent<PlayerHealth>();
		if (health != null)
		{
			health.TakeDamage(damage);
			Die();
		}
	}

	public virtual void Die()
	{
		Destroy(gameObject);
	}
}
