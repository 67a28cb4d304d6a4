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

        // every normal block a colour that makes no line: (x + 2y) mod 5
        static void PaintNoLines()
        {
            for (int x = 0; x < GameManager.MaxWidth; x++)
                for (int y = 0; y < GameManager.MaxHeight; y++)
                    if (GameManager.instance.GetBlockByXY(x, y).IsNormalBlock)
                        Paint(x, y, (x + 2 * y) % 5);
            // as at each input phase: a block whose data changed can fall again
            GameManager.instance.RefreshAllBlockMiddlePreview();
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
            // the merge into the bomb takes half a second: two seconds on, the board takes the next swipe
            Player.Frames(60);
            Assert.Equal(GAME_PHASE.INPUTABLE, GameManager.instance.gamePhase);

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

        // a row of three centred on (x, y), made by swapping up the block under it: a turn ends and the next starts
        static void Line(int x, int y, bool wait = true)
        {
            int k = (x + 2 * y + 1) % 5;
            Paint(x - 1, y, k); Paint(x + 1, y, k); Paint(x, y - 1, k);
            Swipe(x, y - 1, x, y);
            Player.Frames(10);
            if (wait)
                WaitForInput();
        }

        // a turn at the top row's left end, where no stage of theme3 places a block that a case watches
        static void Turn() { Line(1, GameManager.MaxHeight - 1); }

        static BlockController At(int x, int y) { return GameManager.instance.GetBlockByXY(x, y); }

        // theme3's stages, each block behaviour on its own stage's board (see the README's obstacle stages)
        [Theory]
        [InlineData("stage9", "Warp")]
        [InlineData("stage9", "RotFloor")]
        [InlineData("stage9", "CureFloor")]
        [InlineData("stage9", "PaintFloor")]
        [InlineData("stage9", "ChangeFloor")]
        [InlineData("stage9", "FormFloor")]
        [InlineData("stage10", "InfectBlock")]
        [InlineData("stage10", "Waffle")]
        [InlineData("stage10", "Shell")]
        [InlineData("stage10", "Coral")]
        [InlineData("stage10", "Companion")]
        [InlineData("stage11", "SwitchBomb")]
        [InlineData("stage11", "Urchin")]
        [InlineData("stage11", "DropBomb")]
        [InlineData("stage11", "TimeBomb")]
        [InlineData("stage11", "Bubble")]
        [InlineData("stage12", "Exit")]
        [InlineData("stage12", "Pearl")]
        [InlineData("stage12", "Sand")]
        [InlineData("stage12", "Balloon")]
        [InlineData("stage12", "Rail")]
        [InlineData("stage13", "Cannon")]
        [InlineData("stage13", "Eater")]
        [InlineData("stage13", "Egg")]
        [InlineData("stage13", "Crab")]
        [InlineData("stage13", "Clam")]
        public void EachObstacleActsOnItsStageAsItsFlagSays(string stage, string block)
        {
            StartStage(stage, null, null);
            PaintNoLines();
            DestroyedCells watch;
            switch (block)
            {
                case "Warp":
                    BlockController a = At(1, 0), b = At(5, 0);
                    Turn();
                    Assert.Same(b, At(1, 0));
                    Assert.Same(a, At(5, 0));
                    break;
                case "RotFloor":
                    Assert.True(At(3, 4).IsRotten);
                    Assert.False(At(3, 4).IsPickable);
                    break;
                case "CureFloor":
                    // the line through (3,3) breaks and the rotten block falls onto the floor that cures it
                    BlockController rotten = At(3, 4);
                    Line(3, 3);
                    Assert.Same(rotten, At(3, 3));
                    Assert.False(rotten.IsRotten);
                    Assert.True(At(3, 4).IsRotten);
                    break;
                case "PaintFloor":
                    Turn();
                    Assert.Equal(BLOCK_TYPE.BLOCK_1, At(1, 3).BlockType);
                    break;
                case "ChangeFloor":
                    Paint(5, 3, 0);
                    Turn();
                    Assert.Equal("Blue", At(5, 3).GetBlockData().BlockDataName);
                    break;
                case "FormFloor":
                    Assert.Equal(1, GameManager.instance.gameCondition.MakedFormNumber);
                    Turn();
                    Assert.Equal(2, GameManager.instance.gameCondition.MakedFormNumber);
                    break;
                case "InfectBlock":
                    // at a turn start but the first the infection takes one normal block next to it
                    Turn();
                    List<BlockController> infected = GameManager.instance.FindAllBlocksByBlockDataName("InfectBlock");
                    Assert.Equal(2, infected.Count);
                    Assert.Contains(infected, i => i.XPos + i.YPos == 1);
                    break;
                case "Waffle":
                    // a column bomb down column 7: the 2-HP waffle takes the hit for the block under it
                    BlockController waffle = GameManager.instance.GetBlockByXY(7, 7, BLOCK_LAYER.UPPER);
                    BlockController underWaffle = At(7, 7);
                    Assert.False(underWaffle.IsMovable);
                    MakeSpecial(7, 3, SPECIAL_BLOCK_TYPE.BLOCK_COLUMN_BOMB);
                    watch = Watch();
                    Tap(7, 3);
                    Player.Frames(10);
                    WaitForInput();
                    Assert.Equal(1, waffle.CurHP);
                    Assert.Same(underWaffle, At(7, 7));
                    Assert.Contains(new CellIndex2(7, 6), watch.Cells);
                    break;
                case "Shell":
                    // hit by the row under it, it heals a point after two turn starts without a hit
                    Line(2, 1);
                    Assert.Equal(1, At(2, 2).CurHP);
                    Turn();
                    Assert.Equal(2, At(2, 2).CurHP);
                    break;
                case "Coral":
                    // broken by the row under it, it stays and is whole again at the next turn start
                    BlockController coral = At(5, 2);
                    Line(5, 1);
                    Assert.Same(coral, At(5, 2));
                    Assert.Equal(1, coral.CurHP);
                    Assert.Equal(1, GameManager.instance.gameCondition.GetBreakedBlockCount("Coral"));
                    break;
                case "Companion":
                    // the row under the lower one hits it, and it hands the hit on to the one above
                    Line(3, 4);
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("Companion"));
                    Assert.Equal(2, GameManager.instance.gameCondition.GetBreakedBlockCount("Companion"));
                    break;
                case "SwitchBomb":
                    // the row under the switch hits it, the switch wears its bomb down, and the bomb blows up the cells around it
                    watch = Watch();
                    Line(1, 1);
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("SwitchBomb"));
                    Assert.Contains(new CellIndex2(0, 4), watch.Cells);
                    Assert.Contains(new CellIndex2(2, 6), watch.Cells);
                    break;
                case "Urchin":
                    // hit by the row under it, it breaks two cells each way
                    watch = Watch();
                    Line(5, 4);
                    Assert.Contains(new CellIndex2(5, 7), watch.Cells);
                    Assert.Contains(new CellIndex2(3, 5), watch.Cells);
                    Assert.Contains(new CellIndex2(7, 5), watch.Cells);
                    break;
                case "DropBomb":
                    // once the blocks have dropped it blows up itself and the cells around it
                    watch = Watch();
                    Turn();
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("DropBomb"));
                    Assert.Contains(new CellIndex2(5, 0), watch.Cells);
                    Assert.Contains(new CellIndex2(7, 2), watch.Cells);
                    break;
                case "TimeBomb":
                    // it counts the turns down from the stage's BombMinTurnNumber; at none left the game is over
                    Assert.Equal("3", At(4, 2).m_textMesh.text);
                    Turn();
                    Turn();
                    Assert.Equal("1", At(4, 2).m_textMesh.text);
                    Line(1, GameManager.MaxHeight - 1, false);
                    for (int i = 0; i < 300 && !GameManager.instance.IsGameEnd; i++)
                        Player.Frames(1);
                    Assert.Equal(GAME_PHASE.GAMEEND, GameManager.instance.gamePhase);
                    break;
                case "Bubble":
                    // it breaks by itself in the turn after the first turn start
                    Turn();
                    Assert.Equal(1, GameManager.instance.gameCondition.GetDestroyedBlockCount("Bubble"));
                    break;
                case "Exit":
                    // the row under the acorn breaks, it falls onto the exit under it and leaves the board
                    Line(2, 1);
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("Acorn"));
                    Assert.Equal(1, GameManager.instance.gameCondition.GetExitedBlockCount("Acorn"));
                    break;
                case "Pearl":
                    // the row under it breaks the ice over it, and with nothing over it the pearl leaves the board
                    Line(4, 4);
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("Ice"));
                    Assert.Equal(1, GameManager.instance.gameCondition.GetExitedBlockCount("Pearl"));
                    break;
                case "Sand":
                    // broken by the row under it, it lets out the stage's hidden block, a pearl, which leaves the board
                    Line(6, 4);
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("Sand"));
                    Assert.Equal(1, GameManager.instance.gameCondition.GetExitedBlockCount("Pearl"));
                    break;
                case "Balloon":
                    // after the drop it rises a cell, trading places with the block over it
                    BlockController balloon = At(0, 2);
                    Turn();
                    Assert.Same(balloon, At(0, 3));
                    break;
                case "Rail":
                    // after the drop the rails move their blocks a cell right; the last one leaves the board
                    BlockController first = At(6, 1), last = At(7, 1);
                    Turn();
                    Assert.Same(first, At(7, 1));
                    Assert.False(last.SelfGameObject.activeSelf);
                    break;
                case "Cannon":
                    // hit by the row under it, it attacks the boss
                    Line(5, 3);
                    Assert.Equal(1, At(5, 4).CurHP);
                    Assert.Equal(9, GameManager.instance.bossController.hp);
                    break;
                case "Eater":
                    // at a turn start but the first it devours a block next to it and leaves a bubble there
                    Turn();
                    BlockController bubble = Assert.Single(GameManager.instance.FindAllBlocksByBlockDataName("Bubble"));
                    Assert.Equal(1, Math.Abs(bubble.XPos - 6) + Math.Abs(bubble.YPos - 6));
                    break;
                case "Egg":
                    // after a turn start it turns into a red block
                    BlockController egg = At(1, 3);
                    Turn();
                    Assert.Equal("Red", egg.GetBlockData().BlockDataName);
                    break;
                case "Crab":
                    // every second turn start it trades places with a random block
                    BlockController crab = At(3, 5);
                    Turn();
                    Turn();
                    Assert.NotEqual(new CellIndex2(3, 5), crab.CellIndex);
                    break;
                case "Clam":
                    // broken by the row under it, a new one takes a block's place after a turn
                    Line(2, 1);
                    Assert.Empty(GameManager.instance.FindAllBlocksByBlockDataName("Clam"));
                    Turn();
                    Assert.Single(GameManager.instance.FindAllBlocksByBlockDataName("Clam"));
                    break;
            }
            Assert.Empty(Player.Errors);
        }
    }
}
