/*
 * A character skill that adds score: the active and passive uses launch the same moving effect on
 * the game GUI, and when it calls OnAddScore the skill's first parameter, cut to an int, is added
 * to the score and shown.
 */
using UnityEngine;

public class ScoreUp : CharacterSkillBase {

	public BlockEffectController m_blockEffect;

	public ScoreUp(){

	}

	public override void DoActiveSkill() {		
		m_blockEffect = XCSingleton<XCObjectPool>.instance.CreateNGUIObject( "SkillMovingEffect", XCSingleton<MagneticPuzzle.GameGUIManager>.instance.gameObject, string.Empty ).GetComponent<BlockEffectController>();
		m_blockEffect.Init( null, null, 0, false, OnAddScore );
	}

	public void OnAddScore( BlockEffectController blockEffect ){
		// Clearing the field is what lets the update methods report the effect as done.
		m_blockEffect = null;
		XCSingleton<MagneticPuzzle.GameManager>.instance.AddScore( (int)GetSkillParam( 0 ) );
		XCSingleton<MagneticPuzzle.GameGUIManager>.instance.guiScoreEffectCtrl.PlayScoreEffect( (int)GetSkillParam( 0 ) );
	}

	public override bool OnUpdateActiveSkillEffect(){
		if( m_blockEffect == null )	return true;
		return false;
	}

	/////////////////////////////////////////////////////////////////

	public override void DoPassiveSkill() {
		m_blockEffect = XCSingleton<XCObjectPool>.instance.CreateNGUIObject( "SkillMovingEffect", XCSingleton<MagneticPuzzle.GameGUIManager>.instance.gameObject, string.Empty ).GetComponent<BlockEffectController>();
		m_blockEffect.Init( null, null, 0, false, OnAddScore );
	}

	public override bool OnUpdatePassiveSkillEffect(){
		if( m_blockEffect == null )	return true;
		return false;
	}

}
