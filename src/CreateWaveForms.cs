/*
 * Static helpers that give the height at x of a square, sine or triangle wave, each with frequency
 * 5 raised to the period and a height scale taken from the boundary.
 */
using UnityEngine;

public class CreateWaveForms  {

    private static float frequency(float period)
    {
        return Mathf.Pow(5, period);
    }

    private static float amplitude(float boundary)
    {
        // The factor is 2b/π. Asin(Sin) spans ±π/2, so the triangle wave spans exactly ±b, while
        // the square and sine waves reach ±2b/π (about ±0.64b).
        return 2 * (boundary / Mathf.PI);
    }

    public static float triangleWave(float xVal, float period, float boundary)
    {
        return Mathf.Asin(Mathf.Sin(frequency(period) * xVal)) * amplitude(boundary);
    }
    public static float squareWave(float xVal, float period, float boundary)
    {
        return Mathf.Sign(Mathf.Sin(xVal * frequency(period))) * amplitude(boundary);
    }

    public static float sineWave(float xVal, float period, float boundary)
    {
        return amplitude(boundary) * Mathf.Sin(xVal * frequency(period));
    }

}
