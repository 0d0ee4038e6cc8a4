/*
 * A component holding a unit's ammunition: how much it has, how much each attack uses, the battle
 * card entries it carries, and whether the unit dies when the ammunition runs out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 弹药数据
    /// </summary>
    public class EntityAmmoData : MonoBehaviour
    {
        public int Num;
        /// <summary>
        /// 每次攻击消耗
        /// </summary>
        public int NumNeed;
        public List<BattleCardIniData> _CardIniData = new List<BattleCardIniData>();
        /// <summary>
        /// 弹药用尽时死亡
        /// </summary>
        public bool AutoDestroy;
        public int ShakeCamera;
        public int TreaClose;
    }
}
