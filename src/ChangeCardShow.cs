/*
 * Makes a card flicker through the current maze area's reward cards, showing a random one every
 * 0.1 seconds. Start builds the pool once, keeping cards whose class is 0 or matches the hero's
 * class and, if locked, only those in the unlocked set. Update then redraws the sibling CardItem
 * from that pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class ChangeCardShow : MonoBehaviour
    {

        List<CardData> CardIdData = new List<CardData>();
        /// <summary>
        /// Seconds left until the next random redraw; it is reset to 0.1 after each draw.
        /// </summary>
        private float showtime = 0.1f;


        void Update()
        {
            float deltaTime = Time.deltaTime;

            showtime -= deltaTime;
            // With no eligible reward card the card keeps what it shows.
            if (showtime > 0 || CardIdData.Count == 0)
            { return; }
            showtime = 0.1f;
            // The int overload of Random.Range excludes its upper bound, so the index is always
            // between 0 and Count-1. A card listed twice in CardsAward is drawn twice as often.
            gameObject.GetComponent<CardItem>().C_ShowCardItem(CardIdData[UnityEngine.Random.Range(0, CardIdData.Count)], false, false, false, false);
        }

        void Start()
        {
            Cfg_MazeArea cfg = Game.C_CfgData.DataCfg_MazeArea[Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId];
            int heroClassId = Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Class;
            for (int i = 0; i < cfg.CardsAward.Length; i++)
            {
                Cfg_Card cfgCard = Game.C_CfgData.DataCfg_Card[cfg.CardsAward[i]];
                if (cfgCard.Class != 0&&heroClassId != cfgCard.Class) { continue; }
                if(cfgCard.Lock == 1&&!Game.C_SetData.UnLockCard.Contains(cfg.CardsAward[i])) { continue; }
                CardData cardData = new CardData();
                cardData.CardCfgId = cfg.CardsAward[i];
                CardIdData.Add(cardData);
            }
        }
    }
}
