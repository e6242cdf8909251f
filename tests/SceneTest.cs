/*
 * Gives test classes a shared base that resets the engine before each test and assembles a level
 * in code: a tagged player manager holding a configured player prefab, a sound manager with kick
 * and jump audio children, and a camera with CamShake. Tests call BuildLevel, then drive input
 * through Press or Join, which step engine frames so the scripts react. The bullet and shooter
 * helpers build projectiles, and Near compares vectors within a tolerance.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene in code on a fresh engine, as a level would join the scripts
public abstract class SceneTest
{
	protected PlayerManager manager;
	protected AudioSource kickSource;
	protected AudioSource jumpSource;
	protected GameObject cam;

	protected SceneTest()
	{
		// xUnit builds a new instance for every test, so this reset runs before each one and keeps
		// objects from an earlier test out of later FindObjectsOfType results.
		Engine.Reset();
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	protected void BuildLevel()
	{
		GameObject players = new GameObject("Players") { tag = "PlayerManager" };
		manager = players.AddComponent<PlayerManager>();
		GameObject player = Engine.Prefab("Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<Renderer>();
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.speed = 5;
		control.rollSpeedBoost = 2;
		control.rollSpeedSlow = 0.5f;
		control.rollLength = 1;
		control.rollBoostLength = 0.5f;
		control.rollCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
		control.kickCooldown = 1;
		control.kickwave = Engine.Prefab("Kickwave");
		control.kickwave.tag = "Kickwave";
		control.kickwaveSound = SoundCall.Kickwave;
		control.jumpSound = SoundCall.Jump;
		control.animationControl = player.AddComponent<Animator>();
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.maxHealth = 3;
		// The gradient runs from black at 0 to white at 1.
		health.healthGradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(0, 0, 0), 0), new GradientColorKey(new Color(1, 1, 1), 1) } };
		manager.player = player;
		GameObject sounds = new GameObject("Sounds");
		sounds.AddComponent<SoundManager>();
		kickSource = Child(sounds, "Kickwave").AddComponent<AudioSource>();
		jumpSource = Child(sounds, "Jump").AddComponent<AudioSource>();
		cam = new GameObject("Camera");
		cam.AddComponent<CamShake>();
	}

	// Presses and releases the slot's Dodge button, and returns the player that joined
	protected static PlayerControl Join(int slot)
	{
		Press("Dodge_p" + slot, 1);
		PlayerControl[] players = Object.FindObjectsOfType<PlayerControl>();
		// Takes the last PlayerControl found as the one that joined; if none exists, indexing
		// Length - 1 on the empty array throws.
		return players[players.Length - 1];
	}

	// Holds an input for a number of frames, then lets it go
	protected static void Press(string input, int frames)
	{
		Input.SetAxis(input, 1);
		Engine.Step(frames);
		Input.SetAxis(input, 0);
		// One more frame after the release lets scripts see the axis back at 0, so Press(input, 1)
		// steps two frames in all.
		Engine.Step();
	}

	protected static GameObject BulletPrefab(float speed)
	{
		GameObject bullet = Engine.Prefab("Bullet");
		bullet.AddComponent<Collider>().radius = 0.25f;
		bullet.AddComponent<BulletController>().speed = speed;
		return bullet;
	}

	protected static MultiShooter Shooter(GameObject bullet, float yaw)
	{
		MultiShooter shooter = new GameObject("Shooter").AddComponent<MultiShooter>();
		shooter.bullet = bullet;
		// The yaw turns about the y axis, so 0 leaves the shooter facing +z and 90 turns it to
		// face +x.
		shooter.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return shooter;
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Compares the length of the difference, strictly below the tolerance: with the default
		// 0.01, an offset of (0.006, 0.006, 0), about 0.0085 long, passes, while (0.01, 0, 0)
		// fails.
		Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
	}
}
