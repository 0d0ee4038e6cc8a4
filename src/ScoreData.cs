namespace WELRINOR
{
    /// <summary>
    /// 结算分数: a setting id and its count.
    /// </summary>
    public class ScoreData
    {
        public int id;
        public int Count;

        public ScoreData(int id, int count)
        {
            this.id = id;
            Count = count;
        }
    }
}
