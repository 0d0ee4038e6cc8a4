/*
 * Drives the battle scene. Awake registers message listeners that feed the shared spawn, effect,
 * event and camera-shake data, and that route card use, discards and win or loss into the handlers
 * here. Start saves maze and hero data, builds the battle data, queues every starting unit and
 * adds a type 1 event. Update runs two timers while unpaused: an AI-play flag each second, and a
 * type 2 event every 10 s with progress broadcast each frame. BattleEnd returns to the maze or
 * ends the run, and GameEnd grants hero exp, records the result and deletes all run data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace WELRINOR
{
    public class BootstrapManager : MonoBehaviour
    {
        private void Start()
        {
            // Saves maze and hero data on entering the battle, then logs the random seed and the
            // team id.
            Game.C_PlayerData.Maze.SaveMazeData(null);
            Game.C_PlayerData.Hero.SaveHeroSaveData();
            Debug.Log("当前种子=" + Game.C_RandSeed.Seed + " 战场队伍Id=" + Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam);
            // IniBattleData must run first, because ShowAllBattleUnit reads the teams, walls and
            // BattleId it fills in.
            _InstanceBattle.IniBattleData();
            ShowAllBattleUnit();
            // Queues event type 1 with zero ids and an Unknown unit type.
            AddEven(new EvenData(1, 0, 0, Enum_UnitType.Unknown, null));
        }

        private void Awake()
        {
            // Both keys are checked separately. "Win" finishes the battle after a 1 s delay, and
            // "Lose" ends the whole run at once.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, delegate (KeyValuesUpdate p)
            {
                if (p.Key == "Win")
                {
                    BattleEnd(1f);
                }
                if (p.Key == "Lose")
                {
                    //游戏失败
                    GameEnd(false);
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.GameEnd, delegate (KeyValuesUpdate p)
            {
                // A value of -1 finishes the battle as a win with a 3 s delay and a heavy shake.
                // Any other value ends the run as a loss.
                if ((int)p.Values == -1)
                {
                    // The shake is only topped up while Num is at most 3. For example, Num 2
                    // becomes 92 at level 2, while Num 50 is left unchanged.
                    if (ShakeCameraData.Num <= 3)
                    {
                        ShakeCameraData.Num += 90;
                        ShakeCameraData.Level = 2;
                    }
                    BattleEnd(3f);
                }
                else
                {
                    GameEnd(false);
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Player, delegate (KeyValuesUpdate p)
            {
                // Player commands are ignored once the battle or run has ended.
                if (Game.C_TempData.Battle.GameEnd)
                {
                    return;
                }
                if (p.Key == "CastSkill")
                {
                    UesCard((BattleCardIniData)p.Values);
                }
                if (p.Key == "DiscardCard")
                {
                    DiscardCard((BattleCardIniData)p.Values);
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Bullet, delegate (KeyValuesUpdate p)
            {
                if (p.Key == "CreateBullet")
                {
                    // Bullets and units share one spawn queue.
                    UnitSpawnData.List_UnitSpawn.Add((UnitIniData)p.Values);
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Unit, delegate (KeyValuesUpdate p)
            {
                if (p.Key == "CreateUnit")
                {
                    UnitSpawnData.List_UnitSpawn.Add((UnitIniData)p.Values);
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Camera, delegate (KeyValuesUpdate p)
            {
                // AmmoSystem's death shake arrives here. It adds 10 to Num and takes the level
                // from the message, but only while Num is at most 3, so shake requests don't pile
                // up.
                if (p.Key == "ShakeCamera" && ShakeCameraData.Num <= 3)
                {
                    ShakeCameraData.Num += 10;
                    ShakeCameraData.Level = (int)p.Values;
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Effect, delegate (KeyValuesUpdate p)
            {
                // Effect requests are queued without any key check.
                EffectSpawnData.List_EffectSpawn.Add((EffectIniData)p.Values);
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.BattleEven, delegate (KeyValuesUpdate p)
            {
                // Battle events sent by other systems, such as AmmoSystem's type 10 death event,
                // join the same queue as local ones.
                EvenData even = (EvenData)p.Values;
                AddEven(even);
            });
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            // While paused, both timers freeze because nothing below runs.
            if (Game.C_TempData.Battle.Pause)
            {
                return;
            }
            cardDrawTime -= deltaTime;
            AiPalyCardTime -= deltaTime;
            // Every second the AI is allowed to play a card. The countdown is reset to 1 rather
            // than carrying over any overshoot.
            if (AiPalyCardTime <= 0f)
            {
                Game.C_TempData.Battle.AiPlayCard = true;
                AiPalyCardTime = 1f;
            }
            // Draw progress runs from 0 to 1, for example 7.5 s left gives 0.25. It is broadcast
            // every unpaused frame.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.DrawCardTime, new KeyValuesUpdate("DrawCardTime", (10f - cardDrawTime) / 10f));
            if (cardDrawTime > 0f)
            {
                return;
            }
            // When the timer reaches 0, a type 2 event is queued and the countdown restarts at a
            // full 10 s.
            AddEven(new EvenData(2, 0, 0, Enum_UnitType.Unknown, null));
            cardDrawTime = 10f;
        }

        /// <summary>
        /// Spawns the units listed in the card's config with the card's bonuses. For a card that
        /// was not triggered, it then queues a type 6 event and either charges mana and removes the
        /// card (camp 1) or notifies the AI card UI. A type 11 event follows when that side's hand
        /// is empty.
        /// </summary>
        private void UesCard(BattleCardIniData skillData)
        {
            Cfg_Card cfg_Card = Game.C_CfgData.DataCfg_Card[skillData.CfgId];
            // Only the first Entity entry gates spawning. When it is nonzero, every entry becomes
            // one spawn in order.
            if (cfg_Card.Entity[0] != 0)
            {
                for (int i = 0; i < cfg_Card.Entity.Length; i++)
                {
                    // The max HP bonus copies the HP bonus, and each spawn attacks without needing
                    // a target at the card's world position.
                    UnitIniData item = new UnitIniData
                    {
                        AddAttack = skillData.AddAttack,
                        AddHp = skillData.AddHp,
                        AddHpMax = skillData.AddHp,
                        NoTargetAttack = true,
                        pos = skillData.pos,
                        UnitId_Cfg = cfg_Card.Entity[i],
                        Carp = skillData.Carp,
                        UnitBattle = Enum_UnitBattle.Attack,
                        UnitSpawnType = Enum_UnitSpawnType.Skill,
                        World = true
                    };
                    // Frist picks at most one extra modifier. Cases 6 to 12 read setting 20000
                    // ValArray[0..6], case 15 reads ValArray[7], and any other value adds nothing.
                    switch (skillData.Frist)
                    {
                        case 2:
                            item.AddSteal = 20;
                            break;
                        case 3:
                            item.AddAmmo = 1;
                            break;
                        case 4:
                            item.AddCrit = 30;
                            break;
                        case 5:
                            item.AddTime = 100;
                            break;
                        case 6:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[0];
                            break;
                        case 7:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[1];
                            break;
                        case 8:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[2];
                            break;
                        case 9:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[3];
                            break;
                        case 10:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[4];
                            break;
                        case 11:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[5];
                            break;
                        case 12:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[6];
                            break;
                        case 13:
                            item.AddRandType = 2;
                            item.AddRandVal = 20;
                            break;
                        case 14:
                            item.AddRandType = 1;
                            item.AddRandVal = 20;
                            break;
                        case 15:
                            item.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[7];
                            break;
                        default:
                            break;
                    }
                    UnitSpawnData.List_UnitSpawn.Add(item);
                }
            }
            int playerIndex = Mathf.Max(skillData.Carp, 0);
            // Triggered cards skip the event, the mana cost and hand removal.
            if (!skillData.Trigger)
            {
                EvenData evenData = new EvenData(6);
                evenData._Carp = skillData.Carp;
                evenData._UnitType = (Enum_UnitType)cfg_Card.Type;
                evenData._UnitClass = cfg_Card.Class;
                evenData._CfgId = cfg_Card.Id;
                evenData._CardIniData = skillData;
                AddEven(evenData);
                if (skillData.Carp == 1)
                {
                    int cost = 0;
                    // Cost is max(base cost + this card's AddCost + side modifier for the card
                    // Type, 0). For example, 3 + (-1) + (-4) gives 0. A Type outside 1 to 4 costs
                    // 0. With Carp 1, playerIndex is 1, so both reads hit the same player.
                    if (skillData.Type == 1)
                    {
                        cost = Mathf.Max(cfg_Card.Cost + Game.C_TempData.Battle.List_Player[playerIndex].Cards_Hand_Uid(skillData.UId).AddCost + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Spell_Card], 0);
                    }
                    else
                    {
                        if (skillData.Type == 2)
                        {
                            cost = Mathf.Max(cfg_Card.Cost + Game.C_TempData.Battle.List_Player[playerIndex].Cards_Hand_Uid(skillData.UId).AddCost + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Skill_Card], 0);
                        }
                        else
                        {
                            if (skillData.Type == 3)
                            {
                                cost = Mathf.Max(cfg_Card.Cost + Game.C_TempData.Battle.List_Player[playerIndex].Cards_Hand_Uid(skillData.UId).AddCost + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Minion_Card], 0);
                            }
                            else
                            {
                                if (skillData.Type == 4)
                                {
                                    cost = Mathf.Max(cfg_Card.Cost + Game.C_TempData.Battle.List_Player[playerIndex].Cards_Hand_Uid(skillData.UId).AddCost + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Build_Card], 0);
                                }
                            }
                        }
                    }
                    // Mana is charged before the card is removed, because the cost above looks the
                    // card up in the hand by UId.
                    Game.C_TempData.Battle.List_Player[playerIndex].M_Mana -= cost;
                    Game.C_TempData.Battle.List_Player[playerIndex].Cards_Hand_Uid_Remove(skillData.UId);
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("UseCard", skillData.UId));
                }
                else
                {
                    // For other camps, the whole card data goes to the UI, and no mana or hand
                    // change happens here.
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("AIUseCard", skillData));
                }
                // The empty-hand check runs for both camps, after any removal above.
                if (Game.C_TempData.Battle.List_Player[playerIndex].M_List_Cards_Hand.Count == 0)
                {
                    EvenData evenData2 = new EvenData(11);
                    evenData2._Carp = skillData.Carp;
                    AddEven(evenData2);
                }
            }
        }

        /// <summary>
        /// Spawns the card's nonzero discard units and queues a type 14 event. It then removes the
        /// card from the hand, queues a type 11 event if the hand is now empty, and finally
        /// notifies the card UI.
        /// </summary>
        private void DiscardCard(BattleCardIniData cardData)
        {
            int playerIndex = Mathf.Max(cardData.Carp, 0);
            Cfg_Card cfg_Card = Game.C_CfgData.DataCfg_Card[cardData.CfgId];
            List<int> unitIds = new List<int>();
            // Zero entries are filtered out, so a card with no discard units spawns nothing.
            for (int i = 0; i < cfg_Card.DiscardEntity.Length; i++)
            {
                if (cfg_Card.DiscardEntity[i] != 0)
                {
                    unitIds.Add(cfg_Card.DiscardEntity[i]);
                }
            }
            for (int j = 0; j < unitIds.Count; j++)
            {
                UnitIniData item = new UnitIniData
                {
                    AddAttack = cardData.AddAttack,
                    AddHp = cardData.AddHp,
                    AddHpMax = cardData.AddHp,
                    pos = cardData.pos,
                    UnitId_Cfg = unitIds[j],
                    Carp = cardData.Carp,
                    UnitBattle = Enum_UnitBattle.Attack,
                    UnitSpawnType = Enum_UnitSpawnType.Skill,
                    World = true
                };
                UnitSpawnData.List_UnitSpawn.Add(item);
            }
            EvenData evenData = new EvenData(14);
            evenData._Carp = cardData.Carp;
            evenData._UnitType = (Enum_UnitType)Game.C_CfgData.DataCfg_Card[cardData.CfgId].Type;
            evenData._UnitClass = Game.C_CfgData.DataCfg_Card[cardData.CfgId].Class;
            evenData._CardIniData = cardData;
            AddEven(evenData);
            Debug.Log("丢卡=" + cardData.UId);
			Game.C_TempData.Battle.List_Player[playerIndex].Cards_Hand_Uid_Remove(cardData.UId);
			if (Game.C_TempData.Battle.List_Player[playerIndex].M_List_Cards_Hand.Count == 0)
			{
				EvenData evenData2 = new EvenData(11);
				evenData2._Carp = cardData.Carp;
				AddEven(evenData2);
			}
			Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("DiscardCard", cardData));
        }

        /// <summary>
        /// Queues monster units, the monster wall, player units and the player wall in that order,
        /// then the treasure units.
        /// </summary>
        private void ShowAllBattleUnit()
        {
            for (int i = 0; i < _InstanceBattle.Teams_Monster.Count; i++)
            {
                UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.Teams_Monster[i]);
            }
            UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.WallHp_Monster);
            for (int j = 0; j < _InstanceBattle.Teams_Player.Count; j++)
            {
                UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.Teams_Player[j]);
            }
            UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.WallHp_Player);
            TreaEntityShow();
            TreaLevelEntityShow();
            TreaTeamsEntityShow();
        }

        /// <summary>
        /// Marks the battle ended and paused, copies the hero's HP into the save, and counts the
        /// battle toward achievements. The run ends as a win only on the map's last layer of a
        /// level whose Layer is 3. Otherwise the maze reloads after the delay.
        /// </summary>
        private void BattleEnd(float time)
        {
            Game.C_TempData.Battle.GameEnd = true;
            Game.C_TempData.Battle.Pause = true;
            Game.C_PlayerData.Hero.heroSaveData.m_HeroHp = Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.Hp;
            Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax = Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.HpMax;
            int mapMaxYLayer = Game.C_CfgData.DataCfg_MazeMap[Game.C_PlayerData.Maze.mazeMapData.MapId].MapMaxYLayer;
            // The level config is looked up by the same MapId as the maze map.
            int layer = Game.C_CfgData.DataCfg_Level[Game.C_PlayerData.Maze.mazeMapData.MapId].Layer;
            Game.C_SetData.GameSumBattle++;
            Game.C_SetData.TryAchieve(6, Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.Hp);
            if (Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaType == MazeAreaType.Boss)
            {
                Game.C_SetData.TryAchieve(7, Game.C_TempData.Battle.List_Player[1].M_ManaMax);
                // Achievement 8 gets the HP lost. For example, HpMax 50 and Hp 35 give 15.
                Game.C_SetData.TryAchieve(8, Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.HpMax - Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.Hp);
            }
            if (Game.C_PlayerData.Maze.mazeMapData.NowLayer == mapMaxYLayer && layer == 3)
            {
                GameEnd(true);
            }
            else
            {
                StartCoroutine(BattleEndWin(time));
            }
        }

        /// <summary>
        /// Clears the current team, saves maze and hero data, and loads the Maze scene once the
        /// delay has passed.
        /// </summary>
        private IEnumerator BattleEndWin(float time)
        {
            yield return new WaitForSeconds(time);
            Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam = 0;
            Game.C_PlayerData.Maze.SaveMazeData(null);
            Game.C_PlayerData.Hero.SaveHeroSaveData();
            Game.C_Scene.LoadScene((int)Enum_SceneName.Maze);
            yield return null;
        }

        private void GameEnd(bool win)
        {
            Game.C_TempData.Battle.GameEnd = true;
            Game.C_TempData.Battle.Pause = true;
            Game.C_UI.ShowUIForms("UIGameEnd");
            List<ScoreData> list = new List<ScoreData>();
            int finishAreaSum = 0;
            
            // Sums every area count. Indices 1, 2, 3 and 7 are also read on their own, so the
            // array needs at least 8 entries.
            foreach (int count in Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount)
            {
                finishAreaSum += count;
            }
            list.Add(new ScoreData(2001, finishAreaSum));
            list.Add(new ScoreData(2002, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[1]));
            list.Add(new ScoreData(2003, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[2]));
            list.Add(new ScoreData(2004, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[3]));
            list.Add(new ScoreData(2005, Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel));
            list.Add(new ScoreData(2010, Game.C_PlayerData.Hero.heroSaveData.m_SumGold));
            list.Add(new ScoreData(2020, Game.C_PlayerData.Trea.Dic_TreasureDeskData.Count));
            list.Add(new ScoreData(2030, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count));
            list.Add(new ScoreData(2040, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[7]));
            int exp = 0;
            int expBonus = 0;
            int heroId = Game.C_PlayerData.Hero.heroSaveData.m_HeroId;
            // The exp cap is the last entry of setting 10000.
            int maxExp = Game.C_CfgData.DataCfg_Setting[10000].ValArray[Game.C_CfgData.DataCfg_Setting[10000].ValArray.Length - 1];
            // Exp is only granted when m_AutoIniSeed is set and the hero is still below the cap.
            if (Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed && Game.C_SetData.HeroExp[heroId] < maxExp)
            {
                foreach (ScoreData scoreData in list)
                {
                    Cfg_Setting cfg_Setting = Game.C_CfgData.DataCfg_Setting[scoreData.id];
                    // Each score gives units = min(V[0], Count / V[1]) using integer division,
                    // then adds units·V[2] exp and units·V[3] percent bonus. For example, V = [5,
                    // 2, 10, 3] with Count 7 gives 3 units, 30 exp and 9% bonus.
                    int units = Mathf.Min(cfg_Setting.ValArray[0], scoreData.Count / cfg_Setting.ValArray[1]);
                    exp += units * cfg_Setting.ValArray[2];
                    expBonus += units * cfg_Setting.ValArray[3];
                }
                List<int> heroExp = Game.C_SetData.HeroExp;
                // The percent bonus scales the total, truncated toward zero. For example, 30 exp
                // with 9% bonus gives 32.
                heroExp[heroId] += (int)(exp * (1f + expBonus / 100f));
                // The total is clamped so it never passes the cap.
                if (heroExp[heroId] >= maxExp)
                {
                    heroExp[heroId] = Mathf.Min(heroExp[heroId], maxExp);
                }
                // HeroExp still reads the saved exp here, so the difference is the gain.
                ExpData expdata = new ExpData(heroId, Game.C_SetData.HeroExp[heroId], heroExp[heroId] - Game.C_SetData.HeroExp[heroId]);
                // Writes the updated list back through the setter, and only after the gain has
                // been computed.
                Game.C_SetData.HeroExp = heroExp;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("HeroExp", expdata));
            }
            if (win)
            {
                Game.C_SetData.GameSumWin++;
                Debug.Log("win");
                GameEndWin(heroId, list);
            }
            else
            {
                Game.C_SetData.GameSumLose++;
                Debug.Log("Lose");
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GameEndLose", list));
            }
            // exp is the base exp before the percent bonus; it stays 0 when no exp was granted.
            Game.C_PlayerData.Logs.SaveLogsData(win, exp);
            // Every piece of run data is deleted after the log is saved, whether the run was won
            // or lost.
            Game.C_PlayerData.City.DeleteCityData();
            Game.C_PlayerData.Maze.DeleteMazeData();
            Game.C_PlayerData.Hero.DeleteHeroData();
            Game.C_PlayerData.Desk.DeleteDeskData();
            Game.C_PlayerData.Trea.DeleteTreaData();
        }

        /// <summary>
        /// Reports the win scores and checks achievements 4 and 5 against the deck size. For a
        /// seeded run played at the hero's currently unlocked level below 7, it raises that level
        /// and announces a reward. The reward id comes from setting 10100 + heroId at the old
        /// level, for example heroId 2 at level 3 reads setting 10102 ValArray[3].
        /// </summary>
        private void GameEndWin(int heroId, List<ScoreData> scoreData)
        {
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GameEndWin", scoreData));
            Game.C_SetData.TryAchieve(4, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            Game.C_SetData.TryAchieve(5, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            int heroLevel = Game.C_SetData.HeroGameLevel[Game.C_PlayerData.Hero.heroSaveData.m_HeroId];
            if (Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed && Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel == heroLevel && Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 7)
            {
                List<int> heroGameLevel = Game.C_SetData.HeroGameLevel;
                heroGameLevel[heroId]++;
                Game.C_SetData.HeroGameLevel = heroGameLevel;
                int cfgId = Game.C_CfgData.DataCfg_Setting[10100 + heroId].ValArray[heroLevel];
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("TreaLockAward", cfgId));
            }
        }

        /// <summary>
        /// Groups events by _Type, creating the list the first time a type appears.
        /// </summary>
        private void AddEven(EvenData evenData)
        {
            if (EvenTriggerData.Dic_EvenTrigger.ContainsKey(evenData._Type))
            {
                EvenTriggerData.Dic_EvenTrigger[evenData._Type].Add(evenData);
                return;
            }
            EvenTriggerData.Dic_EvenTrigger.Add(evenData._Type, new List<EvenData>());
            EvenTriggerData.Dic_EvenTrigger[evenData._Type].Add(evenData);
        }

        /// <summary>
        /// For each owned treasure, spawns its nonzero Entity ids for camp 1 at the fixed point
        /// (13, 0, 4.5).
        /// </summary>
        private void TreaEntityShow()
        {
            foreach (KeyValuePair<int, int> keyValuePair in Game.C_PlayerData.Trea.Dic_TreasureDeskData)
            {
                Cfg_Treasure cfg_Treasure = Game.C_CfgData.DataCfg_Treasure[keyValuePair.Key];
                foreach (int unitId in cfg_Treasure.Entity)
                {
                    if (unitId != 0)
                    {
                        UnitIniData item = new UnitIniData
                        {
                            Carp = 1,
                            UnitId_Cfg = unitId,
                            UnitBattle = Enum_UnitBattle.Attack,
                            UnitSpawnType = Enum_UnitSpawnType.Skill,
                            pos = new Vector3(13f, 0f, 4.5f)
                        };
                        UnitSpawnData.List_UnitSpawn.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Gives camp -1 the units of treasure 2001 when the hero level is high enough for the area
        /// type: Boss needs at least 4, Elite at least 5 and Monster at least 6. Other area types
        /// get nothing.
        /// </summary>
        private void TreaLevelEntityShow()
        {
            switch (Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaType)
            {
                case MazeAreaType.Boss:
                    if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 4)
                    {
                        return;
                    }
                    break;
                case MazeAreaType.Elite:
                    if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 5)
                    {
                        return;
                    }
                    break;
                case MazeAreaType.Monster:
                    if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 6)
                    {
                        return;
                    }
                    break;
                default:
                    return;
            }
            Cfg_Treasure cfg_Treasure = Game.C_CfgData.DataCfg_Treasure[2001];
            foreach (int unitId in cfg_Treasure.Entity)
            {
                if (unitId != 0)
                {
                    UnitIniData item = new UnitIniData
                    {
                        Carp = -1,
                        UnitId_Cfg = unitId,
                        UnitBattle = Enum_UnitBattle.Attack,
                        UnitSpawnType = Enum_UnitSpawnType.Skill,
                        pos = new Vector3(13f, 0f, 4.5f)
                    };
                    UnitSpawnData.List_UnitSpawn.Add(item);
                }
            }
        }

        /// <summary>
        /// Team treasure units go to camp 1 from Treasure_1 and to camp -1 from Treasure_0, with no
        /// zero filtering.
        /// </summary>
        private void TreaTeamsEntityShow()
        {
            Cfg_Teams cfg_Teams = Game.C_CfgData.DataCfg_Teams[_InstanceBattle.BattleId];
            foreach (int unitId in cfg_Teams.Treasure_1)
            {
                UnitIniData item = new UnitIniData
                {
                    Carp = 1,
                    UnitId_Cfg = unitId,
                    UnitBattle = Enum_UnitBattle.Attack,
                    UnitSpawnType = Enum_UnitSpawnType.Skill,
                    pos = new Vector3(13f, 0f, 4.5f)
                };
                UnitSpawnData.List_UnitSpawn.Add(item);
            }
            foreach (int unitId in cfg_Teams.Treasure_0)
            {
                UnitIniData item = new UnitIniData
                {
                    Carp = -1,
                    UnitId_Cfg = unitId,
                    UnitBattle = Enum_UnitBattle.Attack,
                    UnitSpawnType = Enum_UnitSpawnType.Skill,
                    pos = new Vector3(13f, 0f, 4.5f)
                };
                UnitSpawnData.List_UnitSpawn.Add(item);
            }
        }

        /// <summary>
        /// These shared data objects are filled by the listeners and methods here, and the spawn,
        /// effect, event and shake processing that reads them lives elsewhere.
        /// </summary>
        public UnitSpawnData UnitSpawnData;

        public EffectSpawnData EffectSpawnData;

        public EvenTriggerData EvenTriggerData;

        public ShakeCameraData ShakeCameraData;

        /// <summary>
        /// Seconds until the next type 2 event. It starts full, so the first event comes after 10
        /// s.
        /// </summary>
        private float cardDrawTime = 10f;

        private float AiPalyCardTime = 1f;

        /// <summary>
        /// Built empty at construction and filled by IniBattleData in Start.
        /// </summary>
        private BattleIniData _InstanceBattle = new BattleIniData();
    }
}
