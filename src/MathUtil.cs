using UnityEngine;

public static class MathUtil
{
    /// <summary>
    /// Picks an index with a chance in proportion to its ratio: ratios 1, 3 give index 1 three
    /// times as often as index 0. Zero ratios are never picked unless all are zero, then 0.
    /// </summary>
    public static int PickRandomByRatio(float[] ratios)
    {
        float total = 0f;
        for (int i = 0; i < ratios.Length; ++i)
        {
            total += Mathf.Max(ratios[i], 0f);
        }

        if (total <= 0f)
        {
            return 0;
        }

        float pick = Random.Range(0f, total);
        for (int i = 0; i < ratios.Length; ++i)
        {
            float ratio = Mathf.Max(ratios[i], 0f);
            if (ratio > 0f && pick < ratio)
            {
                return i;
            }
            pick -= ratio;
        }

        // Random.Range may return the upper bound itself: that falls to the last weighted index.
        for (int i = ratios.Length - 1; i >= 0; --i)
        {
            if (ratios[i] > 0f)
            {
                return i;
            }
        }
        return 0;
    }
}
