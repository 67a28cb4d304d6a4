using UnityEngine;

/// <summary>
/// 오픈 했을 때 효과
/// </summary>
public enum STAGE_OPEN_EFFECT
{
    /// <summary>
    /// Values start at 1, so default(STAGE_OPEN_EFFECT), which is 0, matches no named value.
    /// </summary>
    SOE_MOVE_STAGE = 1,
    SOE_MOVE_THEME,
    SOE_HAVE_SPECIAL_EFFECT
}
