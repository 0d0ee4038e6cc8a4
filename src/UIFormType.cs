namespace WELRINOR
{
    /// <summary>
    /// 窗体类型
    /// </summary>
    public enum UIFormType
    {
        Normal,
        Fixed,
        PopUp
    }
}
