namespace WELRINOR
{
    /// <summary>
    /// 窗体透明度
    /// </summary>
    public enum UIFormLucenyType
    {
        Lucecy,
        HalfLucecy
    }
}
