/*
 * Gives any GameObject C# events for pointer click, down, enter, exit and up. Get attaches the
 * listener or reuses the one already present, and callers subscribe to its events. Each pointer
 * callback from the EventSystem raises the matching event with the GameObject and event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bravanix
{
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {
        /// <summary>
        /// Every event passes the GameObject the listener sits on, so one handler can serve several
        /// objects and tell them apart.
        /// </summary>
        public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

        public event VoidDelegate OnClick;
        public event VoidDelegate OnDown;
        public event VoidDelegate OnEnter;
        public event VoidDelegate OnExit;
        public event VoidDelegate OnUp;

        /// <summary>
        /// Calling Get repeatedly on the same object returns the existing listener, so
        /// subscriptions accumulate on one component rather than on duplicates.
        /// </summary>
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
            // The null check skips raising an event that has no subscribers.
            if (OnClick != null)
            {
                OnClick(gameObject, eventData);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (OnDown != null)
            {
                OnDown(gameObject, eventData);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (OnEnter != null)
            {
                OnEnter(gameObject, eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (OnExit != null)
            {
                OnExit(gameObject, eventData);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (OnUp != null)
            {
                OnUp(gameObject, eventData);
            }
        }
    }
}
