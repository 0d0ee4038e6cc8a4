using System.Collections.Generic;

namespace WELRINOR
{
    /// <summary>
    /// 玩家结构
    /// </summary>
    public class BattlePlayer
    {
        /// <summary>
        /// 基地卡 
        /// </summary>
        public int M_BaseCard;

        /// <summary>
        /// 英雄盾位
        /// </summary>
        public EntityUnderFireData M_HeroUnderFireData;
        /// <summary>
        /// 英雄当前回合费用
        /// </summary>
        public int M_Mana = 1;
        /// <summary>
        /// 英雄回合费用  上限
        /// </summary>
        public int M_ManaMax = 1;

        /// <summary>
        /// 英雄职业
        /// </summary>
        public int M_Class = 1;
        /// <summary>
        /// 英雄战斗属性 本场战斗的副本
        /// </summary>
        public Dictionary<Enum_HeroBattleAtt, int> M_Dic_AttBatle = new Dictionary<Enum_HeroBattleAtt, int>();

        /// <summary>
        /// 英雄手牌数据
        /// </summary>
        public List<BattleCardIniData> M_List_Cards_Hand = new List<BattleCardIniData>();

        /// <summary>
        /// 英雄卡桌面数据
        /// </summary>
        public List<BattleCardIniData> M_List_Cards_Desk = new List<BattleCardIniData>();

        /// <summary>
        /// 死亡单位
        /// </summary>
        public List<int> M_List_Unit_Dead = new List<int>();

        /// <summary>
        /// 根据uid 查找手牌数据
        /// </summary>
        /// <param name="_uid"></param>
        /// <returns></returns>
        public BattleCardIniData Cards_Hand_Uid(int _uid)
        {
            // Linear scan; the first card with a matching uid wins, so uids are expected to be
            // unique within the hand.
            for (int i = 0; i < M_List_Cards_Hand.Count; i++)
            {
                if (_uid == M_List_Cards_Hand[i].UId)
                {
                    return M_List_Cards_Hand[i];
                }
            }
            // Null when no card has this uid; callers must check.
            return null;
        }
        /// <summary>
        /// 根据uid 移除手牌数据
        /// </summary>
        /// <param name="_uid"></param>
        public void Cards_Hand_Uid_Remove(int _uid)
        {
            // Removes only the first match and leaves the list unchanged when the uid is absent.
            for (int i = 0; i < M_List_Cards_Hand.Count; i++)
            {
                if (_uid == M_List_Cards_Hand[i].UId)
                {
                    M_List_Cards_Hand.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
