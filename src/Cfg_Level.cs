namespace WELRINOR
{
    /// <summary>
    /// Config row for one level, keyed by its maze map id.
    /// </summary>
    public class Cfg_Level
    {
        /// <summary>
        /// 关卡Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public int Name { get; set; }

        /// <summary>
        /// 层级
        /// </summary>
        public int Layer { get; set; }
    }
}
