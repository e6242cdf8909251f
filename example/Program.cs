// Stands in for the Unity engine's scene loading, input and frame loop: builds a level in code, reads
// "FRAMES NAME=VALUE ..." lines from standard input, runs the frames and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	static PlayerManager manager;
	static List<AudioSource> sources = new List<AudioSource>();
	static Transform cam;
	static Rigidbody box;

	public static void Main()
	{
		BuildLevel();
		Vector3 camRest = cam.position;
		float clock = 0.0f;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Text after # is a comment
			string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			foreach (string[] setting in words.Skip(1).Select(w => w.Split('=')))
				Input.SetAxis(setting[0], float.Parse(setting[1], CultureInfo.InvariantCulture));
			int[] played = sources.Select(s => s.playCount).ToArray();
			int frames = int.Parse(words[0]);
			Engine.Step(frames);
			clock += frames * Engine.frameTime;

			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:F2}s  {1}", clock, line.Trim()));
			foreach (PlayerControl player in Object.FindObjectsOfType<PlayerControl>())
				Console.WriteLine($"  {player.playerSuffix} at {player.transform.position} facing {player.transform.forward} velocity {player.GetComponent<Rigidbody>().velocity} colour {player.GetComponent<Renderer>().material.color}");
			Console.WriteLine($"  PlayerAliveCount {manager.PlayerAliveCount}  timeScale {Time.timeScale}  bullets {Object.FindObjectsOfType<BulletController>().Length} (wigglers {Object.FindObjectsOfType<WigglerBulletController>().Length})");
			Console.WriteLine($"  box at {box.transform.position} velocity {box.velocity}  camera offset {cam.position - camRest}");
			IEnumerable<string> sounds = sources.SelectMany((s, i) => Enumerable.Repeat(s.gameObject.name, s.playCount - played[i]));
			Console.WriteLine("  sounds: " + string.Join(", ", sounds.DefaultIfEmpty("none")));
		}
	}

	static void BuildLevel()
	{
		// Players join from this prefab when they press their Dodge button
		GameObject players = new GameObject("Players") { tag = "PlayerManager" };
		manager = players.AddComponent<PlayerManager>();
		GameObject player = Engine.Prefab("Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<Renderer>().material.color = new Color(0, 1, 0);
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.speed = 4.0f;
		control.rollSpeedBoost = 2.5f;
		control.rollSpeedSlow = 0.5f;
		control.rollLength = 0.6f;
		control.rollBoostLength = 0.3f;
		control.rollCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		control.kickwave = Engine.Prefab("Kickwave");
		control.kickCooldown = 0.5f;
		control.kickwaveSound = SoundCall.Kickwave;
		control.jumpSound = SoundCall.Jump;
		control.animationControl = player.AddComponent<Animator>();
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.maxHealth = 5.0f;
		health.regenPerSecond = 0.5f;
		health.healthGradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) } };
		manager.player = player;

		// Each sound is a child named after the call it answers
		GameObject sounds = new GameObject("Sounds");
		sounds.AddComponent<SoundManager>();
		foreach (string call in new[] { "Kickwave", "Kickwave", "Jump" })
			sources.Add(Place(new GameObject(call), sounds, new Vector3(0, 0, 0), 0).AddComponent<AudioSource>());
		cam = new GameObject("Camera").AddComponent<CamShake>().transform;
		cam.position = new Vector3(0, 10, -10);

		// The device fires its patterns through three cannons that face the players
		GameObject bullet = Engine.Prefab("Bullet");
		bullet.AddComponent<Collider>().radius = 0.25f;
		bullet.AddComponent<BulletController>().speed = 4.0f;
		TrailController trail = Place(Engine.Prefab("Trail"), bullet, new Vector3(0, 0, 0), 0).AddComponent<TrailController>();
		trail.trail = trail.gameObject.AddComponent<TrailRenderer>();
		trail.scalesWithBullet = true;
		GameObject cannons = new GameObject("Cannons");
		for (int i = 0; i < 3; i++)
		{
			MultiShooter cannon = Place(new GameObject("Cannon"), cannons, new Vector3(i * 2 - 2, 0.5f, 6), 180).AddComponent<MultiShooter>();
			cannon.bullet = bullet;
			cannon.bulletCount = 3;
			cannon.spreadAngle = 20.0f;
		}
		WavePatternController device = new GameObject("Device").AddComponent<WavePatternController>();
		device.isOn = true;
		device.patterns.Add(Pattern("Sweep", 0, 2, new[] { 0 }, new[] { 1 }, new[] { 2 }));
		device.patterns.Add(Pattern("Volley", 1, 1, new[] { 0, 1, 2 }));
		foreach (DeviceShot shot in device.patterns.SelectMany(p => p.shots))
			shot.shooterFolder = cannons;

		// A temporary shooter turns between volleys of wigglers, chains of four bullets
		GameObject[] wigglers = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			wigglers[i] = Engine.Prefab("Wiggler");
			wigglers[i].AddComponent<Collider>().radius = 0.25f;
			WigglerBulletController wiggler = wigglers[i].AddComponent<WigglerBulletController>();
			wiggler.speed = 3.0f;
			wiggler.sineCurve = new AnimationCurve(Enumerable.Range(0, 20).Select(k => new Keyframe(k * 0.5f, k % 2 == 0 ? 1 : -1)).ToArray());
		}
		foreach (GameObject wiggler in wigglers)
			wiggler.GetComponent<WigglerBulletController>().wigglerBulletPrefabs = wigglers.ToList();
		GameObject temp = Place(new GameObject("Temp shooter"), null, new Vector3(8, 0.5f, 0), -90);
		temp.AddComponent<MultiShooter>().bullet = wigglers[0];
		TempShooterController shooter = temp.AddComponent<TempShooterController>();
		shooter.repeatsShots = true;
		shooter.shotRepeatTime = 2.0f;
		shooter.rotatePerRepeat = 30.0f;
		shooter.lifeTime = 9.0f;

		// A box slides toward a wall that bounces it back
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(-10, 0, 4);
		wall.AddComponent<Collider>().radius = 1.0f;
		wall.AddComponent<boxesBounce>();
		GameObject boxObject = new GameObject("Box") { tag = "Box" };
		boxObject.transform.position = new Vector3(-10, 0, -2);
		boxObject.AddComponent<Collider>();
		box = boxObject.AddComponent<Rigidbody>();
		box.velocity = new Vector3(0, 0, 3);
	}

	static GameObject Place(GameObject child, GameObject parent, Vector3 position, float yaw)
	{
		child.transform.parent = parent?.transform;
		child.transform.position = position;
		child.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return child;
	}

	static DeviceShotPattern Pattern(string name, int category, int loops, params int[][] shots)
	{
		var pattern = new DeviceShotPattern { name = name, waveCategory = category, numLoops = loops, reverseEachLoop = loops > 1 };
		pattern.shots = shots.Select(cannons => new DeviceShot { cannonNumbers = cannons.ToList() }).ToList();
		return pattern;
	}
}
