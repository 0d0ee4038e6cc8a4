namespace WELRINOR
{
    /// <summary>
    /// Config row for one card. Name, Des and UpDes are localization text ids; an upgraded card
    /// has UpCard 1 and an Id 20000 above its base card. ShowTip and Entity hold at least one entry
    /// (a first 0 means none).
    /// </summary>
    public class Cfg_Card
    {
        /// <summary>
        /// 卡牌Id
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
        /// 升级简介
        /// </summary>
        public int UpDes { get; set; }

        /// <summary>
        /// 类型   1法术  2技能  3随从  4建筑
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 职业   0通用
        /// </summary>
        public int Class { get; set; }

        /// <summary>
        /// 费用
        /// </summary>
        public int Cost { get; set; }

        /// <summary>
        /// 升级卡   0未升级  1已升级
        /// </summary>
        public int UpCard { get; set; }

        /// <summary>
        /// 锁
        /// </summary>
        public int Lock { get; set; }

        /// <summary>
        /// 品质等级
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 图标素材
        /// </summary>
        public int Icon { get; set; }

        /// <summary>
        /// 商店价格
        /// </summary>
        public int Price { get; set; }

        /// <summary>
        /// 攻击
        /// </summary>
        public int Attack { get; set; }

        /// <summary>
        /// 血量
        /// </summary>
        public int Hp { get; set; }

        /// <summary>
        /// 受区域攻击加成   1是
        /// </summary>
        public int AreaAtt { get; set; }

        /// <summary>
        /// 提示文本
        /// </summary>
        public int[] ShowTip { get; set; }

        /// <summary>
        /// 实体
        /// </summary>
        public int[] Entity { get; set; }

        /// <summary>
        /// 弃牌实体
        /// </summary>
        public int[] DiscardEntity { get; set; }
    }
}
