using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 工具方法
    /// </summary>
    public static class UnityHelps
    {
        /// <summary>
        /// Depth-first search below goParent for a child of that name; null when none.
        /// </summary>
        public static Transform FindTheChild(GameObject goParent, string childName)
        {
            Transform found = goParent.transform.Find(childName);
            if (found != null)
            {
                return found;
            }
            for (int i = 0; i < goParent.transform.childCount; i++)
            {
                found = FindTheChild(goParent.transform.GetChild(i).gameObject, childName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
