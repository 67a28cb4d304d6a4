/*
 * Drives whole stages through the UI the way a player would: clicks on the lobby map and game
 * panels, swipes built from block screen positions, and frame steps until a game phase is reached.
 * Colour, LineAt and FindSwap copy the live board into a colour grid and search it for a swap that
 * does or does not form a line of three; Swipe then plays it, and PlayToTheEnd repeats that until
 * the game ends. Statics that outlive Player.Reset, namely the last stage played and the minimum
 * pick-up count, are set by hand in the constructor and Dispose. Every test ends by asserting that
 * no errors were recorded.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

namespace MagneticPuzzle.Tests
{
    public class GameTests : IDisposable
    {
        readonly string m_dataDir;

        public GameTests()
        {
            m_dataDir = Path.Combine(Path.GetTempPath(), "mp-game-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_dataDir);
            Player.Reset();
            // the stage last played is a static the app's start clears
            GameManager.gameStageData = null;
            GameManager.nextGameStageData = null;
        }

        public void Dispose()
        {
            Player.Reset();
            GameManager.MinBlockPickUp = 2; // the drag toggle's value is a static: as a new process starts
            try { Directory.Delete(m_dataDir, true); } catch (IOException) { }
        }

        // the colour at a cell, -1 for none
        static int Colour(int x, int y)
        {
            // Coordinates off the board read as no colour, in the same way as an empty cell.
            if (x < 0 || y < 0 || x >= GameManager.MaxWidth || y >= GameManager.MaxHeight) return -1;
            BlockController b = GameManager.instance.GetBlockByXY(x, y);
            // Blocks that are not normal count as no colour, so they never take part in a line or
            // a swap.
            return (b == null || !b.IsNormalBlock) ? -1 : (int)b.BlockType;
        }

        static bool LineAt(int[,] c, int x, int y)
        {
            // w and h are the grid's sizes in x and y; k is the colour being counted from the cell
            // at (x, y).
            int w = c.GetLength(0), h = c.GetLength(1), k = c[x, y];
            if (k < 0) return false;
            // The count starts at 1 for the cell itself and runs left, then right, stopping at the
            // edge or at the first other colour. For example, colours 3,3,3 with x in the middle
            // give 1 + 1 + 1 = 3.
            int n = 1; for (int i = x - 1; i >= 0 && c[i, y] == k; i--) n++; for (int i = x + 1; i < w && c[i, y] == k; i++) n++;
            if (n >= 3) return true;
            // The same count in the column; a line in either direction is enough.
            n = 1; for (int j = y - 1; j >= 0 && c[x, j] == k; j--) n++; for (int j = y + 1; j < h && c[x, j] == k; j++) n++;
            return n >= 3;
        }

        // a swap of (x,y) with its right or upper neighbour that makes (or doesn't make) a line of three
        static bool FindSwap(bool matching, out CellIndex2 from, out CellIndex2 to)
        {
            int w = GameManager.MaxWidth, h = GameManager.MaxHeight;
            int[,] c = new int[w, h];
            // The board is copied once, so the trial swaps below only touch the copy and never the
            // live blocks.
            for (int x = 0; x < w; x++) for (int y = 0; y < h; y++) c[x, y] = Colour(x, y);
            for (int x = 0; x < w; x++) for (int y = 0; y < h; y++)
                foreach (var d in new[] { new CellIndex2(1, 0), new CellIndex2(0, 1) })
                {
                    int tx = x + d.x, ty = y + d.y;
                    // Pairs with an empty cell are skipped, and so are pairs of one colour, since
                    // swapping equal colours changes nothing.
                    if (tx >= w || ty >= h || c[x, y] < 0 || c[tx, ty] < 0 || c[x, y] == c[tx, ty]) continue;
                    (c[x, y], c[tx, ty]) = (c[tx, ty], c[x, y]);
                    // Only the two moved cells are tested; any line the swap makes has to pass
                    // through one of them.
                    bool line = LineAt(c, x, y) || LineAt(c, tx, ty);
                    (c[x, y], c[tx, ty]) = (c[tx, ty], c[x, y]);
                    // The first pair in x-then-y order is returned, so the same board always gives
                    // the same swap.
                    if (line == matching) { from = new CellIndex2(x, y); to = new CellIndex2(tx, ty); return true; }
                }
            // Both out values must be assigned before returning, even when no pair fits.
            from = to = default(CellIndex2);
            return false;
        }

        // press on one cell, drag to the other (or reach times as far), release: as the player does
        static void Swipe(CellIndex2 from, CellIndex2 to, float reach = 1f)
        {
            Camera cam = GameManager.instance.GameCamera;
            // Block positions are world coordinates, so they are turned into screen points through
            // the game camera.
            Vector3 a = cam.WorldToScreenPoint(GameManager.instance.GetBlockPosition(from.x, from.y));
            // reach scales the step from a towards the neighbour: 0.85 stops short of its centre
            // and 1.6 goes past it. The int casts below truncate the coordinates.
            Vector3 b = a + (cam.WorldToScreenPoint(GameManager.instance.GetBlockPosition(to.x, to.y)) - a) * reach;
            Player.Command("press " + (int)a.x + " " + (int)a.y);
            // A frame after each command puts the press, the move and the release in separate
            // frames, as a real drag would be.
            Player.Frames(1);
            Player.Command("move " + (int)b.x + " " + (int)b.y);
            Player.Frames(1);
            Player.Command("release");
            Player.Frames(1);
        }

        // from the main scene: the stage tapped on the lobby's map, its info panel's Start pressed, the goals
        // shown; returns when the board takes input
        static void StartStage(string stage)
        {
            LoadLobby();
            StartFromMap("UI Root/Lobby/m_stageMapRoot/StageMap_theme1/theme1/" + stage);
        }

        // the main scene loaded: the lobby with its map
        static void LoadLobby()
        {
            // The scene table is registered before the load, so the main scene's name can be
            // found.
            Program.RegisterScenes();
            Player.LoadScene(Program.MainScene);
            Player.Frames(2);
        }

        // the stage at PATH tapped on the lobby's map, then its Start
        static void StartFromMap(string path)
        {
            Player.Click(path);
            Player.Frames(1);
            StartButton();
        }

        static void QuitToMap()
        {
            // Leaving a stage takes three clicks: pause, exit, then yes on the quit question.
            Player.Click("UI Root/Game/PauseButton");
            Player.Click("UI Root/Game/Pause/ExitButton");
            Player.Click("UI Root/Game/QuitPopup/YesButton");
            Player.Frames(2);
        }

        static void StartButton()
        {
            Player.Click("UI Root/Game/StageInfo/StartButton");
            // Waits at most 300 frames; on a timeout it just returns, and the caller's assertions
            // report the failure.
            for (int i = 0; i < 300 && GameManager.instance.gamePhase != GAME_PHASE.INPUTABLE; i++)
                Player.Frames(1);
        }

        // matching swipes until the game ends
        static int PlayToTheEnd()
        {
            int moves = 0;
            // 3000 passes bound the loop if the game never ends. A pass with no input phase or no
            // matching swap only steps a frame.
            for (int i = 0; i < 3000 && !GameManager.instance.IsGameEnd; i++)
            {
                CellIndex2 from, to;
                if (GameManager.instance.gamePhase == GAME_PHASE.INPUTABLE && FindSwap(true, out from, out to))
                {
                    Swipe(from, to);
                    moves++;
                    // A swipe that was taken moves the phase away from INPUTABLE; this waits up to
                    // 60 frames for that to happen.
                    for (int j = 0; j < 60 && GameManager.instance.gamePhase == GAME_PHASE.INPUTABLE; j++)
                        Player.Frames(1);
                    // If the phase never changed, the swipe did nothing; the loop stops here so it
                    // does not repeat the same swipe until the 3000 passes run out.
                    if (GameManager.instance.gamePhase == GAME_PHASE.INPUTABLE)
                        break;
                }
                Player.Frames(1);
            }
            // The count is of swipes that were taken, which tests compare with the turns spent.
            return moves;
        }

        [Fact]
        public void StageOneIsPlayedToItsGoalTheClearIsSavedAndTheNextStageOpens()
        {
            UserDataManager user = UserDataManager.instance;
            // Hearts and gold are read before the start, because starting a stage costs a heart.
            long hearts = user.UserData.Heart;
            long gold = user.UserData.Gold;
            StartStage("stage1");

            Assert.Equal("300", Player.Text("UI Root/Game/StageInfo/Goal0/Count"));
            Assert.Equal(hearts - 1, user.UserData.Heart);
            // The turn counter shows the turns left, 20 at the start of stage1.
            Assert.Equal("20", Player.Text("UI Root/Game/m_gameOverNumberText"));

            int moves = PlayToTheEnd();
            Assert.True(GameManager.instance.Score >= 300);
            // Fewer than 20 swipes means the score goal was reached before the turns ran out.
            Assert.True(moves < 20);
            // 600 frames at 1/30 s each is 20 s of game time, enough for the end-of-stage sequence
            // to reach the clear panel.
            Player.Frames(600);

            Assert.True(Player.Find("UI Root/Game/GameClear").activeSelf);
            StageClearInfo clear = user.StageClearData.GetStageClearInfo("stage1");
            // The stars saved for stage1 are the ones its thresholds give for the final score.
            Assert.Equal(GameManager.gameStageData.GetStar(GameManager.instance.Score), clear.Star);
            Assert.True(user.UserData.Gold > gold);
            Assert.Empty(Player.Errors);
            // the end-of-stage bonus fills the fever gauge; the next stage starts out of fever
            Assert.Equal(FEVER_PHASE.FEVER_PLAYING, GameManager.instance.feverPhase);
            Player.Click("UI Root/Game/GameClear/NextButton");
            Player.Frames(5);
            Assert.Equal("stage2", GameManager.gameStageData.InternalName);
            Assert.Equal("15", Player.Text("UI Root/Game/StageInfo/Goal0/Count"));
            Assert.Equal(FEVER_PHASE.FEVER_WAIT, GameManager.instance.feverPhase);
            Assert.Equal(0, GameManager.instance.feverGauge);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void NextAfterStageFiveWithItsPortClosedGoesToTheMapThroughTheReviewAndThePortShows()
        {
            // Called before the lobby loads, so the map is built with this progress in place.
            UserDataManager.instance.StageClearData.AddStageInfoForTest("stage5");
            StartStage("stage5");
            // the same board with a goal of one match
            Hashtable table = JsonManager.ReadJsonString(Resources.Load<TextAsset>("MagneticPuzzle/StageData/stage5").text);
            ((Hashtable)((ArrayList)table["GameClearConditions"])[0])["Count"] = 30;
            // The edited table replaces the stage that was started, which is why Start is pressed
            // again.
            GameManager.instance.InitGame(new StageData(table));
            StartButton();
            PlayToTheEnd();
            Player.Frames(600);

            Player.Click("UI Root/Game/GameClear/NextButton");
            Player.Frames(2);
            // The review panel opens before the move to the map, and the map only follows its
            // close.
            Assert.True(Player.Find("UI Root/AppReview/Panel").activeSelf);
            Player.Click("UI Root/AppReview/Panel/CloseButton");
            Player.Frames(30);
            Assert.Equal(GUILoadingGame.ENUM_SCENE_NAME.LOBBY, GUILoadingGame.instance.currentSceneName);
            // stage6 opens only once port1 is passed, so the map shows the port instead of going
            // on to stage6.
            Assert.True(Player.Find("UI Root/Lobby/m_stageMapRoot/StageMap_theme1/port1").activeInHierarchy);
            Assert.Empty(Player.Errors);
        }

        static bool Shown(string path)
        {
            GameObject go = Player.Find(path);
            // A missing object and one inactive in the hierarchy both count as not shown.
            return go != null && go.activeInHierarchy;
        }

        // stage1 played to its first clear, then the clear panel's Exit: the lobby wakes again and its tutorial starts
        [Fact]
        public void BackFromStageOnesFirstClearTheLobbyTutorialStarts()
        {
            StartStage("stage1");
            PlayToTheEnd();
            Player.Frames(600);
            Player.Click("UI Root/Game/GameClear/ExitButton");
            // The lobby takes a variable number of frames to come back, so this waits up to 300
            // for the tutorial panel.
            for (int i = 0; i < 300 && !Shown("UI Root/Lobby/Tutorial/WellDone"); i++)
                Player.Frames(1);
            Assert.True(Shown("UI Root/Lobby/Tutorial/WellDone"));
            Assert.Empty(Player.Errors);
        }

        // the event button moves the map to the event theme, whose stage plays and is cleared; the exit button goes back
        [Fact]
        public void TheEventStagePlaysOnItsOwnThemeAndTheExitButtonGoesBack()
        {
            const string Map = "UI Root/Lobby/m_stageMapRoot/";
            LoadLobby();
            // The exit button is hidden until the map is on the event theme.
            Assert.False(Shown("UI Root/Lobby/EventExitButton"));
            Player.Click("UI Root/Lobby/EventStageButton");
            // 200 frames give the map time to move to the event theme.
            Player.Frames(200);
            Assert.False(Shown("UI Root/Lobby/EventStageButton"));
            StartFromMap(Map + "StageMap_theme16/theme16/eventstage1");
            PlayToTheEnd();
            Player.Frames(600);

            // an event stage's first-clear item is shown apart on the clear panel
            Assert.True(Shown("UI Root/Game/GameClear/m_totalItemObject"));
            // A fresh save has no ready_bomb, so a count of 1 is the first-clear item alone.
            Assert.Equal(1, UserDataManager.instance.Booster.GetBoosterInfo("ready_bomb").Count);
            Player.Click("UI Root/Game/GameClear/ExitButton");
            Player.Frames(60);
            // The star shown on the event stage's map icon means the clear was saved.
            Assert.True(Shown(Map + "StageMap_theme16/theme16/eventstage1/Star1"));

            Player.Click("UI Root/Lobby/EventExitButton");
            Player.Frames(200);
            // Leaving the event theme brings back the first theme's map, where stage1 shows as
            // open.
            Assert.True(Shown(Map + "StageMap_theme1/theme1/stage1/m_stageOpenObject"));
            Assert.True(Shown("UI Root/Lobby/EventStageButton"));
            Assert.False(Shown("UI Root/Lobby/EventExitButton"));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void RunningOutOfTurnsOpensTheGameOverPopupAndQuitGoesBackToTheLobby()
        {
            StartStage("stage1");
            // the same board again with a goal out of reach and two turns
            Hashtable table = JsonManager.ReadJsonString(Resources.Load<TextAsset>("MagneticPuzzle/StageData/stage1").text);
            ((Hashtable)((ArrayList)table["GameClearConditions"])[0])["Count"] = 99999;
            ((Hashtable)((ArrayList)table["GameOverConditions"])[0])["Count"] = 2;
            GameManager.instance.InitGame(new StageData(table));
            StartButton();

            // Two matching swipes spend both turns, and PlayToTheEnd stops when the game ends.
            Assert.Equal(2, PlayToTheEnd());
            Player.Frames(60);
            Assert.Equal(GAME_PHASE.GAMEEND, GameManager.instance.gamePhase);
            Assert.True(Player.Find("UI Root/Game/GameOver").activeSelf);
            // A lost stage writes no clear info.
            Assert.Null(UserDataManager.instance.StageClearData.GetStageClearInfo("stage1"));

            // Sent by name in this order: first giving up, then leaving the game.
            Player.Send("UI Root/Game/GameOver", "OnGiveUp", null);
            Player.Send("UI Root/Game/GameOver", "ExitGame", null);
            Player.Frames(2);
            Assert.Equal(GUILoadingGame.ENUM_SCENE_NAME.LOBBY, GUILoadingGame.instance.currentSceneName);
            // The game's UI root is deactivated once the lobby is the current scene.
            Assert.False(Player.Find("UI Root/Game").activeSelf);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ASwapThatMatchesBreaksTheLineAndTheBlocksAboveDropAndRefill()
        {
            StartStage("stage1");
            CellIndex2 from, to;
            Assert.True(FindSwap(true, out from, out to));

            Swipe(from, to);
            // A few frames let the swap start before the wait below checks the phase.
            Player.Frames(10);
            // until the board takes input again (or, had the cascade reached the goal, the clear begins)
            for (int i = 0; i < 900 && GameManager.instance.gamePhase != GAME_PHASE.INPUTABLE && GameManager.instance.gamePhase != GAME_PHASE.WAITFOREND; i++)
                Player.Frames(1);

            // A line of three scores at least 30.
            Assert.True(GameManager.instance.Score >= 30);
            Assert.Equal(1, GameManager.instance.gameCondition.CurrentTurn);
            // One turn spent out of 20 leaves 19 on the counter.
            Assert.Equal("19", Player.Text("UI Root/Game/m_gameOverNumberText"));
            // After the drop and refill, every cell holds a normal block again.
            for (int x = 0; x < GameManager.MaxWidth; x++)
                for (int y = 0; y < GameManager.MaxHeight; y++)
                    Assert.NotEqual(-1, Colour(x, y));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ASwapThatMatchesNothingSwapsBackAndCostsNoTurn()
        {
            StartStage("stage1");
            CellIndex2 from, to;
            // A pair of different colours whose swap makes no line of three.
            Assert.True(FindSwap(false, out from, out to));
            int colourFrom = Colour(from.x, from.y), colourTo = Colour(to.x, to.y);

            Swipe(from, to);
            Player.Frames(60);

            // Each cell has its own colour back, so the blocks were swapped back.
            Assert.Equal(colourFrom, Colour(from.x, from.y));
            Assert.Equal(colourTo, Colour(to.x, to.y));
            Assert.Equal(0, GameManager.instance.Score);
            // A swap that is undone spends no turn.
            Assert.Equal(0, GameManager.instance.gameCondition.CurrentTurn);
            Assert.Equal(GAME_PHASE.INPUTABLE, GameManager.instance.gamePhase);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void WithTheMenusDragToggleOffASwipeMustGoTwiceAsFar()
        {
            LoadLobby();
            Player.Click("UI Root/Lobby/MenuButton");
            Player.Frames(12);
            // The toggle changes GameManager.MinBlockPickUp, a static that Dispose sets back to 2.
            Player.Click("UI Root/Lobby/MenuPanel/Setting/DragToggle");
            Player.Click("UI Root/Lobby/MenuPanel/CloseButton");
            // 12 frames let the menu close before the map is tapped.
            Player.Frames(12);
            StartFromMap("UI Root/Lobby/m_stageMapRoot/StageMap_theme1/theme1/stage1");
            CellIndex2 from, to;
            Assert.True(FindSwap(true, out from, out to));

            // on, a swipe must pass half of GameManager.CellDistance (the cell's diagonal), off the whole of it:
            // 0.85 of the way to the neighbour is enough on, not off
            Swipe(from, to, 0.85f);
            Player.Frames(30);
            // With the toggle off, the short swipe neither spent a turn nor left the input phase.
            Assert.Equal(0, GameManager.instance.gameCondition.CurrentTurn);
            Assert.Equal(GAME_PHASE.INPUTABLE, GameManager.instance.gamePhase);
            // 1.6 of the way passes the whole cell distance, so this swipe counts.
            Swipe(from, to, 1.6f);
            // Waits up to 900 frames for the turn to be spent.
            for (int i = 0; i < 900 && GameManager.instance.gameCondition.CurrentTurn == 0; i++)
                Player.Frames(1);
            Assert.Equal(1, GameManager.instance.gameCondition.CurrentTurn);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ASwipeUnderThePauseWindowOrItsQuestionDoesNothing()
        {
            StartStage("stage1");
            CellIndex2 from, to;
            Assert.True(FindSwap(true, out from, out to));

            Player.Click("UI Root/Game/PauseButton");
            // The pause window is open, so this swipe must be ignored.
            Swipe(from, to);
            Player.Frames(60);
            // Exit opens the quit question, and the swipe after it must be ignored too.
            Player.Click("UI Root/Game/Pause/ExitButton");
            Swipe(from, to);
            Player.Frames(60);
            Assert.Equal(0, GameManager.instance.Score);
            // The turn counter is still at its full 20, so neither swipe was played.
            Assert.Equal("20", Player.Text("UI Root/Game/m_gameOverNumberText"));

            // No closes the question and the game takes input again, so the same swipe now scores.
            Player.Click("UI Root/Game/QuitPopup/NoButton");
            Swipe(from, to);
            Player.Frames(60);
            Assert.True(GameManager.instance.Score > 0);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ABossStageAfterAStageShowsOnlyTheBossAndTheStageAfterItHasNoBossAndOnlyItsOwnGoals()
        {
            // Marks progress before the lobby loads, so the theme2 stages can be opened from the
            // map.
            UserDataManager.instance.StageClearData.AddStageInfoForTest("stage8");
            LoadLobby();
            const string Map = "UI Root/Lobby/m_stageMapRoot/StageMap_theme2/theme2/";
            StartFromMap(Map + "stage7");
            // A normal stage shows its goals; the boss stage opened next must not keep them.
            Assert.True(Player.Find("UI Root/Game/Goals/Goal0").activeSelf);
            QuitToMap();

            StartFromMap(Map + "stage8");
            Assert.True(Player.Find("UI Root/Game/BossHpBar").activeSelf);
            QuitToMap();
            // A stage opened after the boss stage must not keep the boss bar.
            StartFromMap(Map + "stage6");
            Assert.False(Player.Find("UI Root/Game/BossHpBar").activeSelf);
            QuitToMap();

            // The boss stage is opened a second time, after other stages, to check its panels once
            // more.
            StartFromMap(Map + "stage8");
            Assert.True(Player.Find("UI Root/Game/BossHpBar").activeSelf);
            Assert.False(Player.Find("UI Root/Game/Goals/Goal0").activeSelf);
            GameManager.instance.bossController.DamageToBoss(10, false);
            PlayToTheEnd();
            Player.Frames(600);

            Player.Click("UI Root/Game/GameClear/NextButton");
            Player.Frames(5);
            // Next opens stage9's info panel, and its Start is pressed here.
            StartButton();
            Assert.Equal("stage9", GameManager.gameStageData.InternalName);
            Assert.False(GameManager.instance.isBossStage);
            Assert.False(Player.Find("UI Root/Game/BossHpBar").activeSelf);
            Assert.True(Player.Find("UI Root/Game/Goals/Goal0").activeSelf);
            // stage9 shows only its own single goal, with nothing left over from the boss stage.
            Assert.False(Player.Find("UI Root/Game/Goals/Goal1").activeSelf);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void PauseRetryAndQuitAskFirst()
        {
            StartStage("stage1");
            // Read after the start, so the heart the first start spent is already counted.
            long hearts = UserDataManager.instance.UserData.Heart;

            Player.Click("UI Root/Game/PauseButton");
            Player.Frames(1);
            Assert.True(Player.Find("UI Root/Game/Pause").activeSelf);
            Player.Click("UI Root/Game/Pause/RetryButton");
            Player.Frames(1);
            Assert.False(Player.Find("UI Root/Game/Pause").activeSelf);
            Player.Click("UI Root/Game/QuitPopup/YesButton");
            Player.Frames(2);
            Assert.True(Player.Find("UI Root/Game/StageInfo").activeSelf);
            StartButton();
            Assert.Equal(GAME_PHASE.INPUTABLE, GameManager.instance.gamePhase);
            // The retry spends one more heart.
            Assert.Equal(hearts - 1, UserDataManager.instance.UserData.Heart);

            Player.Click("UI Root/Game/PauseButton");
            Player.Click("UI Root/Game/Pause/ExitButton");
            Player.Click("UI Root/Game/QuitPopup/NoButton");
            Player.Frames(2);
            // No on the quit question keeps the game scene.
            Assert.Equal(GUILoadingGame.ENUM_SCENE_NAME.GAME, GUILoadingGame.instance.currentSceneName);
            QuitToMap();
            Assert.Equal(GUILoadingGame.ENUM_SCENE_NAME.LOBBY, GUILoadingGame.instance.currentSceneName);
            Assert.True(Player.Find("UI Root/Lobby").activeSelf);
            Assert.Empty(Player.Errors);
        }
    }
}
