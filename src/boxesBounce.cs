using UnityEngine;

public class boxesBounce : MonoBehaviour
{
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter(Collision collision) {
        if (collision.collider.tag == "Box") {
			// Box objects need a Rigidbody.
			// Its velocity is already the one after the contact: take the one it came in with
			Vector3 velocity = collision.relativeVelocity;
			Vector3 normal = collision.contacts[0].normal;

			velocity = Vector3.Reflect(velocity, normal);
			
			// Doubles the speed after reflecting, so 3 m/s becomes 6 m/s.
			velocity *= 2;
			collision.collider.GetComponent<Rigidbody>().velocity = velocity;
		}
    }
}
