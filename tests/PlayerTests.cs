using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	public PlayerTests()
	{
		BuildLevel();
	}

	[Fact]
	public void DodgeJoinsEachSlotOnce()
	{
		PlayerControl first = Join(1);
		PlayerControl third = Join(3);
		Join(1);

		Assert.Equal(new[] { "p1", "p3" }, Object.FindObjectsOfType<PlayerControl>().Select(p => p.playerSuffix));
		Assert.Equal(0, first.transform.position.x);
		Assert.Equal(-1, third.transform.position.x);
		Assert.Equal(-4.5f, third.transform.position.z);
		Assert.Equal(2, manager.PlayerAliveCount);
		Assert.Equal(new[] { 1, 0, 1, 0, 0, 0, 0, 0 }, manager.playerTracker);
	}

	[Fact]
	public void MovesAndFacesItsInputAtCappedSpeed()
	{
		PlayerControl player = Join(1);
		Engine.Step(10);
		Vector3 start = player.transform.position;
		Input.SetAxis("Horizontal_p1", -1);
		Input.SetAxis("Vertical_p1", 1);
		Engine.Step(60);

		// A diagonal is no faster than speed 5, and a leftward input turns the yaw negative
		Near(new Vector3(-3.54f, 0, 3.54f), player.transform.position - start);
		Near(new Vector3(-0.71f, 0, 0.71f), player.transform.forward);
		Assert.True(player.animationControl.GetBool("Moving"));
		Input.SetAxis("Horizontal_p1", 0);
		Input.SetAxis("Vertical_p1", 0);
		Engine.Step();
		Assert.False(player.animationControl.GetBool("Moving"));
	}

	[Fact]
	public void RollBoostsThenSlowsThenEnds()
	{
		PlayerControl player = Join(1);
		Rigidbody body = player.GetComponent<Rigidbody>();
		Input.SetAxis("Horizontal_p1", 1);
		Input.SetAxis("Dodge_p1", 0.5f);
		Engine.Step();
		Assert.Equal(5, body.velocity.x, 3);

		Press("Dodge_p1", 1);
		Assert.Equal(10, body.velocity.x, 3);
		Assert.Equal(1, jumpSource.playCount);
		Assert.Contains("Jumping", player.animationControl.triggers);
		Engine.Step(30);
		Assert.Equal(2.5f, body.velocity.x, 3);
		Engine.Step(31);
		Assert.Equal(5, body.velocity.x, 3);
		Assert.Equal(1, jumpSource.playCount);
	}

	[Fact]
	public void KicksOncePerCooldownWithItsSound()
	{
		PlayerControl player = Join(1);
		Assert.Null(GameObject.FindGameObjectWithTag("Kickwave"));
		Press("Kick_p1", 1);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Kickwave"));
		Assert.Equal(1, kickSource.playCount);

		Engine.Step(30);
		Press("Kick_p1", 1);
		Assert.Equal(1, kickSource.playCount);
		Engine.Step(30);
		Press("Kick_p1", 1);
		Assert.Equal(2, kickSource.playCount);
		Assert.Equal(2, player.animationControl.triggers.Count(t => t == "Waving"));
	}

	[Fact]
	public void PauseFreezesTimeUntilPressedAgain()
	{
		PlayerControl player = Join(1);
		Press("Pause_p1", 1);
		Assert.Equal(0, Time.timeScale);
		Vector3 paused = player.transform.position;
		Input.SetAxis("Horizontal_p1", 1);
		Engine.Step(30);
		Assert.Equal(paused, player.transform.position);

		Press("Pause_p1", 1);
		Assert.Equal(1, Time.timeScale);
		Engine.Step(30);
		Assert.True(player.transform.position.x > paused.x);
	}

	[Fact]
	public void OlderControlSchemeMovesAtItsSpeedAtAnyFrameRate()
	{
		GameObject player = new GameObject("Old player");
		Rigidbody body = player.AddComponent<Rigidbody>();
		PlayerControl1 control = player.AddComponent<PlayerControl1>();
		control.playerSuffix = "p1";
		control.speed = 5;
		control.animationControl = player.AddComponent<Animator>();
		Input.SetAxis("Horizontal_p1", 1);
		Engine.Step(60);

		Assert.Equal(5, body.velocity.x, 3);
		Assert.Equal(5, player.transform.position.x, 2);
		Near(new Vector3(1, 0, 0), player.transform.forward);

		Engine.frameTime = 1 / 30.0f;
		Engine.Step(30);
		Engine.frameTime = 1 / 60.0f;
		Assert.Equal(5, body.velocity.x, 3);
		Assert.Equal(10, player.transform.position.x, 2);
	}

	[Fact]
	public void BulletHitsDamageShakeAndALastHitKillsOnce()
	{
		PlayerControl player = Join(1);
		Join(2);
		Renderer look = player.GetComponent<Renderer>();
		GameObject bullet = BulletPrefab(10);
		Object.Instantiate(bullet, new Vector3(0, 0.5f, -2), Quaternion.Euler(0, 180, 0));
		Engine.Step(20);

		Assert.Empty(Object.FindObjectsOfType<BulletController>());
		Assert.Equal(2 / 3.0f, look.material.color.r, 3);
		Assert.NotEqual(0, cam.transform.position.magnitude);

		// Two bullets land together on the last hit: the player dies once
		player.GetComponent<PlayerHealth>().TakeDamage(1);
		Object.Instantiate(bullet, player.transform.position, Quaternion.identity);
		Object.Instantiate(bullet, player.transform.position, Quaternion.identity);
		Engine.Step();

		Assert.True(player == null);
		Assert.Equal(1, manager.PlayerAliveCount);
	}

	[Fact]
	public void RegenRisesEachTickUpToTheCap()
	{
		PlayerControl player = Join(1);
		PlayerHealth health = player.GetComponent<PlayerHealth>();
		Renderer look = player.GetComponent<Renderer>();
		health.regenPerSecond = 1;
		health.TakeDamage(2);
		Assert.Equal(1 / 3.0f, look.material.color.g, 3);

		Engine.Step(62);
		Assert.Equal(2 / 3.0f, look.material.color.g, 3);
		Engine.Step(300);
		health.TakeDamage(1);
		Assert.Equal(2 / 3.0f, look.material.color.g, 3);
	}
}
