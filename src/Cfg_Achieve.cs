namespace WELRINOR
{
    /// <summary>
    /// Config row for one achievement: unlocked when TryAchieve(Type, value) gets a value of
    /// at least Val. Name is a text id; Icon shares the card icons.
    /// </summary>
    public class Cfg_Achieve
    {
        /// <summary>
        /// 成就Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public int Name { get; set; }

        /// <summary>
        /// 图标素材
        /// </summary>
        public int Icon { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 达成值
        /// </summary>
        public int Val { get; set; }
    }
}
