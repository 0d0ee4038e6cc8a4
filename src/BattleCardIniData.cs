using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 战斗卡牌数据
    /// </summary>
    public class BattleCardIniData
    {
        public int UId;
        public int CfgId;
        /// <summary>
        /// 所属玩家
        /// </summary>
        public int Carp;
        public int Type;
        /// <summary>
        /// 附魔类型
        /// </summary>
        public int Frist;
        /// <summary>
        /// 触发使用 (no cost, no events)
        /// </summary>
        public bool Trigger;
        public int AddAttack;
        public int AddHp;
        public int AddCost;
        public Vector3 pos;
    }
}
