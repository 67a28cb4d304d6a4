using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// Base of a block's behaviours (BlockData.MakeBlockFunctionList builds one per flag). Each is
    /// an observer of the game's phases, added to the ObserverManager by its BlockController and
    /// removed when the block goes; the hooks below are what the BlockController forwards to all of
    /// its behaviours and do nothing unless a behaviour overrides them.
    /// </summary>
    public abstract class BlockFunctionDelegate : GameObserverNormalClass
    {
        protected BlockController blockController;
        protected BLOCK_FUNCTION_TYPE m_blockFunctionType = BLOCK_FUNCTION_TYPE.NORMAL;

        public BLOCK_FUNCTION_TYPE BlockFunctionType { get { return m_blockFunctionType; } }

        public void Init(BlockController block)
        {
            blockController = block;
            OnInit();
        }

        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// The block is being removed from the board.
        /// </summary>
        public virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Called each frame while the block drops.
        /// </summary>
        public virtual void PlayingDropBlock()
        {
        }

        /// <summary>
        /// Called each frame while the block's deleting effect plays; false holds the block until
        /// the behaviour's own effect is done.
        /// </summary>
        public virtual bool PlayingDeletingEffect()
        {
            return true;
        }

        public virtual void DoConnectionAction()
        {
        }

        public virtual void DoSpecialBlockAction(bool isBomb, QUAD_8DIRECTION direction)
        {
        }

        public virtual void PlayGridEffect(bool isBomb, QUAD_8DIRECTION direction)
        {
        }

        public virtual void MixPlayGridEffect(BlockController blockA, BlockController blockB)
        {
        }
    }
}
