using System.Collections.Generic;

namespace WELRINOR
{
    /// <summary>
    /// 英雄存档数据
    /// </summary>
    public class HeroSaveData
    {
        public int m_HeroId;
        /// <summary>
        /// 下一个卡牌ID
        /// </summary>
        public int m_CardCreatId;
        public int m_HeroGold;
        public int m_HeroHp;
        public int m_HeroHpMax;
        public int m_HeroWallId;
        public int m_BaseCard;
        /// <summary>
        /// 初始种子
        /// </summary>
        public ulong m_IniSeed;
        /// <summary>
        /// 当前种子
        /// </summary>
        public ulong m_NowSeed;
        public bool m_AutoIniSeed;
        /// <summary>
        /// 战斗属性, keys 0-20 (unnamed keys round-trip as numbers)
        /// </summary>
        public Dictionary<Enum_HeroBattleAtt, int> m_HeroBatleAtt;
        /// <summary>
        /// 迷宫属性, keys 0-20
        /// </summary>
        public Dictionary<Enum_HeroMazeAtt, int> m_HeroMazeAtt;
        /// <summary>
        /// 累计金币
        /// </summary>
        public int m_SumGold;
        /// <summary>
        /// 完成区域数, by area type
        /// </summary>
        public List<int> m_FinishAreaCount;
        /// <summary>
        /// 本局难度等级
        /// </summary>
        public int m_GameHeroLevel;
    }
}
