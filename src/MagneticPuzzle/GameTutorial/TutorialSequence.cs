using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

using MagneticPuzzle;
using System;

namespace MagneticPuzzle.GameTutorial
{
    [Serializable]
    public class TutorialSequence
    {
        public TUTORIAL_SEQUENCE_START_CONDITION tutorialSequenceStartCondition;
        public string tutorialTargetStage;

        /// <summary>
        /// Optional. Null by default.
        /// </summary>
        public Animator tutorialSequenceObject = null;
        public List<TutorialItem> tutorialItems = new List<TutorialItem>();

        public TUTORIAL_SEQUENCE_END_BEHAVIOUR tutorialSequenceEndBehaviour;
        public string tutorialSequenceEndParam;
    }

    [Serializable]
    public class TutorialItem
    {
        // animation을 진행하는 동안 했던 것을 취소할 수 있는 동작에는 GAME_USER_INPUT이 있다
        // GAME_USER_INPUT이 설정된 tutorialItem이 활성중인 동안에는 터치로 진행할 수 있는 game 동작(받은 아이템을 사용한다 등)을 막지 않는다
        // 단순히 animation만 SKIP_ANIMATION에 의해 목표대로 진행하며 되돌릴 수 있게 되는 것이다
        public string tutorialAnimationName;
        
        // 이 아이템의 튜토리얼 외에 일체의 game 명령을 블록하고(예 : 이곳 외 다른 좁쌀을 연금하지 못함) 이 동작만을 진행
        public bool isBlockingGameInput = false;

        // game 진행을 블록 함, logic.Update()를 일시적으로 진행하지 않도록 한다
        public bool isBlockingGameLogic;

        public TUTORIAL_ITEM_START_CONDITION tutorialItemStartCondition;
        /// <summary>
        /// NOT_AVAILABLE is the default, meaning no game phase is set for the start condition.
        /// </summary>
        public GAME_PHASE startConditionGamePhase = GAME_PHASE.NOT_AVAILABLE;

        public TUTORIAL_ITEM_COMPLETE_CONDITION tutorialCompleteCondition;
        public GAME_PHASE completeConditionGamePhase = GAME_PHASE.NOT_AVAILABLE;


        /// <summary>
        /// Lists of cells that limit dragging and moving while this item is active. Empty lists are
        /// the default.
        /// </summary>
        public List<CellIndex2> restrictDraggableCell = new List<CellIndex2>();
        public List<CellIndex2> restrictMovableCell = new List<CellIndex2>();
    }
}
