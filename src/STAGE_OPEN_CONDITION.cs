using UnityEngine;

/// <summary>
/// 오픈 조건
/// </summary>
public enum STAGE_OPEN_CONDITION
{
    /// <summary>
    /// SOC_NONE is 0, so it is the value of an unset field.
    /// </summary>
    SOC_NONE = 0,
    SOC_STAGE_CLEAR,
}
