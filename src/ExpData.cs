/*
 * Holds a hero id together with an experience total and an amount added to it, all set by the
 * constructor.
 */
namespace WELRINOR
{
    /// <summary>
    /// 经验结算
    /// </summary>
    public class ExpData
    {
        public int HeroId;
        public int Exp;
        public int AddExp;

        public ExpData(int heroId, int exp, int addExp)
        {
            HeroId = heroId;
            Exp = exp;
            AddExp = addExp;
        }
    }
}
