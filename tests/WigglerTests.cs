using System.Linq;
using UnityEngine;
using Xunit;

public class WigglerTests : SceneTest
{
	// Fires one wiggler from four prefabs that each list the four, and returns the chain once it has formed
	static WigglerBulletController[] FireChain(float yaw)
	{
		GameObject[] prefabs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			prefabs[i] = Engine.Prefab("Wiggler " + i);
			WigglerBulletController wiggler = prefabs[i].AddComponent<WigglerBulletController>();
			wiggler.speed = 2;
			wiggler.sineCurve = new AnimationCurve(new Keyframe(0, 1));
			prefabs[i].AddComponent<Collider>().radius = 0.25f;
		}
		foreach (GameObject prefab in prefabs)
			prefab.GetComponent<WigglerBulletController>().wigglerBulletPrefabs.AddRange(prefabs);
		Shooter(prefabs[0], yaw).Shoot();
		Engine.Step(2);
		return Object.FindObjectsOfType<WigglerBulletController>();
	}

	[Fact]
	public void ChainOfFourFollowsItsLeader()
	{
		WigglerBulletController[] chain = FireChain(0);
		Assert.Equal(4, chain.Length);
		Assert.All(chain, w => Assert.Equal(chain, w.controllersInWiggler));
		Vector3[] start = chain.Select(w => w.transform.position).ToArray();
		Engine.Step(60);

		Assert.True(chain[0].transform.position.z > start[0].z + 1.9f);
		for (int i = 1; i < 4; i++)
			Assert.True(chain[i].transform.position.z > start[i].z + 0.5f);
	}

	[Fact]
	public void DeadMembersCloseUpTheChain()
	{
		BuildLevel();
		Transform player = Join(1).transform;
		WigglerBulletController[] chain = FireChain(0);
		player.position = chain[1].transform.position;
		Engine.Step();
		Assert.True(chain[1] == null);
		Assert.All(chain.Skip(2), w => Assert.Equal(new[] { chain[0], chain[2], chain[3] }, w.controllersInWiggler));

		// A dead leader hands the lead to the next, which flies on
		player.position = chain[0].transform.position;
		Engine.Step();
		Vector3 start = chain[2].transform.position;
		Engine.Step(30);
		Assert.All(chain.Skip(2), w => Assert.Equal(chain[2], w.controllersInWiggler[0]));
		Assert.True(chain[2].transform.position.z > start.z + 0.9f);
	}

	[Fact]
	public void WigglerFiredAtAnAngleWigglesAcrossItsPathAndIsFollowed()
	{
		WigglerBulletController[] chain = FireChain(90);
		Vector3 start = chain[0].transform.position;
		Engine.Step(60);

		// Facing +x, the wiggle to the right of its path runs toward -z
		Near(new Vector3(2, 0, -2), chain[0].transform.position - start, 0.1f);

		// Each follower closes a deltaTime's fraction of the gap to the one ahead
		Vector3[] before = chain.Select(w => w.transform.position).ToArray();
		Engine.Step();
		for (int i = 1; i < 4; i++)
			Near((chain[i - 1].transform.position - before[i]) * Time.deltaTime, chain[i].transform.position - before[i], 1e-4f);
	}
}
