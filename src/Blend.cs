/*
 * Blends start toward end by rate: rate 0 gives start, 1 gives end, 0.25 from 0 to 8 gives 2.
 */
using UnityEngine;

public class Blend
{
    public static float Linear(float rate, float start, float end)
    {
        return start * (1.0f - rate) + end * rate;
    }
}
