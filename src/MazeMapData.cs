namespace WELRINOR
{
    /// <summary>
    /// 关卡地图数据
    /// </summary>
    public class MazeMapData
    {
        public int MapId;
        public int NowLayer;
        /// <summary>
        /// 当前战斗队伍 (0 = none)
        /// </summary>
        public int NowIntoTeam;
        public MazeTile NowIntoArea = new MazeTile();
    }
}
