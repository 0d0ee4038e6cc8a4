/*
 * Battle state reached through Game.C_TempData.Battle; CardItem reads its players' battle
 * attributes and TouchShowItem reads its GameEnd flag.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace WELRINOR
{
    /// <summary>
    /// 战斗结构
    /// </summary>
    public class Battle
    {
        /// <summary>
        /// 暂停模拟
        /// </summary>
        public bool Pause;
        /// <summary>
        /// 战斗结束
        /// </summary>
        public bool GameEnd;

        public int CardUID;

        public bool AiPlayCard = true;

        public List<BattlePlayer> List_Player = new List<BattlePlayer>();
    }
}
