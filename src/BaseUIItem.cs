using System;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 列表项基类
    /// </summary>
    public class BaseUIItem : MonoBehaviour
    {
        /// <summary>
        /// The item's own Button calls the handler with the item's GameObject on each click.
        /// </summary>
        protected void RigisterBtnEvent(Action<GameObject> handler)
        {
            GetComponent<Button>().onClick.AddListener(() => handler(gameObject));
        }
    }
}
