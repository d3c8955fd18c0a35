/*
 * An item in a centre view that carries its position index. CompareTo orders items by index in
 * ascending order, so a list of items can be sorted into view order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Bravanix
{
    [RequireComponent(typeof(RectTransform))]
    [AddComponentMenu("UI/Center View", 1351)]
    public class CenterViewItem : MonoBehaviour, IPointerClickHandler, System.IComparable
    {
        /// <summary>
        /// 在CenterView中的位置
        /// </summary>
        protected internal int index = 0;
        /// <summary>
        /// 点击使其位于中间
        /// </summary>
        [HideInInspector]
        public bool clickToCenter = true;


        public void OnPointerClick(PointerEventData eventData)
        {
        }

        public int CompareTo(object other)
        {
            // The cast uses as, so an argument that is not a CenterViewItem becomes null, and
            // reading its index throws.
            var other_obj = other as CenterViewItem;
            if (this.index > other_obj.index)
            {
                return 1;
            }
            if (this.index < other_obj.index)
            {
                return -1;
            }
            return 0;
        }
    }
}
