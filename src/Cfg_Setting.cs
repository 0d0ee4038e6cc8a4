namespace WELRINOR
{
    /// <summary>
    /// Config row for one setting: a list of values and, where used, a list of text ids.
    /// </summary>
    public class Cfg_Setting
    {
        /// <summary>
        /// 设置Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 数值组
        /// </summary>
        public int[] ValArray { get; set; }

        /// <summary>
        /// 文本组
        /// </summary>
        public int[] Name { get; set; }
    }
}
