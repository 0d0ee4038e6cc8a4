namespace WELRINOR
{
    /// <summary>
    /// Config row for one maze area.
    /// </summary>
    public class Cfg_MazeArea
    {
        /// <summary>
        /// 区域Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 奖励卡牌
        /// </summary>
        public int[] CardsAward { get; set; }
    }
}
