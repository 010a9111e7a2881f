using UnityEngine;

public class WaveGenerator
{
    // determines what yVal method will be used to generate the points for the wave
    public delegate float yValMethod(float xVal);

    /// <summary>
    /// Generates the points for a line.
    /// </summary>
    /// <param name="yVal">The method used to generate the y values.</param>
    /// <param name="bounds">The bounds used to place all the wave points. The center of the
    /// wave is placed at (0,0) of the parent object.</param>
    /// <param name="resolution">The amount of points sampled in the given wave.</param>
    /// <returns>Vector2 array of the points used to render the wave.</returns>
    public static Vector2[] GetWave(yValMethod yVal, Vector2 bounds, int resolution = 1500)
    {
        // Resolution must be positive; zero yields an empty array.
        Vector2[] wavePoints = new Vector2[resolution];

        // iterate and get points
        // Note: bounds are floats and can be outside the range of an int; thus we need to use floats.
        float xStep = bounds.x / resolution;
        // The argument passed to yVal spans from -PI*bounds.x/2 toward PI*bounds.x/2, so a width
        // of 2 samples about -PI to PI.
        float delta = Mathf.PI / resolution;
        Vector2 offset = bounds / 2;

        for (int i = 0; i < resolution; i++)
        {
            // note: the offset is subtracted so the view can always
            // see the whole range of possible points
            float xVal = (i * xStep) - offset.x;
            // Output is scaled by half the height, so results in -1..1 fill the box vertically.
            float yPoint = yVal.Invoke((i * delta * bounds.x) - (Mathf.PI * offset.x)) * offset.y;

            wavePoints[i] = new Vector2(xVal, yPoint);
        }

        return wavePoints;
    }

    private static yValMethod testWaveMethod;

    public static float yValPuzzle(float xVal)
    {
        //This function differs from yValMaster as:
        // 1. it calculates the overlapping waveform for the target to hit
        // 2. the group of waveforms is inverted (-1)

        float y1 =  CreateWaveForms.squareWave(xVal, Controller._.hexTarget.x,  Controller._.hexTarget.y) *
            Mathf.Abs(Controller._.hexTarget.y);

        float y2 = CreateWaveForms.sineWave(xVal, Controller._.circTarget.x, Controller._.circTarget.y) *
            Mathf.Abs(Controller._.circTarget.y);
        float y3 = CreateWaveForms.triangleWave(xVal, Controller._.triTarget.x, Controller._.triTarget.y) *
            Mathf.Abs(Controller._.triTarget.y);

        // Dividing by the weight sum, clamped to at least 1, keeps a blend of unit waves within
        // -1..1 and avoids dividing by zero when all weights are zero.
        return ((y1 + y2 + y3) * -1) /  
            Mathf.Clamp(Mathf.Abs(Controller._.hexTarget.y) + Mathf.Abs(Controller._.circTarget.y) + 
            Mathf.Abs(Controller._.triTarget.y), 1, float.MaxValue);
    }
    /// <summary>
    /// Same weighted blend as yValPuzzle, using the player's wave settings and without inversion.
    /// </summary>
    public static float yValMaster(float xVal)
    {
        return (yValHex(xVal) * Mathf.Abs(Controller._.hex.y) +
            yValCirc(xVal) * Mathf.Abs(Controller._.circ.y) +
            yValTri(xVal) * Mathf.Abs(Controller._.tri.y)) / 
            Mathf.Clamp(Mathf.Abs(Controller._.hex.y) + Mathf.Abs(Controller._.circ.y) + 
            Mathf.Abs(Controller._.tri.y), 1, float.MaxValue);
    }


    public static float yValHex(float xVal)
    {
        return CreateWaveForms.squareWave(xVal, Controller._.hex.x, Controller._.hex.y);
    }

    public static float yValCirc(float xVal)
    {
        return CreateWaveForms.sineWave(xVal, Controller._.circ.x, Controller._.circ.y);
    }

    public static float yValTri(float xVal)
    {
        return CreateWaveForms.triangleWave(xVal, Controller._.tri.x, Controller._.tri.y);
    }

    // for testing
    public static Vector2[] TestWave(Vector2 bounds)
    {
        if (testWaveMethod == null)
            testWaveMethod = new yValMethod(TestPoint);

        return GetWave(testWaveMethod, bounds);
    }

    private static float TestPoint(float xVal)
    {
        return Mathf.Sin(xVal);
    }
}
