/// <summary>
/// blocking_fever_gauge(turns): the fever gauge does not fill while the skill is on the board.
/// BossBase keeps a turn's skills until the next turn start, so the block lasts that turn; the
/// turns parameter is not reached.
/// </summary>
public class BossBlockingFeverGauge : BossSkillBase
{
	private int m_blockedGauge = -1;

	protected override void DoSkill()
	{
		m_blockedGauge = XCSingleton<MagneticPuzzle.GameManager>.instance.feverGauge;
	}

	public override void OnUpdatePhae(MagneticPuzzle.GAME_PHASE gamePhase)
	{
		if (m_blockedGauge < 0)
			return;

		int gain = XCSingleton<MagneticPuzzle.GameManager>.instance.feverGauge - m_blockedGauge;
		if (gain > 0 && XCSingleton<MagneticPuzzle.GameManager>.instance.feverPhase != MagneticPuzzle.FEVER_PHASE.FEVER_PLAYING)
			XCSingleton<MagneticPuzzle.GameManager>.instance.AddFeverGauge(MagneticPuzzle.ADD_FEVER_GAUGE_TYPE.BLOCK_DAMAGED, -gain);
	}
}
