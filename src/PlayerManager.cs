/*
 * Spawns players on demand: the first Dodge press for slot pN creates a player at that slot's x
 * offset and sets its suffix to "pN". playerTracker marks joined slots so each slot spawns only
 * once.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour 
{
	public GameObject player;
	public int [] playerTracker;
	public int [] spawnOffsets;
	public int PlayerAliveCount;

	// Use this for initialization
	void Start () 
	{
		playerTracker = new int[8];
		
		for (int i = 0; i < 8; i++)
		{
			playerTracker[i] = 0;
		}
		// Spawn positions alternate outward: slots 1, 2 and 3 sit at x 0, 1 and -1.
		spawnOffsets = new int[]{0,1,-1,2,-2,3,-3,4};
		PlayerAliveCount = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i = 1; i <= 8; i++)
		{
			if(playerTracker[i - 1] == 0 && Input.GetButtonDown("Dodge_p" + i))
			{
				playerTracker[i - 1] = 1;
				Vector3 spawnPos = new Vector3(spawnOffsets[i - 1], 0.51f, -4.5f);
				
				GameObject temp = Instantiate(player, spawnPos, Quaternion.identity);
				
				temp.GetComponent<PlayerControl>().playerSuffix = "p" + i;
				PlayerAliveCount++;
			}
		}
	}
}
