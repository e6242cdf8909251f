/*
 * While isOn, counts timeToNextShot down and, when it runs out, fires one DeviceShot by calling
 * Shoot on MultiShooter children of that shot's shooterFolder. A pattern plays its shots list
 * numLoops times, reversed on odd loops when reverseEachLoop is set, and is then cleared with its
 * category recorded so the next Shoot picks a new one. The wait is the pattern's timeBetweenShots
 * while a pattern runs and timeBetweenPatterns after it ends.
 */
using UnityEngine;
using System.Collections.Generic;

//Fires shot patterns one shot at a time, picking each new pattern from a different category than the last
public class WavePatternController : MonoBehaviour 
{
	protected DeviceShotPattern currentPattern;
	protected DeviceShotPattern lastPattern;
	protected int shotsThisLoop;
	protected int loopsThisPattern;
	[Header("On Switch")]
	public bool isOn;
	[Header("Pacing")]
	[Range(0, 10)]
	public float timeBetweenPatterns = 2.0f;
	/// <summary>
	/// This only counts down while isOn, so the first shot comes after 5 s of on-time.
	/// </summary>
	protected float timeToNextShot = 5.0f;
	[Header("Shot Patterns")]
	public List<DeviceShotPattern> patterns = new List<DeviceShotPattern>();
	protected List<DeviceShotPattern> qualifiedPatterns = new List<DeviceShotPattern>();
	protected List<DeviceShotPattern> disqualifiedPatterns = new List<DeviceShotPattern>();
	/// <summary>
	/// Starts at -1, so the first pick leaves out only patterns whose category is -1.
	/// </summary>
	protected int lastPatternType = -1;
	
	protected void Update () 
	{
		if (isOn)
		{
			UpdateShotTimer();
		}
	}
	
	protected void UpdateShotTimer()
	{
		timeToNextShot -= Time.deltaTime;
		
		if (timeToNextShot <= 0.0f)
		{
			Shoot();
		}
	}
	
	protected void Shoot()
	{
		if (currentPattern != null)
		{
			FireNextPatternShot();
		}
		else
		{
			// With an empty patterns list currentPattern stays null, nothing fires, and the wait
			// is timeBetweenPatterns.
			SetNextPattern();
			if (currentPattern != null)
				FireNextPatternShot();
		}
		
		//Wait between shots during a pattern, and longer once it is done
		if (currentPattern != null)
		{
			timeToNextShot = currentPattern.timeBetweenShots;
		}
		else
		{
			timeToNextShot = timeBetweenPatterns;
		}
	}
	
	protected void FireNextPatternShot()
	{
		//Odd loops run backwards when the pattern reverses
		if (currentPattern.reverseEachLoop && loopsThisPattern % 2 == 1)
		{
			// Reverse index: with 4 shots, on loop 1 with shotsThisLoop 0 this reads index 3, then
			// 2, 1 and 0.
			FireCannons(currentPattern.shots[currentPattern.shots.Count - 1 - shotsThisLoop]);
		}
		else
		{
			FireCannons(currentPattern.shots[shotsThisLoop]);
		}
		
		shotsThisLoop++;
		
		if (shotsThisLoop >= currentPattern.shots.Count)
		{
			// Example: 3 shots with numLoops 2 fire six shots, then the pattern is cleared, so
			// Shoot waits timeBetweenPatterns.
			loopsThisPattern++;
			shotsThisLoop = 0;
			
			if (loopsThisPattern >= currentPattern.numLoops)
			{
				loopsThisPattern = 0;
				lastPattern = currentPattern;
				lastPatternType = currentPattern.waveCategory;
				currentPattern = null;
			}
		}
	}
	
	protected void FireCannons(DeviceShot shot)
	{
		if (shot.shooterFolder != null)
		{
			for (int i = 0; i < shot.cannonNumbers.Count; i++)
			{
				// Cannon indexes at or past the child count are skipped.
				if (shot.shooterFolder.transform.childCount > shot.cannonNumbers[i])
				{
					shot.shooterFolder.transform.GetChild(shot.cannonNumbers[i]).GetComponent<MultiShooter>().Shoot();
				}
			}
		}
	}
	
	protected void SetNextPattern()
	{
		SetQualifiedPatterns();
		
		if (qualifiedPatterns.Count == 0)
		{
			// If every pattern shares the last category, all become eligible again, so a category
			// can repeat.
			qualifiedPatterns.AddRange(patterns);
		}
		
		if (qualifiedPatterns.Count > 0)
		{
			currentPattern = qualifiedPatterns[Random.Range(0, qualifiedPatterns.Count)];
		}
	}
	
	protected void SetQualifiedPatterns()
	{
		qualifiedPatterns.Clear();
		disqualifiedPatterns.Clear();
		
		for (int i = 0; i < patterns.Count; i++)
		{
			qualifiedPatterns.Add(patterns[i]);
		}
		
		//Leave out every pattern of the same category as the last one
		for (int i = 0; i < qualifiedPatterns.Count; i++)
		{
			if (qualifiedPatterns[i].waveCategory == lastPatternType && !disqualifiedPatterns.Contains(qualifiedPatterns[i]))
			{
				disqualifiedPatterns.Add(qualifiedPatterns[i]);
			}
		}
		
		for (int i = 0; i < disqualifiedPatterns.Count; i++)
		{
			qualifiedPatterns.Remove(disqualifiedPatterns[i]);
		}
	}
}

/// <summary>
/// A pattern set up in the inspector: waveCategory drives the category-switching rule, and shots
/// plays in order numLoops times.
/// </summary>
[System.Serializable]
public class DeviceShotPattern
{
	[Header("Identity")]
	public string name;
	public int waveCategory;
	[Header("Required Health Percent")]
	[Range(0, 100)]
	public int healthMax = 100;
	[Range(0, 100)]
	public int healthMin;
	[Header("Time")]
	[Range(0, 5)]
	public float timeBetweenShots = 0.5f;
	[Header("Shots")]
	[Range(1, 5)]
	public int numLoops = 1;
	public bool reverseEachLoop;
	public List<DeviceShot> shots = new List<DeviceShot>();
}

[System.Serializable]
public class DeviceShot
{
	public GameObject shooterFolder;
	[Range(-5, 10)]
	public float speedBonus;
	public List<int> cannonNumbers = new List<int>();
}
