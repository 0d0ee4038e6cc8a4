/*
 * Unit kinds; Spell through Build hold 1-4, the same numbers that Cfg_Card.Type uses.
 */
namespace WELRINOR
{
    /// <summary>
    /// 单位类型
    /// </summary>
    public enum Enum_UnitType
    {
        Unknown,
        Spell,
        Skill,
        Minion,
        Build
    }
}
