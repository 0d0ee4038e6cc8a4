/*
 * Holds treasures as counts keyed by treasure id and mirrors them to the "SaveTrea" save.
 * IniTreaDeskData loads the save or, without one, gives one of each id in the hero's IniTreasure
 * list and saves the result. It reads m_HeroId, so the hero data must be filled first.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 宝物数据
    /// </summary>
    [Serializable]
    public class TreaData
    {
        public Dictionary<int, int> Dic_TreasureDeskData;

        /// <summary>
        /// 清空存档宝物数据
        /// </summary>
        public void DeleteTreaData()
        {
            if (Tools.ExistPersistentData("SaveTrea"))
                Tools.DestroyPersistentData("SaveTrea");
        }

        /// <summary>
        /// 保存存档宝物数据
        /// </summary>
        /// <returns></returns>
        public void SaveTreaDeskData()
        {
            Tools.SavePersistentData("SaveTrea", Dic_TreasureDeskData);
        }

        public void IniTreaDeskData()
        {
            Dic_TreasureDeskData = new Dictionary<int, int>();
            if (Tools.ExistPersistentData("SaveTrea"))
            {
                Dic_TreasureDeskData = JsonConvert.DeserializeObject<Dictionary<int, int>>(Tools.LoadPersistentData("SaveTrea"));
            }
            else
            {
                int[] IniTreasureId = Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].IniTreasure;

                for (int i = 0; i < IniTreasureId.Length; i++)
                {
                    // Add throws on a repeated id, so the IniTreasure list must hold each id only
                    // once.
                    Dic_TreasureDeskData.Add(IniTreasureId[i], 1);
                }
                SaveTreaDeskData();
            }
        }
    }
}
