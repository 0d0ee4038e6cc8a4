using System;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class BaseUIForm : MonoBehaviour
    {
        public UIType CurrentUIType = new UIType();

        /// <summary>
        /// The child of that name (at any depth) calls the handler with its own GameObject on each
        /// click.
        /// </summary>
        protected void RigisterButtonObjectEvent(string buttonName, Action<GameObject> handler)
        {
            Transform btn = UnityHelps.FindTheChild(gameObject, buttonName);
            btn.GetComponent<Button>().onClick.AddListener(() => handler(btn.gameObject));
        }
    }
}
