namespace WELRINOR
{
    /// <summary>
    /// 玩家数据: the save data of a run and the run history.
    /// </summary>
    public class PlayerData
    {
        public MazeData Maze = new MazeData();
        public HeroData Hero = new HeroData();
        public DeskData Desk = new DeskData();
        public TreaData Trea = new TreaData();
        public CityData City = new CityData();
        public LogsData Logs = new LogsData();
    }
}
