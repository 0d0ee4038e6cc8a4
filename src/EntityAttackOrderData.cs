/*
 * A component holding a first-in, first-out queue of world positions to attack.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 攻击路径点
    /// </summary>
    public class EntityAttackOrderData : MonoBehaviour
    {
        public Queue<Vector3> AttackTarget = new Queue<Vector3>();
    }
}
