namespace WELRINOR
{
    /// <summary>
    /// Config row for one battle team. Unlike the hero's treasures, zero ids in Treasure_1 and
    /// Treasure_0 are spawned as they are.
    /// </summary>
    public class Cfg_Teams
    {
        /// <summary>
        /// 队伍Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 敌方单位
        /// </summary>
        public int[] Teams_Monster { get; set; }

        /// <summary>
        /// 敌方基地实体
        /// </summary>
        public int WallId { get; set; }

        /// <summary>
        /// 敌方基地血量
        /// </summary>
        public int WallHp { get; set; }

        /// <summary>
        /// 我方单位
        /// </summary>
        public int[] Teams_Player { get; set; }

        /// <summary>
        /// 我方宝物实体
        /// </summary>
        public int[] Treasure_1 { get; set; }

        /// <summary>
        /// 敌方宝物实体
        /// </summary>
        public int[] Treasure_0 { get; set; }
    }
}
