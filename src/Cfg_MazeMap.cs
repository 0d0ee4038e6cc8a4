namespace WELRINOR
{
    /// <summary>
    /// Config row for one maze map.
    /// </summary>
    public class Cfg_MazeMap
    {
        /// <summary>
        /// 地图Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 最大层数
        /// </summary>
        public int MapMaxYLayer { get; set; }
    }
}
