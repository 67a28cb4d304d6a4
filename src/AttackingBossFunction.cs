/*
 * Turns damage to the attached block into pooled attack effects parented under the boss pivot.
 * OnDamageToBlock ignores hits while there is no boss or the boss is dead, and ignores hits to any
 * other block. Each remaining hit queues one entry. A lethal hit (HP 0) becomes a special attack
 * unless the block's BLOCKING_SPECIAL_ATTACK status is active. A surviving hit becomes a normal
 * attack unless BLOCKING_NORMAL_ATTACK is active. PlayingDeletingEffect spends and clears the
 * queue, and each turn start empties it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends an attack effect to the boss when this block is damaged; damage is gathered during the
/// turn and played when deletion effects run, or at the turn's end for a hit the block survives.
/// </summary>
public class AttackingBossFunction : MagneticPuzzle.BlockFunctionDelegate
{
    /// <summary>
    /// One queued hit. Only isSpecialAttack is read when the queue is played; the block and damage
    /// info are stored alongside it.
    /// </summary>
    public struct CachedDamageToBlock
    {
        public MagneticPuzzle.BlockController blockController;
        public bool isSpecialAttack;
        public MagneticPuzzle.DamageToBlockInfo dmgToBlockInfo;

        public CachedDamageToBlock(MagneticPuzzle.BlockController block, bool isSpecial, MagneticPuzzle.DamageToBlockInfo dmg)
        {
            this.blockController = block;
            this.isSpecialAttack = isSpecial;
            this.dmgToBlockInfo = dmg;
        }
    }
    List<CachedDamageToBlock> m_cachedDamageToBlock = new List<CachedDamageToBlock>();

    public override void OnTurnStart()
    {
        // Drops any hits left unplayed from the previous turn, so they never fire in a later one.
        m_cachedDamageToBlock.Clear();
    }

    /// <summary>
    /// A hit the block survives has no explosion to play it: its attack goes at the turn's end.
    /// </summary>
    public override void OnStartPhase(MagneticPuzzle.GAME_PHASE phase)
    {
        if (phase == MagneticPuzzle.GAME_PHASE.TURNEND)
            PlayingDeletingEffect();
    }

    public override void OnDamageToBlock(MagneticPuzzle.BlockController block, MagneticPuzzle.DamageToBlockInfo dmg)
    {
        if(XCSingleton<MagneticPuzzle.GameManager>.instance.bossController == null)
            return;
        if(XCSingleton<MagneticPuzzle.GameManager>.instance.bossController.IsDead)
            return;

        // Hits reported for other blocks are ignored; only this function's own block queues
        // attacks.
        if(block != blockController)
            return;

        // HP of exactly 0 marks the lethal hit that earns the special attack.
        if(block.CurHP == 0)
        {
            if(!block.GetBlockSpecialStatus(MagneticPuzzle.SPECIAL_STATUS_TYPE.BLOCKING_SPECIAL_ATTACK).IsActive )
                m_cachedDamageToBlock.Add(new CachedDamageToBlock(block, true, dmg));
        }
        else
        {
            if( ! block.GetBlockSpecialStatus(MagneticPuzzle.SPECIAL_STATUS_TYPE.BLOCKING_NORMAL_ATTACK).IsActive )
                m_cachedDamageToBlock.Add(new CachedDamageToBlock(block, false, dmg));
        }
    }

    /// <summary>
    /// Spawns one effect per queued hit, in queue order, then clears the queue. A second call, such
    /// as the one at TURNEND after deletion effects have run, therefore spawns nothing more. It
    /// returns true in every case.
    /// </summary>
    public override bool PlayingDeletingEffect()
    {
        for(int i=0; i < m_cachedDamageToBlock.Count; i++)
        {
            if(m_cachedDamageToBlock[i].isSpecialAttack)
            {
                DoSpecialAttack();
            }
            else
            {
                DoNormalAttack();
            }
        }

        m_cachedDamageToBlock.Clear();

        return true;
    }

    public void DoNormalAttack()
    {
        var obj = XCSingleton<XCObjectPool>.instance.CreateObject("AttackMovingEffect", string.Empty);
        BlockEffectController effectController = obj.GetComponent<BlockEffectController>();
        effectController.Init(blockController, null, blockController.GetBlockData().AttackingBossPower, false, OnDestroyAttackEffect);

        // The effect is parented under the boss pivot and its local scale is then reset to one, so
        // it keeps unit size in the pivot's space.
        effectController.SelfTransform.parent = XCSingleton<MagneticPuzzle.GameGUIManager>.instance.backgroundController.bossPivot;
        effectController.SelfTransform.localScale = Vector3.one;
    }

    public void DoSpecialAttack()
    {
        var obj = XCSingleton<XCObjectPool>.instance.CreateObject("AttackMovingEffect2", string.Empty);
        BlockEffectController effectController = obj.GetComponent<BlockEffectController>();
        // The special attack carries twice the block's AttackingBossPower (5 becomes 10) and
        // passes true where the normal attack passes false.
        effectController.Init(blockController, null, blockController.GetBlockData().AttackingBossPower*2, true, OnDestroyAttackEffect);

        effectController.SelfTransform.parent = XCSingleton<MagneticPuzzle.GameGUIManager>.instance.backgroundController.bossPivot;
        effectController.SelfTransform.localScale = Vector3.one;
    }

    public void OnDestroyAttackEffect(BlockEffectController blockEffect)
    {

    }
}
