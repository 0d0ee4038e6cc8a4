using System;
using System.Collections.Generic;

namespace WELRINOR
{
    /// <summary>
    /// 消息中心: listeners by channel, called in the order added.
    /// </summary>
    public class MsgEvent
    {
        private Dictionary<Enum_EvenKey, List<Action<KeyValuesUpdate>>> dicListener = new Dictionary<Enum_EvenKey, List<Action<KeyValuesUpdate>>>();

        public void AddMsgListener(Enum_EvenKey key, Action<KeyValuesUpdate> listener)
        {
            if (!dicListener.ContainsKey(key))
            {
                dicListener.Add(key, new List<Action<KeyValuesUpdate>>());
            }
            dicListener[key].Add(listener);
        }

        /// <summary>
        /// Calls a copy of the list, since a listener may load a scene, which clears them.
        /// </summary>
        public void SendMessage(Enum_EvenKey key, KeyValuesUpdate kv)
        {
            if (!dicListener.ContainsKey(key))
            {
                return;
            }
            foreach (Action<KeyValuesUpdate> listener in new List<Action<KeyValuesUpdate>>(dicListener[key]))
            {
                listener(kv);
            }
        }

        /// <summary>
        /// 清空监听 (on each scene load)
        /// </summary>
        public void ClearMsgListener()
        {
            dicListener.Clear();
        }
    }
}
