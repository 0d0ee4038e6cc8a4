/*
 * Holds an entity's current and maximum hit points.
 */
namespace WELRINOR
{
    /// <summary>
    /// 受击数据
    /// </summary>
    public class EntityUnderFireData
    {
        public int Hp;
        public int HpMax;
    }
}
