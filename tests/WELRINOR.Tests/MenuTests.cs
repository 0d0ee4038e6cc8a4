/*
 * Runs the title menu screens end to end: the card and treasure galleries, run history and
 * achievements, hero selection and a new run, and continuing a saved run. Tests write saves with
 * Tools before Boot or Restart so that loading is exercised. They then read state back from Game's
 * player data, from the hero save JSON, and from the texts and components under each form. Items
 * reads one component from every child of a panel in child order, so order asserts follow the
 * layout. This class's NewRun does not boot, so the tests call Boot themselves.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WELRINOR.Tests
{
    public class MenuTests : PlayTest
    {
        private static HeroSaveData Hero
        {
            get { return Game.C_PlayerData.Hero.heroSaveData; }
        }

        private static List<T> Items<T>(string form, string panel)
        {
            Transform p = Find(form, panel).transform;
            return Enumerable.Range(0, p.childCount).Select(i => p.GetChild(i).GetComponent<T>()).ToList();
        }

        private static HeroSaveData Saved
        {
            // Reads the hero save from persistent data, so asserts see what was written rather
            // than what is held in memory.
            get { return JsonConvert.DeserializeObject<HeroSaveData>(Tools.LoadPersistentData("SaveHero")); }
        }

        private static float Scroll(string form)
        {
            return Find(form, "ScrollPanel").GetComponent<RectTransform>().offsetMin.y;
        }

        private static IEnumerable<bool> Black(List<CardItem> cards)
        {
            // True where the image has a material, which the galleries set on locked entries.
            return cards.Select(c => c.CardImgae.material != null);
        }

        /// <summary>
        /// From the title: hero 1, the seed typed when not 0, then Start.
        /// </summary>
        private static void NewRun(ulong seed = 0)
        {
            Click("UILogon", "btn_NewGame");
            Click("UISeletHero", "Btn_Hero1");
            Engine.Run(0.5f);
            if (seed != 0)
            {
                Send(Enum_EvenKey.UI, "SetSeed", seed);
            }
            Click("UISeletHero", "Btn_Start");
        }

        private static void ToTitle()
        {
            Game.C_Scene.LoadScene(1);
            Engine.Run(0.2f);
        }

        private static int Continue()
        {
            // Goes back to the title and presses btn_Return. The scene it lands in shows which
            // saved state was loaded.
            ToTitle();
            Click("UILogon", "btn_Return");
            return Game.C_Scene.SceneId;
        }

        private static LogRecordData Log(int score, int type = 0, bool win = true, ulong seed = 77)
        {
            // AutoSeed is true only for seed 77, and the history marks non-automatic seeds with a
            // star.
            return new LogRecordData { HeroId = 1, Score = score, Type = type, Win = win, IniSeed = seed, AutoSeed = seed == 77, time = "t", Dic_CardsDeskData = new Dictionary<int, int> { { 1003, 2 }, { 1001, 1 } }, Dic_TreasureDeskData = new Dictionary<int, int> { { 2101, 1 }, { 2102, 3 } } };
        }

        [Fact]
        public void CardGallery_SetPerClass_LockedLastAndBlack_OkCloses()
        {
            Boot();
            Click("UILogon", "btn_Cards");
            List<CardItem> cards = Items<CardItem>("UIAllCardDesk", "CardPanel");
            // Unlocked cards come first in descending id and locked ones after in ascending id,
            // drawn with a material and the locked label. Six cards put the scroll at -280.
            Assert.Equal(new[] { 21003, 1003, 1002, 1001, 1005, 21005 }, cards.Select(c => c.CardCfgId));
            Assert.Equal(new[] { false, false, false, false, true, true }, Black(cards));
            Assert.Equal("未解锁", cards[5].Des.text);
            Assert.Equal(-280f, Scroll("UIAllCardDesk"));
            Click("UIAllCardDesk", "Btn_Class2");
            Assert.Equal(new[] { 21007, 1007 }, Items<CardItem>("UIAllCardDesk", "CardPanel").Select(c => c.CardCfgId));
            Click("UIAllCardDesk", "Btn_Ok");
            Assert.Null(Form("UIAllCardDesk"));
        }

        [Fact]
        public void CardGallery_UpgradedCardTakesLockOfItsBase()
        {
            Boot();
            // Unlocking 1005 also unlocks 21005, which then sorts with the unlocked cards.
            Game.C_SetData.UnLockCard = new List<int> { 1005 };
            Click("UILogon", "btn_Cards");
            List<CardItem> cards = Items<CardItem>("UIAllCardDesk", "CardPanel");
            Assert.Equal(new[] { 21005, 21003, 1005, 1003, 1002, 1001 }, cards.Select(c => c.CardCfgId));
            Assert.DoesNotContain(true, Black(cards));
            Click("UIAllCardDesk", "Btn_ClassOther");
            cards = Items<CardItem>("UIAllCardDesk", "CardPanel");
            // ClassOther lists both 1010 and 21010 as locked.
            Assert.Equal(new[] { 1010, 21010 }, cards.Select(c => c.CardCfgId));
            Assert.Equal(new[] { true, true }, Black(cards));
        }

        [Fact]
        public void TreasureGallery_LockOnTreasureId_OkCloses()
        {
            Boot();
            Click("UILogon", "btn_Treasure");
            List<CardItem> items = Items<CardItem>("UIAllTreaDesk", "CardPanel");
            // Both treasures of the first class show unlocked without any UnLockTrea entry.
            Assert.Equal(new[] { 2102, 2101 }, items.Select(c => c.CardCfgId));
            Assert.Equal(new[] { false, false }, Black(items));

            Game.C_SetData.UnLockTrea = new List<int> { 2202 };
            Click("UIAllTreaDesk", "Btn_Class2");
            items = Items<CardItem>("UIAllTreaDesk", "CardPanel");
            // 2202 is unlocked and comes first. 2201 stays locked, with its name hidden and its
            // description replaced.
            Assert.Equal(new[] { 2202, 2201 }, items.Select(c => c.CardCfgId));
            Assert.Equal(new[] { false, true }, Black(items));
            Assert.False(items[1].Name.gameObject.activeSelf);
            Assert.Equal("未解锁", items[1].Des.text);
            // Six entries in setting 12002, repeats included, give the same -280 scroll as six
            // cards, so the class 2 list follows that setting.
            Game.C_CfgData.DataCfg_Setting[12002].ValArray = new[] { 2201, 2202, 2201, 2202, 2201, 2202 };
            Click("UIAllTreaDesk", "Btn_Class2");
            Assert.Equal(-280f, Scroll("UIAllTreaDesk"));
            Click("UIAllTreaDesk", "Btn_Ok");
            Assert.Null(Form("UIAllTreaDesk"));
        }

        [Fact]
        public void History_RunsNewestFirst_RowOpensDetail_AchievementsUnlockedFirst()
        {
            Boot();
            Click("UILogon", "btn_Record");
            // With no saved runs the history shows the no-record label in LogText.
            Assert.Equal("暂无记录", Txt("UIRecordDesk", "LogText"));

            Tools.SavePersistentData("SaveLogs", new List<LogRecordData> { Log(120), Log(7, 2, false, 5) });
            // The logs are written straight to persistent data, then Restart so that the game
            // loads them.
            Restart();
            Game.C_SetData.UnLockAchieve = new List<int> { 3 };
            Click("UILogon", "btn_Record");
            Assert.Null(Find("UIRecordDesk", "LogText"));
            List<LogsRecordItem> rows = Items<LogsRecordItem>("UIRecordDesk", "LogsPanel");
            // Rows are newest first, so the second saved log is on top. The non-automatic seed
            // gets a star, types 2 and 0 get their own labels, and a loss shows green while a win
            // shows red.
            Assert.Equal(new[] { "进阶2", "失败", "7", "*5" }, new[] { rows[0].TypeName, rows[0].Win, rows[0].Score, rows[0].Seed }.Select(t => t.text));
            Assert.Equal(new[] { "普通", "胜利", "120", "77" }, new[] { rows[1].TypeName, rows[1].Win, rows[1].Score, rows[1].Seed }.Select(t => t.text));
            Assert.Equal(new[] { Color.green, Color.red }, rows.Select(r => r.Win.color));

            rows[0].btnShow.GetComponent<Button>().onClick.Invoke();
            Engine.Run(0.2f);
            // The detail adds a count only to a card with more than one copy. A treasure's count
            // shows only for 2102, which has 3, and not for 2101, which has 1.
            Assert.Equal(new[] { "盾卫 X2", "火球术" }, Items<Text>("UILogsDataShow", "CardPanel").Select(t => t.text));
            Assert.Equal(new[] { false, true }, Items<TreaTextItem>("UILogsDataShow", "TreaPanel").Select(t => t.Num.gameObject.activeSelf));
            // The detail repeats the row without its detail button.
            LogsRecordItem again = Items<LogsRecordItem>("UILogsDataShow", "LogsPanel").Single();
            Assert.Equal("*5", again.Seed.text);
            Assert.False(again.btnShow.gameObject.activeSelf);
            LogRecordData six = Log(1);
            six.Dic_CardsDeskData = new[] { 1001, 1002, 1003, 1005, 1007, 1010 }.ToDictionary(id => id, id => 1);
            // A second LogData redraws the form, and six distinct cards put the scroll at -80.
            Send(Enum_EvenKey.UI, "LogData", six);
            Assert.Equal(-80f, Scroll("UILogsDataShow"));
            Click("UILogsDataShow", "Btn_Ok");
            Assert.Null(Form("UILogsDataShow"));

            Click("UIRecordDesk", "Btn_Achieve");
            List<AchieveShowItem> got = Items<AchieveShowItem>("UIRecordDesk", "LogsPanel");
            Assert.Equal("幸存者", got[0].Name.text);
            // Achievement 3, the only unlocked one, comes first and is the only one without a
            // material.
            Assert.Equal(new[] { true, false, false, false, false, false }, got.Select(a => a.CardImgae.material == null));
        }

        [Fact]
        public void History_KeepsTheLast20Runs()
        {
            // Twenty saved runs is the limit. After the new run logs, the oldest run (score 0) is
            // dropped and the new one goes last with score 99.
            Tools.SavePersistentData("SaveLogs", Enumerable.Range(0, 20).Select(i => Log(i)).ToList());
            Boot();
            NewRun(4242);
            Game.C_PlayerData.Logs.SaveLogsData(true, 99);
            Restart();
            List<LogRecordData> logs = Game.C_PlayerData.Logs.List_LogRecordData;
            Assert.Equal(20, logs.Count);
            Assert.Equal(new[] { 1, 99 }, new[] { logs[0].Score, logs[19].Score });
            // The log groups the run's deck by config and counts the copies.
            Assert.Equal(new Dictionary<int, int> { { 1001, 1 }, { 1002, 1 }, { 1003, 2 }, { 1004, 1 } }, logs[19].Dic_CardsDeskData);
        }

        [Fact]
        public void NewRun_HeroShown_Difficulty_Seed_StartWipesOldRunAndSaves()
        {
            Tools.SavePersistentData("SaveMaze", new MazeMapData());
            Tools.SavePersistentData("SaveCity", new CityMapData());
            Tools.SavePersistentData("SaveHero", new HeroSaveData { m_HeroGold = 5 });
            Boot();
            // 350 exp at hero 1's index shows level 2 and 50/300, and game level 2 lights two of
            // the three stars.
            Game.C_SetData.HeroExp = new List<int> { 0, 350, 0, 0, 0 };
            Game.C_SetData.HeroGameLevel = new List<int> { 0, 2, 0, 0, 0 };
            Click("UILogon", "btn_NewGame");
            Click("UISeletHero", "Btn_Hero1");
            // The hero panel appears only after the engine has run on.
            Assert.Null(Find("UISeletHero", "HeroBG"));
            Engine.Run(0.4f);
            Assert.Equal(new[] { "艾琳", "50/50", "100", "勇者徽章", "法术费用-1", "2", "50/300", "进阶二" },
                new[] { "Name", "HpVal", "GoldVal", "TreName", "Tredes", "Level", "Exp", "UpLevelText" }.Select(n => Txt("UISeletHero", n)));
            Assert.NotNull(Find("UISeletHero", "TreIcon").GetComponent<Image>().sprite);
            Assert.Equal("StarGold StarGold StarBg", string.Join(" ", Enumerable.Range(1, 3).Select(i => Find("UISeletHero", "Star" + i).GetComponent<Image>().sprite.name)));
            Click("UISeletHero", "Btn_NormalType");
            // StarPanle shows only for the higher difficulty.
            Assert.Null(Find("UISeletHero", "StarPanle"));
            Click("UISeletHero", "Btn_UpType");
            Assert.NotNull(Find("UISeletHero", "StarPanle"));

            Click("UISeletHero", "Btn_Hero2");
            // Hero 2 shows a message that clears itself within two seconds.
            Assert.Contains("敬请期待", Texts("UISeletHero"));
            Engine.Run(2f);
            Assert.DoesNotContain("敬请期待", Texts("UISeletHero"));
            Send(Enum_EvenKey.UI, "SetSeed", 12345UL);
            Assert.Equal("12345", Txt("UISeletHero", "SeedShow"));
            Send(Enum_EvenKey.UI, "ClearSeed", 0);
            Assert.Equal("", Txt("UISeletHero", "SeedShow"));

            // 1000 exp reaches level 4, where the exp bar is hidden.
            Game.C_SetData.HeroExp = new List<int> { 0, 1000, 0, 0, 0 };
            Click("UISeletHero", "Btn_Hero1");
            Engine.Run(0.4f);
            Assert.Equal("4", Txt("UISeletHero", "Level"));
            Assert.Null(Find("UISeletHero", "ExpPlane"));

            Click("UISeletHero", "Btn_Start");
            Assert.NotNull(Form("UIMainCity"));
            // Start deletes the old maze and city saves and writes a new hero save: hero 1, gold
            // 100 rather than the saved 5, and game level 2.
            Assert.False(Tools.ExistPersistentData("SaveMaze") || Tools.ExistPersistentData("SaveCity"));
            HeroSaveData saved = Saved;
            Assert.Equal(new[] { 1, 100, 2 }, new[] { saved.m_HeroId, saved.m_HeroGold, saved.m_GameHeroLevel });
        }

        [Fact]
        public void NewRun_DeckIdsFromOne_Setting5000CardsFromLevel7()
        {
            Boot();
            Game.C_SetData.HeroGameLevel = new List<int> { 0, 7, 0, 0, 0 };
            NewRun();
            // Game level 7 gives seven cards numbered from 1, with 8 as the next id. Level 6 gives
            // five cards and 6 as the next id.
            Assert.Equal(Enumerable.Range(1, 7), Game.C_PlayerData.Desk.Dic_CardsDeskData.Values.Select(c => c.CardId));
            Assert.Equal(new[] { 1001, 1002, 1003, 1003, 1004, 1006, 21001 }, Game.C_PlayerData.Desk.Dic_CardsDeskData.Values.Select(c => c.CardCfgId));
            Assert.Equal(8, Saved.m_CardCreatId);

            ToTitle();
            Game.C_SetData.HeroGameLevel = new List<int> { 0, 6, 0, 0, 0 };
            NewRun();
            Assert.Equal(5, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            Assert.Equal(6, Hero.m_CardCreatId);
        }

        [Fact]
        public void NewRun_StartingTreasureAttributesAddedOnce()
        {
            Boot();
            // Two runs in a row give the same treasure attributes, so a new run does not add to
            // the last one. Maze entries 1 and 2 hold 20 and 10 with nothing else, and battle
            // entries 1 and 6 hold -1 and 1.
            for (int run = 0; run < 2; run++)
            {
                NewRun();
                HeroSaveData saved = Saved;
                Assert.Equal(new[] { 20, 10, 30 }, new[] { saved.m_HeroMazeAtt[(Enum_HeroMazeAtt)1], saved.m_HeroMazeAtt[(Enum_HeroMazeAtt)2], saved.m_HeroMazeAtt.Values.Sum() });
                Assert.Equal(new[] { -1, 1, 0 }, new[] { saved.m_HeroBatleAtt[(Enum_HeroBattleAtt)1], saved.m_HeroBatleAtt[(Enum_HeroBattleAtt)6], saved.m_HeroBatleAtt.Values.Sum() });
                ToTitle();
            }
        }

        [Fact]
        public void NewRun_ClearedSeedGivesAutoSeed_TypedSeedKept()
        {
            Boot();
            Click("UILogon", "btn_NewGame");
            Click("UISeletHero", "Btn_Hero1");
            Engine.Run(0.5f);
            Send(Enum_EvenKey.UI, "SetSeed", 4242UL);
            // Clearing a typed seed makes Start choose an automatic seed, which also becomes the
            // current random seed.
            Send(Enum_EvenKey.UI, "ClearSeed", 0);
            Click("UISeletHero", "Btn_Start");
            Assert.True(Hero.m_AutoIniSeed);
            Assert.NotEqual(4242UL, Hero.m_IniSeed);
            Assert.Equal(Hero.m_IniSeed, Game.C_RandSeed.Seed);

            ToTitle();
            // A typed seed is used as given and is not marked automatic.
            NewRun(4242);
            Assert.Equal(new ulong[] { 4242, 4242 }, new[] { Hero.m_IniSeed, Game.C_RandSeed.Seed });
            Assert.False(Hero.m_AutoIniSeed);
        }

        [Fact]
        public void Continue_AfterRestart_LoadsRunAndSeedIntoCity()
        {
            Boot();
            NewRun(4242);
            Game.C_PlayerData.City.SaveCityData();
            // The current random seed is saved with the hero and restored on continue, separately
            // from the run's initial seed.
            Game.C_RandSeed.Seed = 777;
            Game.C_PlayerData.Hero.SaveHeroSaveData();
            Restart();
            Click("UILogon", "btn_Return");
            Assert.Equal(2, Game.C_Scene.SceneId);
            Assert.NotNull(Form("UIMainCity"));
            Assert.Equal(new ulong[] { 777, 4242 }, new[] { Game.C_RandSeed.Seed, Hero.m_IniSeed });
            Assert.Equal(5, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            Assert.Equal(new[] { 2101, 2102 }, Game.C_PlayerData.Trea.Dic_TreasureDeskData.Keys);
        }

        [Fact]
        public void Continue_TeamGoesToBattle_ElseMazeSaveToMaze_ElseCity()
        {
            Boot();
            NewRun();
            Game.C_PlayerData.City.SaveCityData();
            Game.C_PlayerData.Maze.SaveMazeData(new MazeMapData { MapId = 1, NowLayer = 1, NowIntoTeam = 1 });
            // Continue goes to battle (scene 4) when the maze save has a team, to the maze (3)
            // when a maze save exists without one, and to the city (2) otherwise.
            Assert.Equal(4, Continue());
            Assert.NotNull(Form("UIBattle"));
            Game.C_PlayerData.Maze.SaveMazeData(new MazeMapData { MapId = 1, NowLayer = 1 });
            Assert.Equal(3, Continue());
            Game.C_PlayerData.Maze.DeleteMazeData();
            Assert.Equal(2, Continue());
        }
    }
}
