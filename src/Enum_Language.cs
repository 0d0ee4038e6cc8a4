namespace WELRINOR
{
    /// <summary>
    /// 语言: the column of the localization table.
    /// </summary>
    public enum Enum_Language
    {
        cn,
        en,
        tw
    }
}
