/*
 * Checks the game's data layer: the static tables reached through DataManager.instance, the
 * player's save written by UserDataManager and read back by a new instance, heart refill timing,
 * treasure box draws, and one culture-dependent number parse. A module initializer makes every
 * Player.Reset drop DataManager's static instance, and it sets English as the starting locale.
 * Each test's constructor points MAGNETICPUZZLE_DATA at a temp folder of its own and then resets
 * the engine, so no test reads another test's save. Dispose resets again and removes the folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

namespace MagneticPuzzle.Tests
{
    /// <summary>
    /// Holds only the module initializer; the runtime calls it once, when the test assembly is
    /// loaded, before any test runs.
    /// </summary>
    static class FreshData
    {
        // The tables (and the language they were read in) live in DataManager's static instance: a fresh engine
        // drops it, as a new process would, so each test reads them again in its own language (English unless the
        // test says otherwise, whatever the machine's culture).
        [ModuleInitializer]
        internal static void DropTablesOnReset()
        {
            // This is the module-wide default; a test that wants another language sets the
            // variable itself, as BootTests does with "ko".
            Environment.SetEnvironmentVariable("MAGNETICPUZZLE_LOCALE", "en");
            // The static field is private, so it is reached by reflection; the FieldInfo is looked
            // up once here and reused on every reset.
            FieldInfo instance = typeof(DataManager).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static);
            // Hooking ResetStatics ties the drop to every Player.Reset, including the ones in test
            // constructors and Dispose methods, and not to one test class.
            Player.ResetStatics += () => instance.SetValue(null, null);
        }
    }

    public class DataTests : IDisposable
    {
        readonly string m_dataDir;

        public DataTests()
        {
            // xUnit builds a new class instance for each test, so every test gets its own
            // GUID-named folder.
            m_dataDir = Path.Combine(Path.GetTempPath(), "mp-data-" + Guid.NewGuid().ToString("N"));
            // Set before Player.Reset so the engine that the reset starts up sees the folder
            // already in place.
            Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_dataDir);
            Player.Reset();
        }

        public void Dispose()
        {
            Player.Reset();
            // DirectoryNotFoundException derives from IOException, so a test that never wrote a
            // file, and so never made the folder, does not fail in Dispose.
            try { Directory.Delete(m_dataDir, true); } catch (IOException) { }
        }

        [Fact]
        public void EveryTableLoadsAndAStageLeadsToTheNext()
        {
            DataManager data = DataManager.instance;

            // One stage leads to the next stage, that stage's open conditions, the port table and
            // its theme. The assertions below follow those links across several tables.
            GameStageData stage = data.GameStage.GetStageData("stage5");
            Assert.Equal("stage6", stage.NextStage.InternalName);
            Assert.Equal(GameStageData.OpenCondition.TYPE.SOC_PORT_OPEN, stage.NextStage.OpenConditions[1].Type);
            Assert.Equal(stage.NextStage.OpenConditions[1].Param, data.Port.GetPortData(1).InternalName);
            // The score 6500 must fall in stage5's two-star band.
            Assert.Equal(2, stage.GetStar(6500));
            Assert.Equal(GameStageData.STAGE_TYPE.ST_BONUS, data.GameStage.GetStageData(data.GameTheme.GetThemeData("theme1").BonusStage).Type);
            Assert.Equal(new[] { "stage6", "stage7", "stage8" }, data.GameTheme.GetThemeData(stage.NextStage.Theme).StageDatas);

            Assert.Equal(5, data.Common.MaxHeart);
            Assert.Equal(BoosterData.EFFECT_TYPE.BET_IN_GAME_BOMB_3, data.Booster.GetBoosterData(17).EffectType);
            Assert.Equal("theme1", data.StarBox.GetStarBoxData("starbox_theme1").ThemeData.InternalName);
            Assert.NotEmpty(data.TreasureReward.GetTreasureRandomReward("gold_box", data.TreasureBox.GetTreasureBoxData("gold_box").Cost));
            Assert.True(data.CashShop.GetCashShopData(data.PackageData.GetPackageData(1).InternalName).IsPackage);
            Assert.Equal(1000, data.GoldShop.GetGoldShopData("gold_1000").Amount);
            Assert.Equal("skill_desc_active_create_block_row", data.Character.GetCharacterData(2).GetActiveSkill(1)._Desc);
            Assert.Equal(2, data.CharacterLevel.GetLevelData(2).Card);
            Assert.Equal(REWARD_TYPE.RT_BOOSTER, data.CouponData.GetCouponData("welcome").Rewards[1].Type);
            Assert.Equal(7, data.DailyData.GetDailyList().Count);
            Assert.NotEqual(string.Empty, data.String.Get(StringData.UI_COMMON_BUY));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void PlayerDataSavesAndReloads()
        {
            // Every change below is made on a fresh save before one SaveAll, so a single write has
            // to carry all four parts.
            UserDataManager saved = XCSingleton<UserDataManager>.instance;
            // The reload below expects 4 hearts, which is the full 5 (Common.MaxHeart) less the
            // one used here.
            saved.UserData.UseHeart(1);
            saved.UserData.AddGold(250);
            saved.UserData.EquippedCard = 2;
            // This clear is read back with 2 stars, and on its own it is enough to make stage2
            // open after the reload.
            saved.StageClearData.AddStageClearInfo("stage1", 650, 2, 1);
            saved.StageClearData.AddStagePlayInfo("stage1", 2);
            saved.StageClearData.AddStarBoxInfo("starbox_theme1", true);
            saved.StageClearData.AddPortInfo("port1", 1234L, true);
            saved.Booster.AddBooster("ready_turn", 3);
            saved.CharacterCard.AddCharacterInfo("mama2", 3, 2, 1);
            saved.SaveAll();
            // The message argument is the file name, so a failure names the missing file.
            foreach (string name in new[] { "us.dat", "scd.dat", "bd.dat", "ccd.dat" })
                Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "user", name)), name);

            // A fresh engine on the same data folder: the manager loads the files again when it wakes.
            Player.Reset();
            UserDataManager loaded = XCSingleton<UserDataManager>.instance;
            // A different instance proves that the values below came from the files and not from
            // memory.
            Assert.NotSame(saved, loaded);

            Assert.Equal(4, loaded.UserData.Heart);
            Assert.Equal(250, loaded.UserData.Gold);
            Assert.Equal(2, loaded.UserData.EquippedCard);
            Assert.Equal(2, loaded.StageClearData.GetStageClearInfo("stage1").Star);
            Assert.Equal(2, loaded.StageClearData.GetStagePlayInfo("stage1").PlayCount);
            Assert.True(loaded.StageClearData.GetStarBoxInfo("starbox_theme1").Received);
            Assert.True(loaded.StageClearData.GetPortInfo("port1").Passed);
            Assert.True(loaded.IsStageOpen(DataManager.instance.GameStage.GetStageData("stage2")));
            Assert.Equal(3, loaded.Booster.GetBoosterInfo("ready_turn").Count);
            Assert.Equal(3, loaded.CharacterCard.GetCharacterInfo("mama2").Num);
            Assert.Equal(2, loaded.CharacterCard.GetCharacterInfo("mama2").Level);
        }

        [Fact]
        public void HeartsRefillByElapsedIntervalsAndNeverGoBelowZero()
        {
            // The cloud form of the save (JSON, numbers as double) with 2 hearts, refilled last 3700 s ago.
            UserData user = new UserData();
            // Round-tripping through JSON yields a Hashtable with every key ReadFrom expects; only
            // the two keys below are changed.
            System.Collections.Hashtable saved = JsonManager.ReadJsonString(user.WriteToJson());
            saved["heart"] = 2.0;
            // Ticks are stored as a double, as they are in the cloud form; 3700 s before now is
            // two whole 1800 s intervals plus 100 s.
            saved["last_heart_update_time"] = (double)DateTime.Now.AddSeconds(-3700).Ticks;
            user.ReadFrom(saved);

            // 1800 s a heart: one for the first interval and one more for the whole interval after it.
            Assert.True(user.UpdateTimer());
            // 2 hearts plus 2 intervals gives 4. The 100 s left over does not count.
            Assert.Equal(4, user.Heart);
            // A second call made at once finds no new whole interval, so the first call must have
            // moved the update time forward.
            Assert.False(user.UpdateTimer());

            // Using 10 hearts with only 4 left stops at 0, not at -6.
            user.UseHeart(10);
            Assert.Equal(0, user.Heart);
            Assert.True(user.IsHeartEmpty);

            // Long enough for more than the missing hearts: capped at the maximum.
            saved["heart"] = 1.0;
            // A day is 86400 s, or 48 intervals, far more than the 4 hearts missing from 1 to the
            // maximum.
            saved["last_heart_update_time"] = (double)DateTime.Now.AddDays(-1).Ticks;
            user.ReadFrom(saved);
            user.UpdateTimer();
            Assert.Equal(DataManager.instance.Common.MaxHeart, user.Heart);
        }

        [Fact]
        public void TreasureBoxRewardsStayWithinTheBoxCost()
        {
            TreasureBoxDataManager boxes = DataManager.instance.TreasureBox;
            // 50 rounds sample the random draws, 25 with each value of the flag.
            for (int i = 0; i < 50; ++i)
            {
                TreasureBoxData box = boxes.GetFreeTreasureBox(i % 2 == 0);
                if (i % 2 == 0)
                    Assert.Equal("ruby_box", box.InternalName);   // the only box with a mileage ratio

                // Each drawn reward has a cost. The total must be at least 1 and never more than
                // the box's cost.
                System.Collections.Generic.List<TreasureRewardData> picked = DataManager.instance.TreasureReward.GetTreasureRandomReward(box.InternalName, box.Cost);
                Assert.NotEmpty(picked);
                int cost = 0;
                foreach (TreasureRewardData reward in picked)
                {
                    Assert.Equal(box.InternalName, reward.BoxName);
                    cost += reward.Cost;
                }
                Assert.InRange(cost, 1, box.Cost);

                int gold = 0;
                // Only gold rewards are summed; their amount is in Param1 as text and is parsed as
                // an int.
                foreach (RewardData reward in boxes.OpenTreasureBox(box))
                    if (reward.Type == REWARD_TYPE.RT_GOLD)
                        gold += int.Parse(reward.Param1);
                Assert.InRange(gold, box.GoldMin, box.GoldMax);
            }
        }

        [Fact]
        public void ABossScheduleReadsItsDecimalsOnAPhoneThatWritesThemWithAComma()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // fr-FR writes decimals with a comma, so culture-sensitive float parsing reads the
            // separator differently from the invariant culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try
            {
                // The scheduler text is parsed into function calls; the fourth call must be the
                // skill whose second parameter is checked.
                RegFunctionInfo skill = XCRegFunction.ParseMultiLine(Google2u.ClientBossData.Instance.GetRow("boss1")._BossTurnScheduler)[3];
                Assert.Equal("skill", skill.functionName);
                Assert.Equal(0.7f, (float)skill.functionParam[1]);
            }
            finally
            {
                // Restored in finally, so a failed assertion does not leave later code on this
                // thread running under French number rules.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
