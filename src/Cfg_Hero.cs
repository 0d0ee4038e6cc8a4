namespace WELRINOR
{
    /// <summary>
    /// Config row for one hero. Name and Des are localization text ids; IniCard may list a card
    /// more than once, IniTreasure may not.
    /// </summary>
    public class Cfg_Hero
    {
        /// <summary>
        /// 英雄Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public int Name { get; set; }

        /// <summary>
        /// 简介
        /// </summary>
        public int Des { get; set; }

        /// <summary>
        /// 图标素材
        /// </summary>
        public int Icon { get; set; }

        /// <summary>
        /// 职业
        /// </summary>
        public int Class { get; set; }

        /// <summary>
        /// 初始金币
        /// </summary>
        public int IniGold { get; set; }

        /// <summary>
        /// 基地血量
        /// </summary>
        public int WallHp { get; set; }

        /// <summary>
        /// 基地实体
        /// </summary>
        public int WallId { get; set; }

        /// <summary>
        /// 基地卡
        /// </summary>
        public int BaseCard { get; set; }

        /// <summary>
        /// 初始卡牌
        /// </summary>
        public int[] IniCard { get; set; }

        /// <summary>
        /// 初始宝物
        /// </summary>
        public int[] IniTreasure { get; set; }
    }
}
