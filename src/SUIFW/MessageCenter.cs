using System.Collections.Generic;

namespace SUIFW
{
    /// <summary>
    /// 消息中心: a message type is delivered only to the handlers registered for it.
    /// </summary>
    public class MessageCenter
    {
        public delegate void DelMessageDelivery(KeyValuesUpdate kv);

        private static Dictionary<string, DelMessageDelivery> _dicMessages = new Dictionary<string, DelMessageDelivery>();

        /// <summary>
        /// A handler already registered for the type (same receiver, same method) is not added a
        /// second time, so a form that registers in every OnEnable still gets each message once.
        /// </summary>
        public static void AddMsgListener(string messageType, DelMessageDelivery handler)
        {
            DelMessageDelivery del;
            _dicMessages.TryGetValue(messageType, out del);
            del -= handler;
            _dicMessages[messageType] = del + handler;
        }

        public static void RemoveMsgListener(string messageType, DelMessageDelivery handler)
        {
            DelMessageDelivery del;
            if (_dicMessages.TryGetValue(messageType, out del))
            {
                _dicMessages[messageType] = del - handler;
            }
        }

        /// <summary>
        /// Handlers whose receiver has been destroyed (a form of a scene that was left) are dropped
        /// instead of called.
        /// </summary>
        public static void SendMessage(string messageType, KeyValuesUpdate kv)
        {
            DelMessageDelivery del;
            if (!_dicMessages.TryGetValue(messageType, out del) || del == null)
            {
                return;
            }

            foreach (DelMessageDelivery handler in del.GetInvocationList())
            {
                UnityEngine.Object receiver = handler.Target as UnityEngine.Object;
                if (!ReferenceEquals(receiver, null) && receiver == null)
                {
                    RemoveMsgListener(messageType, handler);
                    continue;
                }

                handler(kv);
            }
        }
    }
}
