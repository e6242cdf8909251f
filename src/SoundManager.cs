using UnityEngine;

public enum SoundCall
{
	Kickwave,
	Jump
}

//Plays a random source of a call's group where the caller stands
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	protected SoundGroup[] groups;

	void Awake()
	{
		instance = this;
		groups = new SoundGroup[System.Enum.GetValues(typeof(SoundCall)).Length];
		for (int i = 0; i < groups.Length; i++)
		{
			groups[i] = new SoundGroup();
		}
		// Each child has an AudioSource and is named after the SoundCall it answers; several may share a call
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			SoundCall call = (SoundCall)System.Enum.Parse(typeof(SoundCall), child.gameObject.name);
			groups[(int)call].sources.Add(child.GetComponent<AudioSource>());
		}
	}

	public void PlaySound(SoundCall call, GameObject caller)
	{
		SoundGroup group = groups[(int)call];
		AudioSource source = group.RandomSource();
		if (source != null)
		{
			source.transform.position = caller.transform.position;
			source.Play();
			group.instances.Add(new SoundInstance(source, caller));
		}
	}
}

public class SoundInstance
{
	public AudioSource source;
	public GameObject caller;

	public SoundInstance(AudioSource source, GameObject caller)
	{
		this.source = source;
		this.caller = caller;
	}
}
