using UnityEngine;

/// <summary>
/// add_turn(n): the stage gets n more turns, as the add-turn booster gives them.
/// </summary>
public class AddTurn : CharacterSkillBase
{
	public AddTurn()
	{
	}

	public override void DoActiveSkill()
	{
		XCSingleton<MagneticPuzzle.GameManager>.instance.gameCondition.AddBoosterTurn((int)GetSkillParam(0));
		XCSingleton<MagneticPuzzle.GameManager>.instance.PunchingTurnText(true);
	}

	public override void DoPassiveSkill()
	{
		DoActiveSkill();
	}
}
