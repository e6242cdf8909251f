/*
 * Checks SFClass's static helpers and PseudoRandomTimer against fixed examples: vector direction
 * and rotation, decay and soft clamping, shuffling and array copying, and how the timer's event
 * chance grows with the time since its last event.
 */
using System.Linq;
using SuperFunctions;
using UnityEngine;
using Xunit;

public class SuperFunctionsTests
{
	/// <summary>
	/// Writes the timer's protected elapsed time directly, so a likelihood can be read for any
	/// chosen elapsed time without stepping frames.
	/// </summary>
	class OpenTimer : PseudoRandomTimer
	{
		public float LikelihoodAfter(float elapsed, float timePeriod)
		{
			timeSinceLastEvent = elapsed;
			return Likelihood(timePeriod);
		}

		public float elapsed => timeSinceLastEvent;
	}

	[Fact]
	public void VectorHelpersMatchTheirExamples()
	{
		Assert.True(SFClass.isClockwise(new Vector2(0, -1), new Vector2(1, 0)));
		Assert.False(SFClass.isClockwise(new Vector2(0, 1), new Vector2(1, 0)));
		// A turn of 90 takes +x to +y, counterclockwise, while degreesFromVector below counts
		// clockwise from +x, giving 270 for up.
		Vector2 turned = SFClass.RotateVector(new Vector2(1, 0), 90);
		Assert.Equal(0, turned.x, 4);
		Assert.Equal(1, turned.y, 4);
		Assert.Equal(270, SFClass.degreesFromVector(new Vector2(0, 1)), 3);
		Assert.Equal(90, SFClass.degreesFromVector(new Vector2(0, -1)), 3);
	}

	[Fact]
	public void DecayAndSoftClampMatchTheirExamples()
	{
		// The values fit 10·e^(−1) ≈ 3.679, and a zero third argument leaves the 10 unchanged.
		Assert.Equal(3.68f, SFClass.DecayFloat(10, 1, 1), 2);
		Assert.Equal(10, SFClass.DecayFloat(10, 1, 0));
		// Above the max of 10, the result stays over 10 but by less than the overshoot of 2; a
		// value inside 0–10 comes back as it is.
		Assert.Equal(10.74f, SFClass.SoftClamp(12, 0, 10, 1, 1), 2);
		Assert.Equal(7, SFClass.SoftClamp(7, 0, 10, 1, 1));
	}

	[Fact]
	public void ShufflesKeepEveryElementAndDeepCopyIsNewArray()
	{
		var list = Enumerable.Range(0, 50).ToList();
		SFClass.Shuffle(list);
		int[] array = Enumerable.Range(0, 50).ToArray();
		SFClass.Shuffle(array);
		Assert.Equal(Enumerable.Range(0, 50), list.OrderBy(i => i));
		Assert.Equal(Enumerable.Range(0, 50), array.OrderBy(i => i));
		Assert.NotEqual(Enumerable.Range(0, 50), list);
		int[] copy = SFClass.DeepCopy(array);
		Assert.NotSame(array, copy);
		Assert.Equal(array, copy);
	}

	[Fact]
	public void TimerLikelihoodRisesWithTimeSinceTheLastEvent()
	{
		var timer = new OpenTimer { basePeriod = 2, correctionStrength = 2 };
		// The values fit timePeriod / basePeriod × correctionStrength^(elapsed / basePeriod − 1):
		// at elapsed 2 this gives 0.1 / 2 = 0.05, at 4 it doubles to 0.1, and at 0 it halves to
		// 0.025.
		Assert.Equal(0.05f, timer.LikelihoodAfter(2, 0.1f), 4);
		Assert.Equal(0.1f, timer.LikelihoodAfter(4, 0.1f), 4);
		Assert.Equal(0.025f, timer.LikelihoodAfter(0, 0.1f), 4);
		timer.correctionStrength = 1;
		// With a strength of 1 the power is 1, so elapsed time no longer moves the 0.05.
		Assert.Equal(0.05f, timer.LikelihoodAfter(4, 0.1f), 4);

		// A chance over 1 always fires, and the count starts over
		Assert.True(timer.IncrementTimer(3));
		Assert.Equal(0, timer.elapsed);
	}
}
