using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace MagneticPuzzle.Tests
{
    public class SpecialsTests : IDisposable
    {
        readonly string m_dataDir;

        public SpecialsTests()
        {
            m_dataDir = Path.Combine(Path.GetTempPath(), "mp-specials-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_dataDir);
            Player.Reset();
        }

        public void Dispose()
        {
            Player.Reset();
            try { Directory.Delete(m_dataDir, true); } catch (IOException) { }
        }

        // records the cells of the blocks the game destroys
        class DestroyedCells : GameObserverNormalClass
        {
            public readonly List<CellIndex2> Cells = new List<CellIndex2>();
            public override void OnDestroyBlock(BlockController block) { Cells.Add(block.CellIndex); }
        }

        // the main scene, the stage chosen as on the map, its info panel's Start pressed; returns when the board takes input
        // stage4 from the table, on the boss stage's board (stage8) by default: its goal (the boss) is out of reach
        // without a boss, so no test's stage clears midway
        static void StartStage(string stage, Action beforeStart = null, string stageFile = "stage8", Action onStageInfo = null)
        {
            Program.RegisterScenes();
            Player.LoadScene(Program.MainScene);
            Player.Frames(2);
            if (beforeStart != null) beforeStart();
            GameManager.gameStageData = DataManager.instance.GameStage.GetStageData(stage);
            GameManager.stageName = stageFile ?? GameManager.gameStageData.StageDataName;
            XCSingleton<GUILoadingGame>.instance.LoadGame();
            Player.Frames(1);
            if (onStageInfo != null) onStageInfo();
            Player.Click("UI Root/Game/StageInfo/StartButton");
            WaitForInput();
        }

        static void WaitForInput()
        {
            for (int i = 0; i < 3000 && GameManager.instance.gamePhase != GAME_PHASE.INPUTABLE; i++)
                Player.Frames(1);
            Assert.Equal(GAME_PHASE.INPUTABLE, GameManager.instance.gamePhase);
        }

        // every block a colour that makes no line: (x + 2y) mod 5
        static void PaintNoLines()
        {
            for (int x = 0; x < GameManager.MaxWidth; x++)
                for (int y = 0; y < GameManager.MaxHeight; y++)
                    Paint(x, y, (x + 2 * y) % 5);
        }

        static void Paint(int x, int y, int colour)
        {
            BlockController block = GameManager.instance.GetBlockByXY(x, y);
            if (block.BlockType != (BLOCK_TYPE)colour || block.IsSpecial)
                block.ChangeDefaultBlockColor((BLOCK_TYPE)colour);
        }

        static void MakeSpecial(int x, int y, SPECIAL_BLOCK_TYPE type)
        {
            BlockController block = GameManager.instance.GetBlockByXY(x, y);
            block.ChangeBlockData(ResourceManager.instance.GetSpecialBlockData(block.BlockType, type));
        }

        static Vector3 Screen(int x, int y)
        {
            return GameManager.instance.GameCamera.WorldToScreenPoint(GameManager.instance.GetBlockPosition(x, y));
        }

        static void Swipe(int fx, int fy, int tx, int ty)
        {
            Vector3 a = Screen(fx, fy), b = Screen(tx, ty);
            Player.Command("press " + (int)a.x + " " + (int)a.y);
            Player.Frames(1);
            Player.Command("move " + (int)b.x + " " + (int)b.y);
            Player.Frames(1);
            Player.Command("release");
            Player.Frames(1);
        }

        static void Tap(int x, int y)
        {
            Vector3 a = Screen(x, y);
            Player.Command("press " + (int)a.x + " " + (int)a.y);
            Player.Frames(1);
            Player.Command("release");
            Player.Frames(1);
        }

        // a swap of two neighbours that makes a line of three, on the colours as they stand
        static bool FindMatchingSwap(out CellIndex2 from, out CellIndex2 to)
        {
            int w = GameManager.MaxWidth, h = GameManager.MaxHeight;
            int[,] c = new int[w, h];
            for (int x = 0; x < w; x++)
                for (int y = 0; y < h; y++)
                {
                    BlockController b = GameManager.instance.GetBlockByXY(x, y);
                    c[x, y] = (b == null || !b.IsNormalBlock || !b.IsMovable || b.IsSpecial) ? -1 - x - y * w : (int)b.BlockType;
                }
            Func<int, int, bool> line = (x, y) =>
            {
                int n = 1, k = c[x, y];
                for (int i = x - 1; i >= 0 && c[i, y] == k; i--) n++;
                for (int i = x + 1; i < w && c[i, y] == k; i++) n++;
                if (n >= 3) return true;
                n = 1;
                for (int j = y - 1; j >= 0 && c[x, j] == k; j--) n++;
                for (int j = y + 1; j < h && c[x, j] == k; j++) n++;
                return n >= 3;
            };
            for (int x = 0; x < w; x++)
                for (int y = 0; y < h; y++)
                    foreach (CellIndex2 d in new[] { new CellIndex2(1, 0), new CellIndex2(0, 1) })
                    {
                        int tx = x + d.x, ty = y + d.y;
                        if (tx >= w || ty >= h || c[x, y] < 0 || c[tx, ty] < 0) continue;
                        (c[x, y], c[tx, ty]) = (c[tx, ty], c[x, y]);
                        bool found = line(x, y) || line(tx, ty);
                        (c[x, y], c[tx, ty]) = (c[tx, ty], c[x, y]);
                        if (found) { from = new CellIndex2(x, y); to = new CellIndex2(tx, ty); return true; }
                    }
            from = to = default(CellIndex2);
            return false;
        }

        static void PlayAMatch()
        {
            CellIndex2 from, to;
            Assert.True(FindMatchingSwap(out from, out to));
            Swipe(from.x, from.y, to.x, to.y);
            Player.Frames(10);
            WaitForInput();
        }

        static void Click(string path)
        {
            Assert.True(Player.Click(path), path);
            Player.Frames(20);
        }

        // the stages up to stage4 cleared (boosters open after stage3) and gold to buy them
        static void OpenBoostersWithGold()
        {
            UserDataManager.instance.StageClearData.AddStageInfoForTest("stage4");
            UserDataManager.instance.UserData.AddGold(1000);
        }

        static DestroyedCells Watch()
        {
            DestroyedCells watch = new DestroyedCells();
            ObserverManager.instance.AddGameObserver(watch);
            return watch;
        }

        [Fact]
        public void AMatchOfFourMakesALineBombAndTappingItBreaksItsColumn()
        {
            StartStage("stage4");
            PaintNoLines();
            // K K . K on row 3 and the missing K just above the gap: swapping it down makes a row of four
            Paint(0, 3, 1); Paint(1, 3, 1); Paint(3, 3, 1); Paint(2, 4, 1);

            Swipe(2, 4, 2, 3);
            Player.Frames(10);
            WaitForInput();

            BlockController bomb = GameManager.instance.GetBlockByXY(2, 3);
            Assert.Equal(SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB, bomb.SpecialBlockType);
            Assert.Equal(BLOCK_TYPE.BLOCK_2, bomb.BlockType);

            DestroyedCells watch = Watch();
            int score = GameManager.instance.Score;
            Tap(2, 3);
            Player.Frames(10);
            WaitForInput();

            for (int y = 0; y < GameManager.MaxHeight; y++)
                Assert.Contains(new CellIndex2(2, y), watch.Cells);
            Assert.True(GameManager.instance.Score > score);
            Assert.Equal(2, GameManager.instance.gameCondition.CurrentTurn);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TappingASpecialNextToAnotherMixesThem()
        {
            StartStage("stage4");
            PaintNoLines();
            MakeSpecial(2, 3, SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB);
            MakeSpecial(3, 3, SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB);

            DestroyedCells watch = Watch();
            Tap(2, 3);
            Player.Frames(10);
            WaitForInput();

            // a row and a column mixed: the whole row and the whole column through the tapped block
            for (int i = 0; i < GameManager.MaxWidth; i++)
            {
                Assert.Contains(new CellIndex2(i, 3), watch.Cells);
                Assert.Contains(new CellIndex2(2, i), watch.Cells);
            }
            Assert.DoesNotContain(new CellIndex2(3, 0), watch.Cells);
            Assert.Equal(1, GameManager.instance.gameCondition.CurrentTurn);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void BreakingBlocksFillsTheFeverGaugeAndFeverLastsItsTurns()
        {
            StartStage("stage4");
            // every block a line bomb: one tap sets off the whole board
            for (int x = 0; x < GameManager.MaxWidth; x++)
                for (int y = 0; y < GameManager.MaxHeight; y++)
                    MakeSpecial(x, y, (x + y) % 2 == 0 ? SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB : SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB);
            Assert.Equal(FEVER_PHASE.FEVER_WAIT, GameManager.instance.feverPhase);

            Tap(0, 0);
            // the fever's start shows until its animation ends
            for (int i = 0; i < 300 && !GameManager.instance.m_hugTimeStartPanel.activeSelf; i++)
                Player.Frames(1);
            Assert.True(GameManager.instance.m_hugTimeStartPanel.activeSelf);
            Player.Frames(10);
            WaitForInput();
            Assert.Equal(FEVER_PHASE.FEVER_PLAYING, GameManager.instance.feverPhase);

            // fever runs s_feverModeTurn turns, then the gauge starts again from empty
            for (int turn = 1; turn <= GameManager.s_feverModeTurn; turn++)
            {
                Assert.Equal(turn, GameManager.instance.feverModeTurn);
                MakeSpecial(0, 0, SPECIAL_BLOCK_TYPE.BLOCK_BOMB);
                Tap(0, 0);
                Player.Frames(10);
                WaitForInput();
            }
            Assert.Equal(FEVER_PHASE.FEVER_WAIT, GameManager.instance.feverPhase);
            Assert.True(GameManager.instance.feverGauge < GameManager.instance.feverGaugeMax);
            Assert.Empty(Player.Errors);
        }

        // the score each turn start adds, from the start of TURNSTART to the start of INPUTABLE
        class TurnStartScores : GameObserverNormalClass
        {
            public readonly List<int> Gains = new List<int>();
            int m_score;
            public override void OnStartPhase(GAME_PHASE phase)
            {
                if (phase == GAME_PHASE.TURNSTART) m_score = GameManager.instance.Score;
                if (phase == GAME_PHASE.INPUTABLE) Gains.Add(GameManager.instance.Score - m_score);
            }
        }

        [Fact]
        public void AnEquippedCardsSkillFillsFromMatchesAndFiresAtTheTurnStart()
        {
            // bear1: score_up(500) at level 1, gauge 40
            StartStage("stage4", () => UserDataManager.instance.UserData.EquippedCard = 1);
            CharacterBase card = GameManager.instance.characterController;
            Assert.NotNull(card);
            Assert.Equal(40, card.MaxEssense);

            TurnStartScores scores = new TurnStartScores();
            ObserverManager.instance.AddGameObserver(scores);
            int moves = 0;
            for (; moves < 40 && !scores.Gains.Contains(500); moves++)
                PlayAMatch();

            Assert.Contains(500, scores.Gains);
            Assert.True(card.CurrentEssense < card.MaxEssense);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TheBossActsOnItsScheduleAndItsDefeatClearsTheStage()
        {
            // stage8's row of the stage table names the first boss
            try
            {
                StartStage("stage8", null, null);
                BossBase boss = GameManager.instance.bossController;
                Assert.NotNull(boss);
                Assert.Equal(10, boss.hp);

                // boss1: nothing on turns 0-2, then its first skill makes two 1-HP waffles (no special
                // block is made meanwhile: the boss would be stunned by it and skip its turn)
                GameManager.IsCreateSpecialBlock = false;
                for (int i = 0; i < 3; i++)
                {
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("WaffleHP1"));
                    PlayAMatch();
                }
                Assert.Equal(3, GameManager.instance.gameCondition.CurrentTurn);
                Assert.Equal(2, GameManager.instance.FindAllBlocksByBlockDataName("WaffleHP1").Count);
                Assert.Equal(10, boss.hp);
                GameManager.IsCreateSpecialBlock = true;

                // five line bombs on a row free of waffles: each one broken attacks the boss for 2
                int y = 0;
                while (GameManager.instance.FindAllBlocksByBlockDataName("WaffleHP1").Exists(w => w.YPos == y)) y++;
                for (int x = 0; x < 5; x++)
                    MakeSpecial(x, y, SPECIAL_BLOCK_TYPE.BLOCK_ROW_BOMB);
                Tap(0, y);
                for (int i = 0; i < 3000 && !GameManager.instance.IsGameEnd; i++)
                    Player.Frames(1);

                Assert.True(boss.IsDead);
                Assert.Equal(0, boss.hp);
                Assert.True(GameManager.instance.IsGameEnd);
                Assert.Empty(Player.Errors);
            }
            finally
            {
                GameManager.IsCreateSpecialBlock = true;
            }
        }

        [Fact]
        public void AReadyBoosterChosenOnTheStageInfoAddsItsTurnsAtTheStart()
        {
            // boosters open once stage3 is cleared; ready_turn (+3 turns) is bought with gold, then chosen
            StartStage("stage4", OpenBoostersWithGold, "stage8", () =>
            {
                Click("UI Root/Game/StageInfo/Boosters/Booster0");
                Click("UI Root/Game/StageInfo/BuyBooster/BuyButton");
                Assert.Equal(1, UserDataManager.instance.Booster.GetBoosterInfo("ready_turn").Count);
                Click("UI Root/Game/StageInfo/Boosters/Booster0");
            });

            Assert.Equal("ready_turn", GameManager.readyBoosters[0].InternalName);
            Assert.Equal(0, UserDataManager.instance.Booster.GetBoosterInfo("ready_turn").Count);
            Assert.Equal(30 + 3, GameManager.instance.gameCondition.GetGameClearRemainTurn());
            Assert.Equal("33", Player.Text("UI Root/Game/m_gameOverNumberText"));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void AnInGameBoosterBoughtWithGoldIsAimedAtTheBoardAndUsedUp()
        {
            StartStage("stage4", OpenBoostersWithGold);
            long gold = UserDataManager.instance.UserData.Gold;

            // ingame_tornado (600 gold): none in stock, so its button opens the purchase window
            Click("UI Root/Game/Boosters/Booster0");
            Click("UI Root/Game/Boosters/BuyBooster/BuyButton");
            Assert.Equal(gold - 600, UserDataManager.instance.UserData.Gold);
            Assert.Equal(1, UserDataManager.instance.Booster.GetBoosterInfo("ingame_tornado").Count);

            Click("UI Root/Game/Boosters/Booster0");
            Assert.True(GameManager.instance.IsUsingInGameBooster);
            DestroyedCells watch = Watch();
            Tap(3, 3);
            Assert.Equal(0, UserDataManager.instance.Booster.GetBoosterInfo("ingame_tornado").Count);
            for (int i = 0; i < 300 && GameManager.instance.IsUsingInGameBooster; i++)
                Player.Frames(1);
            Player.Frames(10);
            WaitForInput();

            // the tornado hits the diamond of radius 2 around its target
            foreach (CellIndex2 d in new[] { new CellIndex2(0, 0), new CellIndex2(0, 2), new CellIndex2(0, -2), new CellIndex2(2, 0), new CellIndex2(-2, 0), new CellIndex2(1, 1), new CellIndex2(-1, -1) })
                Assert.Contains(new CellIndex2(3, 3) + d, watch.Cells);
            Assert.False(GameManager.instance.IsUsingInGameBooster);
            Assert.Equal(1, GameManager.instance.gameCondition.CurrentTurn);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TheObstaclesAStagePlacesBehaveAsTheirDataSays()
        {
            // obstacles1: an infecting block at (0,7), a 2-HP waffle over the block at (7,7)
            StartStage("stage4", null, "obstacles1");
            Assert.Single(GameManager.instance.FindAllBlocksByBlockDataName("InfectBlock"));
            BlockController waffle = GameManager.instance.GetBlockByXY(7, 7, BLOCK_LAYER.UPPER);
            Assert.Equal("Waffle", waffle.GetBlockData().BlockDataName);
            BlockController underWaffle = GameManager.instance.GetBlockByXY(7, 7);
            Assert.False(underWaffle.IsMovable);

            // a column bomb down column 7: the waffle takes the hit for the block under it
            MakeSpecial(7, 3, SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB);
            DestroyedCells watch = Watch();
            Tap(7, 3);
            Player.Frames(10);
            WaitForInput();
            Assert.Equal(1, waffle.CurHP);
            Assert.Same(underWaffle, GameManager.instance.GetBlockByXY(7, 7));
            Assert.Contains(new CellIndex2(7, 6), watch.Cells);

            // at the turn start the infection took one normal block next to it
            List<BlockController> infected = GameManager.instance.FindAllBlocksByBlockDataName("InfectBlock");
            Assert.Equal(2, infected.Count);
            Assert.Contains(infected, b => Math.Abs(b.XPos - 0) <= 1 && b.YPos >= 6 && !(b.XPos == 0 && b.YPos == 7));
            Assert.Empty(Player.Errors);
        }
    }
}
