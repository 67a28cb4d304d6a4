using UnityEngine;

/// <summary>
/// Ease curves in the shape of EaseDelegate: t is the elapsed time of the duration d, b the
/// start value and c the change, so t = 0 gives b and t = d gives b + c.
/// </summary>
public static class EaseManager
{
    public static float easeOutQuad(float t, float b, float c, float d)
    {
        t /= d;
        return -c * t * (t - 2f) + b;
    }

    public static float easeInSine(float t, float b, float c, float d)
    {
        return -c * Mathf.Cos(t / d * (Mathf.PI / 2f)) + c + b;
    }

    public static float easeInOutSine(float t, float b, float c, float d)
    {
        return -c / 2f * (Mathf.Cos(Mathf.PI * t / d) - 1f) + b;
    }
}
