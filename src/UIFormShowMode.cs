/*
 * Sets how UIManager.ShowUIForms files a form: shown list, hiding all others, or pop-up list.
 */
namespace WELRINOR
{
    /// <summary>
    /// 窗体显示方式
    /// </summary>
    public enum UIFormShowMode
    {
        Normal,
        HideOther,
        ReverseChange
    }
}
