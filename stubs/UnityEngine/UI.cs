// Stand-in for the Unity engine's UI: UnityEvent, Button, Text, Image, GraphicRaycaster, EventSystem and
// the pointer input module. A UI object's rectangle is centred on its world x/y with its sizeDelta, in
// screen pixels.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// onClick fires on every call here; Unity's Button ignores clicks that are not from the
        /// left button or that reach a disabled or non-interactable button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        /// <summary>Active Images and Texts under this object that hold the pointer, topmost first.</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // Later objects are drawn over earlier ones, children over their parents.
            List<GameObject> drawn = Host.Subtree(gameObject);
            for (int i = drawn.Count - 1; i >= 0; i--)
            {
                GameObject go = drawn[i];
                RectTransform rect = go.transform as RectTransform;
                // Any active Image or Text counts as a target here; Unity's raycaster also checks
                // each graphic's raycastTarget flag and its Canvas.
                if (rect == null || !go.activeInHierarchy || (go.GetComponent<Image>() == null && go.GetComponent<Text>() == null)) continue;
                Vector3 p = rect.position;
                if (Math.Abs(eventData.position.x - p.x) <= rect.sizeDelta.x / 2 && Math.Abs(eventData.position.y - p.y) <= rect.sizeDelta.y / 2)
                {
                    resultAppendList.Add(new RaycastResult { gameObject = go });
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        static GameObject hovered, pressed;

        public static EventSystem current
        {
            get { return Host.Live<EventSystem>().Find(e => true); }
        }

        public bool IsPointerOverGameObject() { return Hit(Input.mousePosition) != null; }

        /// <summary>Whether the finger with this id is over UI.</summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).fingerId == pointerId) return Hit(Input.GetTouch(i).position) != null;
            }
            return false;
        }

        static GameObject Hit(Vector2 at)
        {
            PointerEventData data = new PointerEventData(null) { position = at };
            List<RaycastResult> hits = new List<RaycastResult>();
            foreach (UI.GraphicRaycaster raycaster in Host.Live<UI.GraphicRaycaster>()) raycaster.Raycast(data, hits);
            return hits.Count > 0 ? hits[0].gameObject : null;
        }

        /// <summary>The nearest object from go up its parents that has a T handler.</summary>
        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<T>() != null) return t.gameObject;
            }
            return null;
        }

        static void Tell<T>(GameObject go, Action<T, PointerEventData> call)
        {
            go = Handler<T>(go);
            if (go == null || !go.activeInHierarchy) return;
            PointerEventData data = new PointerEventData(current) { position = Input.mousePosition };
            foreach (Component c in go.components.ToArray())
            {
                if (c is T handler) call(handler, data);
            }
        }

        /// <summary>The input module's work for one frame: enter/exit, down, up and click.</summary>
        internal static void Process()
        {
            if (current == null) return;
            GameObject hit = Hit(Input.mousePosition);
            if (hit != hovered)
            {
                // Exit and enter go only to the nearest handler of each object, so moving between
                // two children of one handler sends it an exit and then an enter; Unity skips the
                // ancestors that the old and new targets share.
                Tell<IPointerExitHandler>(hovered, (h, d) => h.OnPointerExit(d));
                hovered = hit;
                Tell<IPointerEnterHandler>(hit, (h, d) => h.OnPointerEnter(d));
            }
            if (Input.GetMouseButtonDown(0))
            {
                pressed = hit;
                Tell<IPointerDownHandler>(hit, (h, d) => h.OnPointerDown(d));
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                Tell<IPointerUpHandler>(pressed, (h, d) => h.OnPointerUp(d));
                GameObject click = Handler<IPointerClickHandler>(pressed);
                if (click != null && click == Handler<IPointerClickHandler>(hit))
                {
                    Tell<IPointerClickHandler>(click, (h, d) => h.OnPointerClick(d));
                }
                pressed = null;
            }
        }
    }
}
