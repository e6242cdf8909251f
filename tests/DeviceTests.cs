using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeviceTests : SceneTest
{
	static DeviceShotPattern Pattern(int category, int loops, params int[][] shots)
	{
		var pattern = new DeviceShotPattern { waveCategory = category, numLoops = loops, reverseEachLoop = loops > 1, timeBetweenShots = 0.1f };
		pattern.shots = shots.Select(cannons => new DeviceShot { cannonNumbers = cannons.ToList() }).ToList();
		return pattern;
	}

	// Steps until the device has fired the given number of shots, and names the cannons of each
	static string Fire(WavePatternController device, int shots)
	{
		var seen = new HashSet<BulletController>();
		string fired = "";
		for (int frame = 0; frame < 5000 && fired.Count(c => c == ' ') < shots; frame++)
		{
			Engine.Step();
			List<BulletController> fresh = Object.FindObjectsOfType<BulletController>().Where(seen.Add).ToList();
			if (fresh.Count > 0)
				fired += string.Concat(fresh.Select(b => b.transform.position.x)) + " ";
		}
		return fired;
	}

	static WavePatternController Device(params DeviceShotPattern[] patterns)
	{
		GameObject folder = new GameObject("Cannons");
		for (int i = 0; i < 3; i++)
		{
			GameObject cannon = Child(folder, "Cannon");
			cannon.transform.position = new Vector3(i, 0, 0);
			cannon.AddComponent<MultiShooter>().bullet = BulletPrefab(0);
		}
		foreach (DeviceShot shot in patterns.SelectMany(p => p.shots))
			shot.shooterFolder = folder;
		WavePatternController device = new GameObject("Device").AddComponent<WavePatternController>();
		device.isOn = true;
		device.timeBetweenPatterns = 0.5f;
		device.patterns.AddRange(patterns);
		return device;
	}

	[Fact]
	public void DeviceAlternatesCategoriesAndReversesLoops()
	{
		// Cannon 9 is past the folder's three children and is skipped
		WavePatternController device = Device(Pattern(0, 2, new[] { 0 }, new[] { 1 }), Pattern(1, 1, new[] { 2, 9 }));
		string fired = Fire(device, 10);
		Assert.Contains(fired, new[] { "0 1 1 0 2 0 1 1 0 2 ", "2 0 1 1 0 2 0 1 1 0 " });
	}

	[Fact]
	public void DeviceWhosePatternsShareOneCategoryKeepsFiring()
	{
		WavePatternController device = Device(Pattern(3, 1, new[] { 0, 1 }), Pattern(3, 1, new[] { 2 }));
		Assert.Equal(6, Fire(device, 6).Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Length);
	}

	[Fact]
	public void MultiShooterSpreadsItsVolleyAroundItsFacing()
	{
		MultiShooter shooter = Shooter(BulletPrefab(0), 90);
		shooter.bulletCount = 3;
		shooter.spreadAngle = 90;
		shooter.Shoot();
		Engine.Step();

		Vector3[] facings = Object.FindObjectsOfType<BulletController>().Select(b => b.transform.forward).ToArray();
		Near(new Vector3(0.71f, 0, 0.71f), facings[0]);
		Near(new Vector3(1, 0, 0), facings[1]);
		Near(new Vector3(0.71f, 0, -0.71f), facings[2]);
	}

	[Fact]
	public void TempShooterFiresOnceOrRepeatsTurnedAndDiesAfterItsLife()
	{
		MultiShooter once = Shooter(BulletPrefab(0), 0);
		once.gameObject.AddComponent<TempShooterController>().lifeTime = 1;
		MultiShooter repeating = Shooter(BulletPrefab(0), 0);
		TempShooterController repeater = repeating.gameObject.AddComponent<TempShooterController>();
		repeater.repeatsShots = true;
		repeater.shotRepeatTime = 0.5f;
		repeater.rotatePerRepeat = 90;
		Engine.Step(40);

		Near(new Vector3(0, 0, 1), Object.FindObjectsOfType<BulletController>()[0].transform.forward);
		Near(new Vector3(1, 0, 0), Object.FindObjectsOfType<BulletController>()[1].transform.forward);
		Engine.Step(30);
		Assert.True(once == null);
		Assert.Equal(3, Object.FindObjectsOfType<BulletController>().Length);
		Engine.Step(200);
		Assert.True(repeating == null);
	}

	[Fact]
	public void TrailGrowsAndScalesWithItsBullet()
	{
		GameObject bullet = BulletPrefab(1);
		bullet.transform.localScale = new Vector3(2, 2, 2);
		GameObject trail = Engine.Prefab("Trail");
		trail.transform.parent = bullet.transform;
		TrailController controller = trail.AddComponent<TrailController>();
		controller.trail = trail.AddComponent<TrailRenderer>();
		controller.trail.startWidth = 0.5f;
		controller.scalesWithBullet = true;
		Shooter(bullet, 0).Shoot();
		Engine.Step(60);

		TrailRenderer shown = Object.FindObjectsOfType<TrailRenderer>().Single();
		Assert.Equal(1.25f, shown.time, 3);
		Assert.Equal(1, shown.startWidth);
	}

	[Fact]
	public void WallBouncesBoxesBackTwiceAsFast()
	{
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<Collider>().radius = 1;
		wall.AddComponent<boxesBounce>();
		wall.transform.position = new Vector3(0, 0, 3);
		GameObject box = new GameObject("Box") { tag = "Box" };
		box.AddComponent<Collider>();
		box.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
		GameObject ball = new GameObject("Ball");
		ball.AddComponent<Collider>();
		ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -3);
		ball.transform.position = new Vector3(0, 0, 6);
		Engine.Step(40);

		Near(new Vector3(0, 0, -6), box.GetComponent<Rigidbody>().velocity);
		// The ball is no box: it stops at the wall
		Near(new Vector3(0, 0, 0), ball.GetComponent<Rigidbody>().velocity);
	}
}
