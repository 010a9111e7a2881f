/*
 * Animates the master and puzzle waves merging. Both are sampled at 1500 points, and over one
 * second the master wave slides in over the puzzle wave, with overlapping points summed, followed
 * by a 2-second hold. Controller yields on Animation; Animate starts it without waiting, guarded
 * by the animating flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveCombine: WaveDisplay
{
	bool animating = false;

	public void Animate()
	{
		if (!animating) StartCoroutine("Animation");
	}

	public System.Collections.IEnumerator Animation()
	{
		animating = true;
		yield return StartCoroutine(CombineWaves(1.0f, WaveGenerator.GetWave(WaveGenerator.yValMaster, m_bounds, 1500), WaveGenerator.GetWave(WaveGenerator.yValPuzzle, m_bounds, 1500)));
		yield return new WaitForSeconds(2.0f);
		animating = false;
	}

	private System.Collections.IEnumerator CombineWaves(float time, Vector2[] wave1, Vector2[] wave2)
	{
		float scale = 1.0f/time;
		float dx = m_bounds.x/wave1.Length;
		float t = 0.0f;
		while (t < 1.0f)
		{
			t = Mathf.Clamp01(t + scale*Time.deltaTime);

			// endPoints counts the leading puzzle-only points. At t 0.25 with 1500 samples,
			// endPoints is 1125 and the array holds 2625 points: 1125 puzzle-only, 375 summed,
			// then 1125 master-only. At t 1 all 1500 are summed.
			int endPoints = wave1.Length - (int)(wave1.Length*t);
			int maxLength = wave2.Length + endPoints;
			Vector2[] combinedPoints = new Vector2[maxLength];
			for (int i = 0; i < maxLength; i++)
			{
				if (i < endPoints) combinedPoints[i] = wave2[i];
				else if (i >= endPoints && i < wave2.Length) combinedPoints[i] = wave2[i] + wave1[i-endPoints];
				else combinedPoints[i] = wave1[i - endPoints];
				// Recomputes x at even spacing centered on zero, so the growing array stays
				// centered.
				combinedPoints[i].x = dx*i - dx*maxLength*0.5f;
			}
			DrawWaveFromPoints(combinedPoints);

			yield return null;
		}
	}
}
