namespace WELRINOR
{
    /// <summary>
    /// 英雄迷宫属性 (values 0-20, used by cast only)
    /// </summary>
    public enum Enum_HeroMazeAtt
    {
    }
}
