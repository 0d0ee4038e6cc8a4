namespace WELRINOR
{
    /// <summary>
    /// 单位生成方式
    /// </summary>
    public enum Enum_UnitSpawnType
    {
        Skill
    }
}
