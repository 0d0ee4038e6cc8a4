namespace WELRINOR
{
    /// <summary>
    /// 英雄战斗属性 (values 0-20 are used, most by cast)
    /// </summary>
    public enum Enum_HeroBattleAtt
    {
        Cost_Spell_Card = 1,
        Cost_Skill_Card = 2,
        Cost_Minion_Card = 3,
        Cost_Build_Card = 4,
        AppleAtt = 5,
        UnitAtt = 6
    }
}
