namespace WELRINOR
{
    /// <summary>
    /// Config row for one treasure. Name and Des are localization text ids, not strings; the paired
    /// arrays AttType/AttVal and BattleAttType/BattleAttVal are read index by index, so each pair
    /// must have the same length.
    /// </summary>
    public class Cfg_Treasure
    {
        /// <summary>
        /// 宝物Id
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
        /// 锁
        /// </summary>
        public int Lock { get; set; }

        /// <summary>
        /// 图标素材
        /// </summary>
        public int Icon { get; set; }

        /// <summary>
        /// 图标等级
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 升级至
        /// </summary>
        public int UpTrea { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public int Class { get; set; }

        /// <summary>
        /// 商店价格
        /// </summary>
        public int Price { get; set; }

        /// <summary>
        /// 实体
        /// </summary>
        public int[] Entity { get; set; }

        /// <summary>
        /// 基地属性类型
        /// </summary>
        public int[] AttType { get; set; }

        /// <summary>
        /// 基地属性值
        /// </summary>
        public int[] AttVal { get; set; }

        /// <summary>
        /// 英雄战斗属性类型
        /// </summary>
        public int[] BattleAttType { get; set; }

        /// <summary>
        /// 英雄战斗属性值
        /// </summary>
        public int[] BattleAttVal { get; set; }

        /// <summary>
        /// 触发类型   1实体    2非实体
        /// </summary>
        public int TriggerType { get; set; }

        /// <summary>
        /// 触发值
        /// </summary>
        public int TriggerVal { get; set; }
    }
}
