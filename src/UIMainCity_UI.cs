/*
 * Fixed toolbar form that localises its texts on Awake. Its return button loads the Logon scene,
 * and its deck button opens the UICardDesk form.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;


namespace WELRINOR
{
    public class UIMainCity_UI : BaseUIForm
    {

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(this.gameObject);
            RigisterButtonObjectEvent("btn_Return", (p) => {
                Game.C_Scene.LoadScene((int)Enum_SceneName.Logon);
            });

            RigisterButtonObjectEvent("btn_Desk", (p) => {
                Game.C_UI.ShowUIForms("UICardDesk");
            });

        }
    }
}
