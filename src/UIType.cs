namespace WELRINOR
{
    /// <summary>
    /// 窗体类型信息, set by each form in Awake.
    /// </summary>
    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Lucecy;
    }
}
