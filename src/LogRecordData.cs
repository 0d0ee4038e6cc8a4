using System.Collections.Generic;

namespace WELRINOR
{
    /// <summary>
    /// 历史记录: one finished run.
    /// </summary>
    public class LogRecordData
    {
        public int HeroId;
        public ulong IniSeed;
        public bool AutoSeed;
        public bool Win;
        public int Score;
        public string time;
        /// <summary>
        /// 难度等级
        /// </summary>
        public int Type;
        /// <summary>
        /// 卡牌配置ID -> 数量
        /// </summary>
        public Dictionary<int, int> Dic_CardsDeskData;
        /// <summary>
        /// 宝物ID -> 数量
        /// </summary>
        public Dictionary<int, int> Dic_TreasureDeskData;
        /// <summary>
        /// 列表下标 (set when shown)
        /// </summary>
        public int idTemp;
    }
}
