using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 窗体管理: loads each form from UIPrefabs/ once per scene and shows it by its CurrentUIType.
    /// </summary>
    public class UIManager
    {
        /// <summary>
        /// 已加载的窗体
        /// </summary>
        private Dictionary<string, BaseUIForm> dicAllForms = new Dictionary<string, BaseUIForm>();

        /// <summary>
        /// 显示中的窗体 (Normal and HideOther)
        /// </summary>
        private List<string> listShow = new List<string>();

        /// <summary>
        /// 弹窗栈 (ReverseChange), top last
        /// </summary>
        private List<string> listPopUp = new List<string>();

        /// <summary>
        /// The forms that each HideOther form hid, shown again when it closes.
        /// </summary>
        private Dictionary<string, List<string>> dicHidden = new Dictionary<string, List<string>>();

        public void ShowUIForms(string name)
        {
            if (!dicAllForms.ContainsKey(name))
            {
                GameObject prefab = Resources.Load<GameObject>("UIPrefabs/" + name);
                if (prefab == null)
                {
                    Debug.Log("UIManager: no view for form " + name);
                    return;
                }
                dicAllForms.Add(name, Object.Instantiate(prefab).GetComponent<BaseUIForm>());
            }
            if (listShow.Contains(name) || listPopUp.Contains(name))
            {
                return;
            }
            BaseUIForm form = dicAllForms[name];
            form.gameObject.SetActive(true);
            switch (form.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    listShow.Add(name);
                    break;
                case UIFormShowMode.HideOther:
                    List<string> hidden = new List<string>(listShow);
                    hidden.AddRange(listPopUp);
                    foreach (string other in hidden)
                    {
                        dicAllForms[other].gameObject.SetActive(false);
                    }
                    listShow.Clear();
                    listPopUp.Clear();
                    dicHidden[name] = hidden;
                    listShow.Add(name);
                    break;
                case UIFormShowMode.ReverseChange:
                    listPopUp.Add(name);
                    break;
            }
        }

        /// <summary>
        /// Hides the form; a HideOther form shows again the forms it hid. Nothing when it is not
        /// loaded or not shown.
        /// </summary>
        public void CloseUIForms(string name)
        {
            if (!listShow.Remove(name) && !listPopUp.Remove(name))
            {
                return;
            }
            dicAllForms[name].gameObject.SetActive(false);
            if (!dicHidden.ContainsKey(name))
            {
                return;
            }
            foreach (string other in dicHidden[name])
            {
                if (listShow.Contains(other) || listPopUp.Contains(other))
                {
                    continue;
                }
                dicAllForms[other].gameObject.SetActive(true);
                if (dicAllForms[other].CurrentUIType.UIForms_ShowMode == UIFormShowMode.ReverseChange)
                {
                    listPopUp.Add(other);
                }
                else
                {
                    listShow.Add(other);
                }
            }
            dicHidden.Remove(name);
        }

        /// <summary>
        /// Forgets the forms of the old scene; the scene load destroys their objects.
        /// </summary>
        public void ClearUIForms()
        {
            dicAllForms.Clear();
            listShow.Clear();
            listPopUp.Clear();
            dicHidden.Clear();
        }
    }
}
