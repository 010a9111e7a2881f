/*
 * Checks the game's rules directly: the random target picker run 100 times, the three wave
 * formulas at points with known values, and how GetWave spreads its samples over the bounds.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public partial class GameTests
{
	[Fact]
	public void RandomPuzzleGivesEachShapeZeroAPairOrADiagonalOnce()
	{
		Load("main");
		Controller c = Controller._;
		// The picker is private, so it is called through reflection on the loaded controller.
		MethodInfo random = typeof(Controller).GetMethod("GetGoodRandomPuzzleTargets", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int run = 0; run < 100; run++)
		{
			random.Invoke(c, null);
			int zeros = 0, pairs = 0, diagonals = 0;
			// Each target counts in the first class it matches: zero, a diagonal with x = y from
			// 0.15 to 0.75, or a pair with x from -1 to -0.3 and |y| from 0.8 to 1; exactly one of
			// each is required.
			foreach (Vector2 t in new[] { c.hexTarget, c.circTarget, c.triTarget })
				if (t.x == 0 && t.y == 0) zeros++;
				else if (t.x == t.y && t.x >= 0.15f && t.x <= 0.75f) diagonals++;
				else if (t.x >= -1 && t.x <= -0.3f && Mathf.Abs(t.y) >= 0.8f && Mathf.Abs(t.y) <= 1) pairs++;
			Assert.Equal(new[] { 1, 1, 1 }, new[] { zeros, pairs, diagonals });
		}
	}

	[Fact]
	public void WaveFormsAtKnownPoints()
	{
		float top = 2 / Mathf.PI;
		// The square wave reaches +2/π and -2/π at these points, and the sine wave gives the same
		// top at π/10.
		Assert.Equal(top, CreateWaveForms.squareWave(0, 0, 1), 5);
		Assert.Equal(-top, CreateWaveForms.squareWave(-1, 0, 1), 5);
		Assert.Equal(top, CreateWaveForms.sineWave(Mathf.PI / 10, 1, 1), 5);
		Assert.Equal(-0.5f, CreateWaveForms.triangleWave(-Mathf.PI / 2, 0, 0.5f), 5);
		Assert.Equal(0.25f, CreateWaveForms.triangleWave(Mathf.PI / 4, 0, 0.5f), 5);
	}

	[Fact]
	public void GetWaveSpansTheBoundsAndScalesByHalfTheHeight()
	{
		// Identity function, 10 by 4 bounds, 150 samples: x starts at -5 and steps by 10/150, so
		// sample 75 is at x = 0 and its y is 0.
		Vector2[] wave = WaveGenerator.GetWave(x => x, new Vector2(10, 4), 150);
		Assert.Equal(150, wave.Length);
		Assert.Equal(-5, wave[0].x, 4);
		Assert.Equal(5 - 10f / 150, wave[149].x, 4);
		Assert.Equal(-5 * Mathf.PI * 2, wave[0].y, 3);
		Assert.Equal(0, wave[75].y, 3);
		Vector2[] test = WaveGenerator.TestWave(new Vector2(2, 2));
		Assert.Equal(1500, test.Length);
		// A quarter and three quarters of the way through its 1500 samples the test wave is at -1
		// and 1.
		Assert.Equal(-1, test[375].y, 4);
		Assert.Equal(1, test[1125].y, 4);
	}
}
