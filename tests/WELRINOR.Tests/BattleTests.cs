/*
 * Runs the battle scene through the game's message channels and checks spawns, mana, event
 * triggers, UI messages, counters and save files. Most tests call Continue, which starts from an
 * empty engine, writes all five save files for a run that is standing in a maze area, and
 * subscribes the shared ui list. A test then changes battle state through P or the UIBattle form,
 * sends messages, and advances simulated time with Engine.Run. Spawns, Events and Got read the
 * results. Several tests call Continue more than once, so each round must first clear what the
 * previous one left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using WELRINOR;
using Xunit;

namespace WELRINOR.Tests
{
    /// <summary>
    /// Issue 6: the battle driver that scene 4 starts, fed with the messages of the larger game.
    /// </summary>
    public class BattleTests : GameTest
    {
        /// <summary>
        /// Cleared at each Continue, so one round's messages never count in the next; Got filters
        /// it by key.
        /// </summary>
        private readonly List<KeyValuesUpdate> ui = new List<KeyValuesUpdate>();

        /// <summary>
        /// Saves a run of hero 1 whose maze entered team 2, boots and presses Continue into its battle.
        /// </summary>
        private void Continue(int map, int layer, MazeAreaType area = MazeAreaType.Boss, int level = 0, Action<HeroSaveData> edit = null)
        {
            // Checked first, so an error logged during an earlier round of the same test fails
            // here, before Engine.Reset.
            Assert.Empty(Engine.Errors);
            Engine.Reset();
            ui.Clear();
            // All 21 values of both attribute enums start at 0, so edit can change any of them
            // through the indexer.
            HeroSaveData h = new HeroSaveData
            {
                m_HeroId = 1, m_HeroHp = 30, m_HeroHpMax = 50, m_HeroWallId = 901, m_BaseCard = 1004,
                m_AutoIniSeed = true, m_GameHeroLevel = level, m_FinishAreaCount = Enumerable.Repeat(0, 9).ToList(),
                m_HeroBatleAtt = Enumerable.Range(0, 21).ToDictionary(i => (Enum_HeroBattleAtt)i, i => 0),
                m_HeroMazeAtt = Enumerable.Range(0, 21).ToDictionary(i => (Enum_HeroMazeAtt)i, i => 0)
            };
            // Runs after the defaults and before saving, so its changes reach the saved hero.
            edit?.Invoke(h);
            Tools.SavePersistentData("SaveHero", h);
            Tools.SavePersistentData("SaveDesk", new Dictionary<int, CardData> { { 1, new CardData { CardCfgId = 1001, CardId = 1 } } });
            Tools.SavePersistentData("SaveTrea", new Dictionary<int, int> { { 2101, 1 }, { 2102, 1 } });
            Tools.SavePersistentData("SaveCity", new CityMapData());
            // The tests vary map and layer (whether a win ends the run) and area (which spawns
            // appear).
            Tools.SavePersistentData("SaveMaze", new MazeMapData { MapId = map, NowLayer = layer, NowIntoTeam = 2, NowIntoArea = new MazeTile { AreaId = 1, AreaType = area } });
            Boot();
            Click("UILogon", "btn_Return");
            // Subscribed after the click, so ui holds only what is sent from the battle onward.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, ui.Add);
        }

        private static List<UnitIniData> Spawns => Form("UIBattle").GetComponent<UnitSpawnData>().List_UnitSpawn;

        private static BattlePlayer P(int i) => Game.C_TempData.Battle.List_Player[i];

        /// <summary>
        /// A type with no list counts as 0 instead of throwing.
        /// </summary>
        private static int Events(int type)
        {
            Dictionary<int, List<EvenData>> d = Form("UIBattle").GetComponent<EvenTriggerData>().Dic_EvenTrigger;
            return d.ContainsKey(type) ? d[type].Count : 0;
        }

        /// <summary>
        /// Values of each message with that key in the order sent; an empty list where there is
        /// none.
        /// </summary>
        private static List<object> Got(List<KeyValuesUpdate> list, string key) => list.Where(k => k.Key == key).Select(k => k.Values).ToList();

        /// <summary>
        /// Type comes from the card config, so it matches the config id; carp -1 is used for the AI
        /// side's cards.
        /// </summary>
        private static BattleCardIniData Card(int uid, int cfg, int carp = 1) =>
            new BattleCardIniData { UId = uid, CfgId = cfg, Carp = carp, Type = Game.C_CfgData.DataCfg_Card[cfg].Type };

        /// <summary>
        /// True while any of the five save files remains; tests expect false after a run ends.
        /// </summary>
        private static bool RunSaved() =>
            new[] { "SaveHero", "SaveDesk", "SaveTrea", "SaveCity", "SaveMaze" }.Any(Tools.ExistPersistentData);

        [Fact]
        public void NewRunBattleFromScene4ToTheRunsEnd()
        {
            NewRun();
            Game.C_PlayerData.Maze.mazeMapData = new MazeMapData { MapId = 3, NowLayer = 5, NowIntoTeam = 1, NowIntoArea = new MazeTile { AreaType = MazeAreaType.Boss } };
            Game.C_Scene.LoadScene(4);
            Engine.Run(0.2f);
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, ui.Add);
            // Read back from disk, so entering the battle has already saved the maze with team 1.
            Assert.Equal(1, JsonConvert.DeserializeObject<MazeMapData>(Tools.LoadPersistentData("SaveMaze")).NowIntoTeam);
            Assert.Equal(new[] { 701, 702, 902, 901, 602, 603, 801, 802, 0 }, Spawns.Select(u => u.UnitId_Cfg));
            Assert.Equal(1, Events(1));

            BattleCardIniData card = Card(7, 1001);
            P(1).M_Mana = 5;
            P(1).M_List_Cards_Hand.Add(card);
            Send(Enum_EvenKey.Player, "CastSkill", card);
            Assert.Equal(4, P(1).M_Mana); // cost 2, spell modifier -1 of treasure 2101
            // The cast appends spawn 501 at the end of the list.
            Assert.Equal(501, Spawns.Last().UnitId_Cfg);

            Send(Enum_EvenKey.UI, "Win", 0);
            Assert.Single(Got(ui, "GameEndWin"));
            Assert.Equal(new object[] { 2201 }, Got(ui, "TreaLockAward"));
            Assert.Equal(1, Game.C_SetData.GameSumWin);
            // The hero's level goes from 0 to 1 with this win.
            Assert.Equal(1, Game.C_SetData.HeroGameLevel[1]);
            Assert.Single(Game.C_PlayerData.Logs.List_LogRecordData);
            Assert.False(RunSaved());
        }

        [Fact]
        public void SpawnOrderAndLevelTreasureThresholds()
        {
            Continue(1, 1, MazeAreaType.Boss, 4);
            // Compared with the level-0 list, level 4 adds 703 and 601, and 601 takes carp -1.
            Assert.Equal(new[] { 701, 702, 902, 703, 901, 602, 603, 601, 801, 802, 0 }, Spawns.Select(u => u.UnitId_Cfg));
            Assert.Equal(new[] { -1, -1, -1, 1, 1, 1, 1, -1, 1, -1, -1 }, Spawns.Select(u => u.Carp));
            Assert.Equal(1, Events(1));
            // 601 appears for a Boss at level 4 but not 3, an Elite at 5 but not 4, and a Monster
            // at 6 but not 5. With area None it is absent even at 7.
            foreach (var (area, level, shown) in new[] { (MazeAreaType.Boss, 3, false), (MazeAreaType.Elite, 5, true),
                (MazeAreaType.Elite, 4, false), (MazeAreaType.Monster, 6, true), (MazeAreaType.Monster, 5, false), (MazeAreaType.None, 7, false) })
            {
                Continue(1, 1, area, level);
                Assert.Equal(shown, Spawns.Any(u => u.UnitId_Cfg == 601));
            }
        }

        [Fact]
        public void CostByTypeWithTheClampAndTheDiscard()
        {
            Continue(1, 1, edit: h =>
            {
                h.m_HeroBatleAtt[Enum_HeroBattleAtt.Cost_Spell_Card] = 1;
                h.m_HeroBatleAtt[Enum_HeroBattleAtt.Cost_Skill_Card] = -5;
                h.m_HeroBatleAtt[Enum_HeroBattleAtt.Cost_Minion_Card] = 2;
                h.m_HeroBatleAtt[Enum_HeroBattleAtt.Cost_Build_Card] = -1;
            });
            List<KeyValuesUpdate> cardUi = new List<KeyValuesUpdate>();
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UICard, cardUi.Add);
            List<BattleCardIniData> cards = new[] { 1001, 1002, 1003, 1004, 1002 }.Select((id, i) => Card(i + 1, id)).ToList();
            cards[0].AddCost = 1;
            P(1).M_Mana = 20;
            P(1).M_List_Cards_Hand.AddRange(cards);
            int[] mana = { 16, 16, 11, 10 }; // 2+1+1, max(1-5, 0), 3+2, 2-1
            // From 20 mana: minus 4 gives 16, the clamped skill cost leaves 16, minus 5 gives 11,
            // and minus 1 gives 10.
            for (int i = 0; i < 4; i++)
            {
                Send(Enum_EvenKey.Player, "CastSkill", cards[i]);
                Assert.Equal(mana[i], P(1).M_Mana);
            }
            // UseCard carries the uids 1 to 4 in cast order.
            Assert.Equal(new object[] { 1, 2, 3, 4 }, Got(cardUi, "UseCard"));
            Assert.Equal(4, Events(6));
            Assert.Equal(0, Events(11));

            // n marks where the discard's spawns begin.
            int n = Spawns.Count;
            Send(Enum_EvenKey.Player, "DiscardCard", cards[4]);
            // The fifth card (config 1002) adds only 502, and the hand is empty because the four
            // casts and the discard removed all five cards.
            Assert.Equal(new[] { 502 }, Spawns.Skip(n).Select(u => u.UnitId_Cfg));
            Assert.Empty(P(1).M_List_Cards_Hand);
            Assert.Equal(1, Events(14));
            Assert.Equal(1, Events(11));
            Assert.Equal(new object[] { cards[4] }, Got(cardUi, "DiscardCard"));
        }

        [Fact]
        public void TriggerPlaysCostNothingAndOtherSidesOnlyNotify()
        {
            Continue(1, 1);
            List<KeyValuesUpdate> cardUi = new List<KeyValuesUpdate>();
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UICard, cardUi.Add);
            BattleCardIniData trigger = Card(1, 1003);
            trigger.Trigger = true;
            // Trigger and Frist are set on the card before it is cast.
            trigger.Frist = 15;
            P(1).M_Mana = 5;
            P(1).M_List_Cards_Hand.Add(trigger);
            Send(Enum_EvenKey.Player, "CastSkill", trigger);
            Assert.Equal(503, Spawns.Last().UnitId_Cfg);
            Assert.Equal(8, Spawns.Last().AddUnitSub); // slot 7 of setting 20000
            // The trigger play leaves mana at 5 and keeps the card in hand. It raises no type-6
            // event and sends no UICard message.
            Assert.Equal(5, P(1).M_Mana);
            Assert.Single(P(1).M_List_Cards_Hand);
            Assert.Equal(0, Events(6));
            Assert.Empty(cardUi);

            BattleCardIniData ai = Card(2, 1003, -1);
            // Card from the other side: it only sends AIUseCard and raises one type-6 event, and
            // the player's mana stays 5.
            Send(Enum_EvenKey.Player, "CastSkill", ai);
            Assert.Equal(new object[] { ai }, Got(cardUi, "AIUseCard"));
            Assert.Equal(1, Events(6));
            Assert.Equal(5, P(1).M_Mana);
        }

        [Fact]
        public void PauseStopsTheTimers()
        {
            Continue(1, 1);
            List<float> draw = new List<float>();
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.DrawCardTime, p => draw.Add((float)p.Values));
            // With Pause set and AiPlayCard cleared, 20 s pass without a draw tick, an AI flag
            // change or a type-2 event.
            Game.C_TempData.Battle.Pause = true;
            Game.C_TempData.Battle.AiPlayCard = false;
            Engine.Run(20f);
            Assert.Empty(draw);
            Assert.False(Game.C_TempData.Battle.AiPlayCard);
            Assert.Equal(0, Events(2));

            Game.C_TempData.Battle.Pause = false;
            // The paused 20 s did not count: the type-2 event is still absent after 9.7 s and
            // appears within 0.2 s more.
            Engine.Run(9.7f);
            Assert.Equal(0.025f, draw[0], 3); // 9.75 s left
            Assert.True(Game.C_TempData.Battle.AiPlayCard);
            Assert.Equal(0, Events(2));
            Engine.Run(0.2f);
            Assert.Equal(1, Events(2));
        }

        [Fact]
        public void LastLayerWinEndsTheRunElseBackToTheMaze()
        {
            Continue(3, 4);
            // The hp set here is the hp that the win writes to the save.
            P(1).M_HeroUnderFireData.Hp = 17;
            Send(Enum_EvenKey.UI, "Win", 0);
            // The scene stays 4 right after the win and is 3 after one second.
            Assert.Equal(4, Game.C_Scene.SceneId);
            Engine.Run(1f);
            Assert.Equal(3, Game.C_Scene.SceneId);
            Assert.Equal(0, JsonConvert.DeserializeObject<MazeMapData>(Tools.LoadPersistentData("SaveMaze")).NowIntoTeam);
            Assert.Equal(17, JsonConvert.DeserializeObject<HeroSaveData>(Tools.LoadPersistentData("SaveHero")).m_HeroHp);
            Assert.Equal(1, Game.C_SetData.GameSumBattle);
            // Map 3 layer 4 is not the end, so no GameEnd message is sent.
            Assert.DoesNotContain(ui, k => k.Key.StartsWith("GameEnd"));

            Continue(2, 5); // last layer of a map below layer 3
            Send(Enum_EvenKey.UI, "Win", 0);
            Engine.Run(1f);
            Assert.Equal(3, Game.C_Scene.SceneId);

            Continue(3, 4);
            // A GameEnd of -1 shakes the camera (90, level 2), and the scene changes between 2.6 s
            // and 3.0 s. GameSumBattle then counts this test's three battles.
            Send(Enum_EvenKey.GameEnd, "", -1);
            ShakeCameraData shake = Form("UIBattle").GetComponent<ShakeCameraData>();
            Assert.Equal((90, 2), (shake.Num, shake.Level));
            Engine.Run(2.6f);
            Assert.Equal(4, Game.C_Scene.SceneId);
            Engine.Run(0.4f);
            Assert.Equal(3, Game.C_Scene.SceneId);
            Assert.Equal(3, Game.C_SetData.GameSumBattle);

            // Map 3 layer 5 ends the run at once: GameEndWin is sent, the scene stays 4 and no
            // save file remains.
            Continue(3, 5);
            Send(Enum_EvenKey.UI, "Win", 0);
            Assert.Single(Got(ui, "GameEndWin"));
            Assert.Equal(4, Game.C_Scene.SceneId);
            Assert.False(RunSaved());
        }

        [Fact]
        public void ExpFormulaAndCap()
        {
            Action<HeroSaveData> scores = h =>
            {
                h.m_FinishAreaCount = new List<int> { 0, 1, 2, 0, 0, 0, 0, 3, 0 };
                h.m_SumGold = 1000;
            };
            // 60 + 10 + 20 + min(5, 1000 / 50) * 20 + 2 treasures * 10 + 1 card * 10 + 30 = 250, +5 * 10 %
            Continue(1, 1, edit: scores);
            Send(Enum_EvenKey.UI, "Lose", 0);
            ExpData exp = (ExpData)Got(ui, "HeroExp").Single();
            // 250 with 50 % more gives 375, added to an exp of 0.
            Assert.Equal((1, 0, 375), (exp.HeroId, exp.Exp, exp.AddExp));
            Assert.Equal(375, Game.C_SetData.HeroExp[1]);
            Assert.Equal(250, Game.C_PlayerData.Logs.List_LogRecordData.Last().Score);
            Assert.Single(Got(ui, "GameEndLose"));
            Assert.False(RunSaved());

            Continue(1, 1, edit: scores);
            // With 900 already, the exp stops at 1000, so AddExp is 100 instead of 375.
            Game.C_SetData.HeroExp = new List<int> { 0, 900, 0, 0, 0 };
            Send(Enum_EvenKey.GameEnd, "", 1);
            exp = (ExpData)Got(ui, "HeroExp").Single();
            Assert.Equal((900, 100), (exp.Exp, exp.AddExp));
            Assert.Equal(1000, Game.C_SetData.HeroExp[1]);
            Assert.Single(Got(ui, "GameEndLose"));

            Continue(1, 1, edit: scores);
            // A third round with the same edit gives no HeroExp message and logs a score of 0.
            Send(Enum_EvenKey.UI, "Lose", 0);
            Assert.Empty(Got(ui, "HeroExp"));
            Assert.Equal(0, Game.C_PlayerData.Logs.List_LogRecordData.Last().Score);

            Continue(1, 1, edit: h => h.m_AutoIniSeed = false);
            Game.C_SetData.HeroExp = new List<int> { 0, 0, 0, 0, 0 };
            Send(Enum_EvenKey.UI, "Lose", 0);
            Assert.Empty(Got(ui, "HeroExp"));
            // No exp even from 0; GameSumLose counts all four losing rounds, including the one
            // sent as GameEnd 1.
            Assert.Equal(4, Game.C_SetData.GameSumLose);
        }

        [Fact]
        public void BonusOfAUnitAliveAtTheWinIsNotSavedIntoTheHero()
        {
            Continue(3, 4, edit: h => h.m_HeroBatleAtt[Enum_HeroBattleAtt.UnitAtt] = 1);
            // The extra 2 exists only for this battle: the save keeps 1, and the next battle's
            // player starts at 1.
            P(1).M_Dic_AttBatle[Enum_HeroBattleAtt.UnitAtt] += 2; // a unit's AddAttHero, added by the spawner
            Send(Enum_EvenKey.UI, "Win", 0);
            Engine.Run(1f);
            Assert.Equal(1, JsonConvert.DeserializeObject<HeroSaveData>(Tools.LoadPersistentData("SaveHero")).m_HeroBatleAtt[Enum_HeroBattleAtt.UnitAtt]);
            // Team 2 and a scene reload start a new battle from the data in memory.
            Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam = 2;
            Game.C_Scene.LoadScene(4);
            Engine.Run(0.2f);
            Assert.Equal(1, P(1).M_Dic_AttBatle[Enum_HeroBattleAtt.UnitAtt]);
        }

        [Fact]
        public void LevelRisesOnlyWhenWonAtTheHerosLevelBelow7()
        {
            // The level goes from 2 to 3 with award 2203 only when the played level equals the
            // saved one, is below 7, and auto seed is on. Played below saved, level 7, or auto
            // seed off each leave the level and give no award.
            foreach (var (played, saved, auto, after, award) in new[] { (2, 2, true, 3, 2203), (1, 2, true, 2, 0), (7, 7, true, 7, 0), (2, 2, false, 2, 0) })
            {
                Continue(3, 5, level: played, edit: h => h.m_AutoIniSeed = auto);
                Game.C_SetData.HeroGameLevel = new List<int> { 0, saved, 0, 0, 0 };
                Send(Enum_EvenKey.UI, "Win", 0);
                Assert.Equal(after, Game.C_SetData.HeroGameLevel[1]);
                Assert.Equal(award == 0 ? new object[0] : new object[] { award }, Got(ui, "TreaLockAward"));
                // The log's Type records the level played.
                Assert.Equal(played, Game.C_PlayerData.Logs.List_LogRecordData.Last().Type);
            }
        }
    }
}
