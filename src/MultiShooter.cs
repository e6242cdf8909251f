using UnityEngine;

//Fires a volley of bullets spread evenly over an angle around its own facing
public class MultiShooter : MonoBehaviour
{
	[Header("Bullet")]
	public GameObject bullet;
	[Header("Spread")]
	public int bulletCount = 1;
	public float spreadAngle;

	public void Shoot()
	{
		for (int i = 0; i < bulletCount; i++)
		{
			// A single bullet flies straight. For example, 3 bullets over 90 degrees go at -45, 0 and 45.
			float angle = 0.0f;
			if (bulletCount > 1)
			{
				angle = spreadAngle * i / (bulletCount - 1) - spreadAngle / 2.0f;
			}
			Instantiate(bullet, transform.position, transform.rotation * Quaternion.Euler(0, angle, 0));
		}
	}
}
