/// <summary>
/// decrease_fever_gauge(n): takes n from the fever gauge.
/// </summary>
public class BossDecreaseFeverGauge : BossSkillBase
{
	protected override void DoSkill()
	{
		XCSingleton<MagneticPuzzle.GameManager>.instance.AddFeverGauge(MagneticPuzzle.ADD_FEVER_GAUGE_TYPE.BLOCK_DAMAGED, -GetIntParam(0));
	}
}
