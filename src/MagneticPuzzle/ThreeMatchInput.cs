/*
 * Turns pointer presses and drags into block swaps on the puzzle board. A press picks a movable
 * block. A normal block is swapped with its neighbour once the drag passes m_inputDistance in a
 * dominant direction; a special block is instead triggered, alone or mixed with a nearby special
 * block, when released on itself. A chosen swap only arms an animation: while m_blockAnimating is
 * set, UpdateInput ignores pointer input and steps UpdateBlockAnimation each frame. The swap is
 * committed when the previewed positions form a match; otherwise both blocks animate back.
 */
using System;
using UnityEngine;

namespace MagneticPuzzle
{
    public class ThreeMatchInput : InputDelegate
    {
        /// <summary>
        /// CellDistance over GameManager.MinBlockPickUp (the menu's drag toggle: 2 on, 1 off): the
        /// pointer must travel farther than this from the press point before a swipe counts.
        /// </summary>
        public float m_inputDistance { get { return XCSingleton<GameManager>.instance.CellDistance / GameManager.MinBlockPickUp; } }

        /// <summary>
        /// World-space point of the press; drag distance and direction are measured from here, and
        /// it returns to zero when a drag ends.
        /// </summary>
        private Vector3 m_startPosition;
		/// <summary>
		/// Nearby special block found at press time for combining with touchableBlock; null when
		/// there is none.
		/// </summary>
		private BlockController mixedBlock;
        
		/// <summary>
		/// While true, pointer input is ignored and every frame advances the swap animation
		/// instead.
		/// </summary>
		bool m_blockAnimating = false;
        BlockController m_animation_drag_block;
        BlockController m_animation_target_block;

        /// <summary>
        /// Set once a non-matching swap starts moving back, so the next arrival finishes the
        /// animation without committing.
        /// </summary>
        bool is_cancel_animtion;

        public override void StartInputPhase()
        {
        }

        public override void UpdateMouseInput()
        {
            // Every frame maps the button state to one status; frames without a button give NONE,
            // which still drives UpdateInput so a running animation keeps advancing.
            if (Input.GetMouseButtonDown(0))
            {
                UpdateInput(INPUT_STATUS.INPUT_START, Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                UpdateInput(INPUT_STATUS.INPUT_PLAYING, Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                UpdateInput(INPUT_STATUS.INPUT_END, Input.mousePosition);
            }
            else
            {
                UpdateInput(INPUT_STATUS.NONE, Vector3.zero);
            }

            // Hands the current dragged blocks to the game manager every frame, including after
            // they were cleared.
            gameManager.SelectDraggingGrids(draggingBlocks);
        }

        public override void UpdateTouchInput()
        {
            // Touch goes through the same mouse queries rather than reading touches separately.
            UpdateMouseInput();
        }

        bool StartDraggingBlock(Vector3 inputPosition, bool checkAgain = true)
        {
            // The press point is converted to world space before the board lookup and kept for
            // later distance checks.
            this.m_startPosition = this.ConvertInputPositionToWorldPosition(inputPosition, 0f);

            BlockController block = this.gameManager.GetBlockWithWorldPosition(m_startPosition);
            if (block != null)
            {
                // A block is accepted when it is normal, special or pickable and also movable;
                // anything else ends the drag through EndDraggingBlock, which resets state.
                if (block.IsNormalBlock || block.IsSpecial || block.IsPickable)
                {
                    if (block.IsMovable)
                    {
                                                draggingBlocks.Add(block);

                        if (block.IsSpecial)
                        {
                            // Special blocks become touchableBlock: they are triggered on release
                            // rather than swiped, and UpdateDraggingBlock skips them.
                            touchableBlock = block;

                            mixedBlock = XCSingleton<GameManager>.instance.GetNearMixedBlock(touchableBlock);
                            if (mixedBlock == null)
                            {
                                // With no partner, only the block's own grid effect is played,
                                // with the CENTER direction.
                                touchableBlock.PlayGridEffect(false, QUAD_8DIRECTION.CENTER);
                            }
                            else
                            {
                                // The guide bubble is placed at the block's preview cell on the
                                // middle layer, offset by half a unit in x, one in y and -10 in z.
                                Vector3 sbPosition = XCSingleton<GameManager>.instance.GetBlockPosition(touchableBlock.XPreview, touchableBlock.YPreview, BLOCK_LAYER.MIDDLE) + new Vector3(0.5f, 1f, -10.0f);

                                touchableBlock.MixPlayGridEffect(touchableBlock, mixedBlock);
                                XCSingleton<GameManager>.instance.CurGUISpecialBlockGuidePlus.ActiveGuideBubble(touchableBlock, mixedBlock, sbPosition);
                            }
                        }

						XCSingleton<GameManager>.instance.RefreshBlockPosition();

                        return true;
                    }
                }
            }

            EndDraggingBlock(inputPosition);
            return false;
        }

        bool UpdateDraggingBlock(Vector3 inputPosition, Vector3 inputMargin, bool canCheckAgain = true, bool moveImmediately = false)
        {
            if (draggingBlocks.Count <= 0)
            {
                return false;
            }

            // Special blocks are never swiped; they wait for release in EndDraggingBlock.
            if (touchableBlock != null) //터치블럭일 때는 드래그 체크 안 함
            {
                return false;
            }

            Vector3 curPosition = ConvertInputPositionToWorldPosition(inputPosition, 0f);
            Vector3 calculatedPosition = curPosition - m_startPosition;

            float magnitude = calculatedPosition.magnitude;
            // Nothing happens until the pointer passes the threshold; for example, with a
            // threshold of 0.5 a delta of (0.2, 0.7) has length about 0.73, so the vertical branch
            // with positive y is taken and the neighbour at CellIndex plus (0, 1) is tried.
            if (magnitude > m_inputDistance)
            {
                // The larger absolute component picks the axis; an exactly diagonal delta matches
                // neither branch, so the drag ends with no swap.
                if (Mathf.Abs(calculatedPosition.x) < Mathf.Abs(calculatedPosition.y))
                {
                    if (calculatedPosition.y > 0)
                    {
                        CellIndex2 reservedIndex = draggingBlocks[0].CellIndex + new CellIndex2(0, 1);

                        BlockController dragBlock = draggingBlocks[0];
                        BlockController swapBlock = XCSingleton<GameManager>.instance.GetBlockByXY(reservedIndex.x, reservedIndex.y, BLOCK_LAYER.MIDDLE);
                        // The neighbour must exist on the middle layer and be pickable and
                        // movable, or the drag is dropped.
                        if (swapBlock == null)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        if (swapBlock.IsPickable == false || swapBlock.IsMovable == false)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        // Each block's preview index is set to the other's cell; the real cells
                        // change only when UpdateBlockAnimation commits.
                        dragBlock.SetPreviewBlockIndex(swapBlock.CellIndex);
                        swapBlock.SetPreviewBlockIndex(dragBlock.CellIndex);

                        targetBlocks.Add(swapBlock);

                        PlayBlockAnimation(dragBlock, swapBlock);
                    }
                    else
                    {
                        CellIndex2 reservedIndex = draggingBlocks[0].CellIndex + new CellIndex2(0, -1);

                        BlockController dragBlock = draggingBlocks[0];
                        BlockController swapBlock = XCSingleton<GameManager>.instance.GetBlockByXY(reservedIndex.x, reservedIndex.y, BLOCK_LAYER.MIDDLE);
                        if (swapBlock == null)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        if (swapBlock.IsPickable == false || swapBlock.IsMovable == false)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        dragBlock.SetPreviewBlockIndex(swapBlock.CellIndex);
                        swapBlock.SetPreviewBlockIndex(dragBlock.CellIndex);

                        targetBlocks.Add(swapBlock);

                        PlayBlockAnimation(dragBlock, swapBlock);
                    }
                }
                else if (Mathf.Abs(calculatedPosition.x) > Mathf.Abs(calculatedPosition.y))
                {
                    if (calculatedPosition.x > 0)
                    {
                        CellIndex2 reservedIndex = draggingBlocks[0].CellIndex + new CellIndex2(1, 0);

                        BlockController dragBlock = draggingBlocks[0];
                        BlockController swapBlock = XCSingleton<GameManager>.instance.GetBlockByXY(reservedIndex.x, reservedIndex.y, BLOCK_LAYER.MIDDLE);
                        if (swapBlock == null)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        if (swapBlock.IsPickable == false || swapBlock.IsMovable == false)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        dragBlock.SetPreviewBlockIndex(swapBlock.CellIndex);
                        swapBlock.SetPreviewBlockIndex(dragBlock.CellIndex);

                        targetBlocks.Add(swapBlock);

                        PlayBlockAnimation(dragBlock, swapBlock);
                    }
                    else
                    {
                        CellIndex2 reservedIndex = draggingBlocks[0].CellIndex + new CellIndex2(-1, 0);

                        BlockController dragBlock = draggingBlocks[0];
                        BlockController swapBlock = XCSingleton<GameManager>.instance.GetBlockByXY(reservedIndex.x, reservedIndex.y, BLOCK_LAYER.MIDDLE);
                        if (swapBlock == null)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        if (swapBlock.IsPickable == false || swapBlock.IsMovable == false)
                        {
                            EndDraggingBlock(inputPosition);
                            return false;
                        }

                        dragBlock.SetPreviewBlockIndex(swapBlock.CellIndex);
                        swapBlock.SetPreviewBlockIndex(dragBlock.CellIndex);

                        targetBlocks.Add(swapBlock);

                        PlayBlockAnimation(dragBlock, swapBlock);
                    }
                }
                // Reached after any direction, so the drag lists are cleared right after a swap is
                // armed; the animation keeps its own references.
                EndDraggingBlock(inputPosition);
                return true;
            }
            return false;
        }

        void EndDraggingBlock(Vector3 inputPosition)
        {
            // Release over the same special block triggers it; releasing elsewhere only cancels,
            // but the special state and guide bubble are cleared either way.
            if (touchableBlock != null)
            {
                Vector3 curPosition = this.ConvertInputPositionToWorldPosition(inputPosition, 0f);

                BlockController endBlock = gameManager.GetBlockWithWorldPosition(curPosition);
                if (endBlock == touchableBlock)    //도착지와 출발지가 같은 터치블럭일 때만
                {
                    if (mixedBlock == null)
                    {
                        XCSingleton<GameManager>.instance.AddForcedToBreakBlock(touchableBlock);
                    }
                    else
                    {
                        // With a partner, the mix action runs first, then both blocks are queued
                        // to break.
                        touchableBlock.DoMixSpecialBlocksAction(touchableBlock, mixedBlock);

                        XCSingleton<GameManager>.instance.AddForcedToBreakBlock(touchableBlock);
                        XCSingleton<GameManager>.instance.AddForcedToBreakBlock(mixedBlock);
                    }

                    // The special-block path ends input with no swapped pair.
                    SetEndInput(null, null);
                }

                // 특수 블록 효과 끄기
                touchableBlock = null;
                mixedBlock = null;
                XCSingleton<GameManager>.instance.CurGUISpecialBlockGuidePlus.DeactiveGuideBubble();
            }

            this.m_startPosition = Vector3.zero;

            // Common reset after any drag, successful or not: lists emptied and explosion marks
            // switched off.
            this.draggingBlocks.Clear();
            this.targetBlocks.Clear();
            XCSingleton<GameManager>.instance.OffAllExplosionMark();
        }

        /// <summary>
        /// Only records the pair and sets the flag; the movement itself runs in
        /// UpdateBlockAnimation on later frames.
        /// </summary>
        void PlayBlockAnimation(BlockController drag_block, BlockController target_block)
        {
            m_blockAnimating = true;
            m_animation_drag_block = drag_block;
            m_animation_target_block = target_block;
        }

        public void UpdateInput(INPUT_STATUS inputStatus, Vector3 inputPosition)
        {
            if (!m_blockAnimating)
            {
                // Statuses other than these three, such as NONE, do nothing here.
                if (inputStatus == INPUT_STATUS.INPUT_START) this.StartDraggingBlock(inputPosition);
                else if (inputStatus == INPUT_STATUS.INPUT_PLAYING) this.UpdateDraggingBlock(inputPosition, Vector3.zero);
                else if (inputStatus == INPUT_STATUS.INPUT_END) this.EndDraggingBlock(inputPosition);
            }
            else
            {
                // Pointer state is ignored during the animation; the flag drops only when
                // UpdateBlockAnimation reports the whole sequence done.
                if (UpdateBlockAnimation())
                {
                    m_blockAnimating = false;
                }
            }
        }

        bool UpdateBlockAnimation()
        {
            // Without a full pair there is nothing to move, so the animation counts as finished.
            if(m_animation_drag_block == null || m_animation_target_block == null)
            {
                return true;
            }

            bool result = true;
            // The non-short-circuit &= calls PreviewMoveBlock on both blocks every frame, so both
            // keep moving even if the first reports unfinished.
            result &= m_animation_drag_block.PreviewMoveBlock();
            result &= m_animation_target_block.PreviewMoveBlock();

            if (result)
            {
                if (!is_cancel_animtion)
                {
                    // First arrival: a match in the previewed cells commits the real swap and ends
                    // input with the pair.
                    if (XCSingleton<GameManager>.instance.IsExistMatchedInPreviewCell(false))
                    {
                        XCSingleton<GameManager>.instance.SwapBlock(m_animation_drag_block.CellIndex, m_animation_target_block.CellIndex);
                        SetEndInput(m_animation_drag_block, m_animation_target_block);
                        return true;
                    }
                    else
                    {
                        // No match: previews are pointed back at the real cells and the flag is
                        // set, so later frames move both blocks back; returning false keeps the
                        // animation running.
                        m_animation_drag_block.SetPreviewBlockIndex(m_animation_drag_block.CellIndex);
                        m_animation_target_block.SetPreviewBlockIndex(m_animation_target_block.CellIndex);
                        is_cancel_animtion = true;
                        return false;
                    }
                }
                else
                {
                    // Second arrival after a cancel: the flag is reset for the next swap and the
                    // animation ends with no swap or SetEndInput call.
                    is_cancel_animtion = false;
                    return true;
                }
            }
            else
                return false;
        }
    }
}
