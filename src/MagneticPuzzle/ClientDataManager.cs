/*
 * Indexes block animation rows by a composite string key built from block data name, animation
 * state hash and HP state. OnAwake fills the index from BlockAnimationData, and
 * GetBlockAnimationData looks rows up by that key. InitBlockAnimations fills a caller's dictionary
 * with sprite lists under keys from GetBlockAnimationHash, which uses the same key format, so keys
 * from both sides match.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using System.Text;
using Google2u;

namespace MagneticPuzzle
{
    public class ClientDataManager : XCSingleton<ClientDataManager>
    {
        //--------------------------------------------------------------------------------------------------
        // variables
        //--------------------------------------------------------------------------------------------------
        private static bool t_isInitialized = false;

        private Dictionary<string, BlockAnimationDataRow> m_blockAnimationData = new Dictionary<string, BlockAnimationDataRow>();
        
        //--------------------------------------------------------------------------------------------------
        // public methods
        //--------------------------------------------------------------------------------------------------

        // Awake
        public override void OnAwake()
        {
            LoadClientDatas();
        }

        //--------------------------------------------------------------------------------------------------
        // private methods
        //--------------------------------------------------------------------------------------------------

        // 클라 데이터 초기화
        void LoadClientDatas()
        {
            // Cleared first so a repeat call rebuilds rather than adding on top; two rows that
            // produce the same key string make Add throw.
            m_blockAnimationData.Clear();
            for (int i = 0; i < BlockAnimationData.Instance.Rows.Count; ++i)
            {
                // Parts are joined with no separator: name "Stone", a state hash of 100 and HP
                // state 2 give "Stone1002".
                var blockAnimationKey = new StringBuilder().Append(BlockAnimationData.Instance.Rows[i]._BlockData).Append(Animator.StringToHash(BlockAnimationData.Instance.Rows[i]._AnimationStateName)).Append(BlockAnimationData.Instance.Rows[i]._BlockHPState).ToString();
                m_blockAnimationData.Add(blockAnimationKey, BlockAnimationData.Instance.Rows[i]);
            }
        }
        
        // 애니메이션 정보 데이터 얻기
        public BlockAnimationDataRow GetBlockAnimationData(string blockDataName, int stateHashName, int hpState)
        {
            // The state must already be hashed; the result is null when no row matched.
            var blockAnimationKey = new StringBuilder().Append(blockDataName).Append(stateHashName).Append(hpState).ToString();
            BlockAnimationDataRow dataRow = null;
            if (m_blockAnimationData.TryGetValue(blockAnimationKey, out dataRow))
            {
                return dataRow;
            }
            return null;
        }

        /// <summary>
        /// Hashes the state name with Animator.StringToHash and builds the same key as the integer
        /// overload.
        /// </summary>
        public string GetBlockAnimationHash(string blockDataName, string animationStateName, int blockHpState)
        {
            return GetBlockAnimationHash(blockDataName, Animator.StringToHash(animationStateName), blockHpState);
        }

        public string GetBlockAnimationHash(string blockDataName, int animationStateHash, int blockHpState)
        {
            var blockAnimationKey = new StringBuilder().Append(blockDataName).Append(animationStateHash).Append(blockHpState).ToString();
            return blockAnimationKey;
        }

        public void InitBlockAnimations(string blockDataName, Dictionary<string, SpriteAnimationInfo> result)
        {
            // The caller's dictionary is emptied first; only rows whose _BlockData equals
            // blockDataName exactly are added, each with its sprites in _SpriteNames order.
            result.Clear();
            List<BlockAnimationDataRow> allData = BlockAnimationData.Instance.Rows;
            for (int i = 0; i < allData.Count; ++i)
            {
                if (allData[i]._BlockData.Equals(blockDataName) == false)
                {
                    continue;
                }

                var blockAnimationKey = GetBlockAnimationHash(allData[i]._BlockData, allData[i]._AnimationStateName, allData[i]._BlockHPState);
                
                SpriteAnimationInfo animationInfo = new SpriteAnimationInfo();
                for (int j = 0; j < allData[i]._SpriteNames.Count; ++j)
                {
                    // Each sprite name is resolved through SpriteManager, keeping the row's name
                    // order.
                    Sprite sprite = SpriteManager.instance.GetBlockSprite(allData[i]._SpriteNames[j]);
                    animationInfo.sprites.Add(sprite);
                }

                // Two rows for the same block with the same state and HP state produce the same
                // key, and Add then throws.
                result.Add(blockAnimationKey, animationInfo);
            }
        }
    }
}
