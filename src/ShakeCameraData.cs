using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 镜头震动
    /// </summary>
    public class ShakeCameraData : MonoBehaviour
    {
        /// <summary>
        /// 剩余帧数
        /// </summary>
        public int Num;
        public int Level;
    }
}
