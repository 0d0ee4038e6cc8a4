/*
 * Holds the deck as cards keyed by their id and mirrors it to the "SaveDesk" save.
 * IniCardsDeskData loads the save or, without one, builds the deck from the hero's IniCard list,
 * adding the setting 5000 cards from hero level 7 upward. It then saves the deck and stores the
 * next free id in the hero save, so the hero data must be filled first.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 牌桌数据
    /// </summary>
    [Serializable]
    public class DeskData
    {
        public Dictionary<int, CardData> Dic_CardsDeskData;

        /// <summary>
        /// 清空存档牌桌数据
        /// </summary>
        public void DeleteDeskData()
        {
            if (Tools.ExistPersistentData("SaveDesk"))
                Tools.DestroyPersistentData("SaveDesk");
        }

        /// <summary>
        /// 保存存档牌桌数据
        /// </summary>
        /// <returns></returns>
        public void SaveCardsDeskData()
        {
            Tools.SavePersistentData("SaveDesk", Dic_CardsDeskData);
        }

        public void IniCardsDeskData()
        {
            // Ids start at 1 and rise by one per card, e.g. ten IniCard entries take ids 1 to 10
            // and m_CardCreatId becomes 11.
            int id = 1;
            Dic_CardsDeskData = new Dictionary<int, CardData>();
            if (Tools.ExistPersistentData("SaveDesk"))
            {
                Dic_CardsDeskData = JsonConvert.DeserializeObject<Dictionary<int, CardData>>(Tools.LoadPersistentData("SaveDesk"));
            }
            else
            {
                int[] IniCardId = Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].IniCard;

                for (int i = 0; i < IniCardId.Length; i++)
                {
                    CardData Cards = new CardData();
                    Cards.CardCfgId = IniCardId[i];
                    Cards.CardId = id;
                    Dic_CardsDeskData.Add(id, Cards);
                    id++;
                }

                if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel >= 7)
                {
                    int[] IniCardIdStart = Game.C_CfgData.DataCfg_Setting[5000].ValArray;

                    for (int i = 0; i < IniCardIdStart.Length; i++)
                    {
                        CardData Cards = new CardData();
                        Cards.CardCfgId = IniCardIdStart[i];
                        Cards.CardId = id;
                        Dic_CardsDeskData.Add(id, Cards);
                        id++;
                    }
                }
                SaveCardsDeskData();
                // The next id is stored only when the deck is built; loading a save leaves it as
                // the hero save had it.
                Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId = id;
            }
        }
    }
}
