/*
 * Keeps a list of finished-run records in memory and in the "SaveLogs" save. IniLogsData loads the
 * list or starts it empty, and it must run before SaveLogsData, which reads the list's Count.
 * SaveLogsData builds a record from the hero, deck and treasure data, appends it and writes the
 * whole list each time.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 记录数据集
    /// </summary>
    [Serializable]
    public class LogsData
    {
        public List<LogRecordData> List_LogRecordData;

        /// <summary>
        /// 清除记录
        /// </summary>
        /// <returns></returns>
        void DeleteLogsData(int id)
        {
            if (Tools.ExistPersistentData("SaveLogs"))
            {
                List_LogRecordData.RemoveAt(id);
                Tools.SavePersistentData("SaveLogs", List_LogRecordData);
            }
        }

        public void DeleteLogsData()
        {
            List_LogRecordData = new List<LogRecordData>();
            Tools.DestroyPersistentData("SaveLogs");
        }

        /// <summary>
        /// 保存记录
        /// </summary>
        /// <returns></returns>
        public void SaveLogsData(bool win, int score)
        {
            // At twenty or more records the oldest, at index 0, is removed first, through the
            // overload that acts only while the save exists.
            if (List_LogRecordData.Count >= 20)
            {
                DeleteLogsData(0);
            }
            LogRecordData newLogs = new LogRecordData();
            newLogs.HeroId = Game.C_PlayerData.Hero.heroSaveData.m_HeroId;
            newLogs.IniSeed = Game.C_PlayerData.Hero.heroSaveData.m_IniSeed;
            newLogs.AutoSeed = Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed;
            newLogs.Win = win;
            newLogs.Score = score;
            newLogs.time = DateTime.Now.ToString();

            newLogs.Type = Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel;
            newLogs.Dic_CardsDeskData = new Dictionary<int, int>();
            // The deck is stored as counts per configuration id, e.g. three cards of config 105
            // become one entry 105 with count 3.
            foreach (var item in Game.C_PlayerData.Desk.Dic_CardsDeskData)
            {
                if (newLogs.Dic_CardsDeskData.ContainsKey(item.Value.CardCfgId))
                {
                    newLogs.Dic_CardsDeskData[item.Value.CardCfgId] = (newLogs.Dic_CardsDeskData[item.Value.CardCfgId] + 1);
                }
                else
                {
                    newLogs.Dic_CardsDeskData.Add(item.Value.CardCfgId, 1);
                }
            }
            // The treasure dictionary is stored by reference, not copied, so it is the same object
            // as the live treasure data when the list is serialized.
            newLogs.Dic_TreasureDeskData = Game.C_PlayerData.Trea.Dic_TreasureDeskData;
            List_LogRecordData.Add(newLogs);
            Tools.SavePersistentData("SaveLogs", List_LogRecordData);
        }

        public void IniLogsData()
        {
            List_LogRecordData = new List<LogRecordData>();

            if (Tools.ExistPersistentData("SaveLogs"))
            {
                List_LogRecordData = JsonConvert.DeserializeObject<List<LogRecordData>>(Tools.LoadPersistentData("SaveLogs"));
            }
        }
    }
}
