/*
 * Gives any UI object a single click callback. Get reuses the component or adds it, and Unity's
 * event system calls OnPointerClick, which passes the clicked object to the handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SUIFW
{
    /// <summary>
    /// Click listener attached on demand to any UI object: Get(go).onClick = go => ...
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void VoidDelegate(GameObject go);

        /// <summary>
        /// Assigning with = replaces any earlier handler, while += chains handlers.
        /// </summary>
        public VoidDelegate onClick;

        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }

            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks on an object with no handler assigned are ignored.
            if (onClick != null)
            {
                onClick(gameObject);
            }
        }
    }
}
