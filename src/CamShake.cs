using UnityEngine;
using SuperFunctions;

//Shakes the camera it sits on by a kick that decays over time
public class CamShake : MonoBehaviour
{
	public static CamShake instance;
	[Header("Shake")]
	public float decayRate = 4.0f;
	public float offsetPerKick = 0.2f;
	protected float kick;
	protected Vector3 restPosition;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		restPosition = transform.position;
	}

	void Update()
	{
		kick = SFClass.DecayFloat(kick, decayRate, Time.deltaTime);
		float reach = kick * offsetPerKick;
		transform.position = restPosition + new Vector3(Random.Range(-reach, reach), Random.Range(-reach, reach), 0.0f);
	}

	public void AddKick(float amount)
	{
		kick += amount;
	}
}
