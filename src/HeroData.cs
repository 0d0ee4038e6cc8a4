/*
 * Keeps the run's hero record and the random seed in step with the "SaveHero" save.
 * IniPalyerHeroData either loads the save and restores the current seed from it, or builds a new
 * record from the hero configuration and saves it. SaveHeroSaveData copies the live seed in before
 * each write. DeskData and TreaData read m_HeroId from this record, so they depend on it being
 * filled.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class HeroData
    {
        /// <summary>
        /// Starts empty; the new-hero path fills it and loading a save replaces it.
        /// </summary>
        public HeroSaveData heroSaveData = new HeroSaveData();

        /// <summary>
        /// 清空英雄存档数据
        /// </summary>
        public void DeleteHeroData()
        {
            Tools.DestroyPersistentData("SaveHero");
        }

        /// <summary>
        /// 保存存档游戏数据
        /// </summary>
        /// <returns></returns>
        public void SaveHeroSaveData()
        {
            heroSaveData.m_NowSeed = Game.C_RandSeed.Seed;
            Tools.SavePersistentData("SaveHero", heroSaveData);
        }

        /// <summary>
        /// heroId is used only when no save exists; a seedShow of 0 makes a seed be generated,
        /// while any other value is used as given and marked as not automatic.
        /// </summary>
        public void IniPalyerHeroData(int heroId = 0, ulong seedShow = 0)
        {
            if (Tools.ExistPersistentData("SaveHero"))
            {
                heroSaveData = JsonConvert.DeserializeObject<HeroSaveData>(Tools.LoadPersistentData("SaveHero"));
                Game.C_RandSeed.Seed = heroSaveData.m_NowSeed;
            }
            else
            {
                Cfg_Hero cfg = Game.C_CfgData.DataCfg_Hero[heroId];

                heroSaveData.m_HeroId = heroId;
                heroSaveData.m_CardCreatId = 0;
                heroSaveData.m_HeroGold = cfg.IniGold;
                heroSaveData.m_HeroHp = cfg.WallHp;
                heroSaveData.m_HeroHpMax = cfg.WallHp;
                heroSaveData.m_HeroWallId = cfg.WallId;
                heroSaveData.m_BaseCard = cfg.BaseCard;
                if (seedShow != 0)
                {
                    Game.C_RandSeed.Seed = seedShow;
                    heroSaveData.m_IniSeed = seedShow;
                    heroSaveData.m_AutoIniSeed = false;
                }
                else
                {
                    Game.C_RandSeed.iniSeed();
                    heroSaveData.m_IniSeed = Game.C_RandSeed.Seed;
                    heroSaveData.m_AutoIniSeed = true;
                }
                heroSaveData.m_HeroBatleAtt = IniHeroBattleAtt();
                heroSaveData.m_HeroMazeAtt = IniHeroMazeAtt();
                heroSaveData.m_SumGold = heroSaveData.m_HeroGold;
                heroSaveData.m_FinishAreaCount = new List<int>();
                // Starts m_FinishAreaCount with nine zero counters.
                for (int i = 0; i < 9; i++)
                {
                    heroSaveData.m_FinishAreaCount.Add(0);
                }
                // Saving here also stores the seed as m_NowSeed, so a reload resumes from it.
                SaveHeroSaveData();
            }
        }

        /// <summary>
        /// Adds 21 entries for the values 0 to 20, all zero, so reading any of those keys succeeds;
        /// a value outside that range has no key.
        /// </summary>
        private Dictionary<Enum_HeroBattleAtt, int> IniHeroBattleAtt()
        {
            Dictionary<Enum_HeroBattleAtt, int> temp = new Dictionary<Enum_HeroBattleAtt, int>();

            for (int i = 0; i <= 20; i++)
            {
                temp.Add((Enum_HeroBattleAtt)i, 0);
            }
            return temp;
        }

        private Dictionary<Enum_HeroMazeAtt, int> IniHeroMazeAtt()
        {
            Dictionary<Enum_HeroMazeAtt, int> temp = new Dictionary<Enum_HeroMazeAtt, int>();

            for (int i = 0; i <= 20; i++)
            {
                temp.Add((Enum_HeroMazeAtt)i, 0);
            }
            return temp;
        }
    }
}
