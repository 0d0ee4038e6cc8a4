namespace WELRINOR
{
    /// <summary>
    /// 岛屿状态
    /// </summary>
    public enum CityIsLandState
    {
        Lock,
        Activate
    }
}
