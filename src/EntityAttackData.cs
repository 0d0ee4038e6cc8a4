using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 攻击数据
    /// </summary>
    public class EntityAttackData : MonoBehaviour
    {
        /// <summary>
        /// 本帧已开火
        /// </summary>
        public bool FireAmmo;
        /// <summary>
        /// 弹药足够
        /// </summary>
        public bool OwnAmmo;
    }
}
