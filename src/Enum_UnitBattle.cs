namespace WELRINOR
{
    /// <summary>
    /// 单位状态
    /// </summary>
    public enum Enum_UnitBattle
    {
        Move,
        Attack,
        Dead
    }
}
