using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bravanix
{
    /// <summary>
    /// A row of CenterViewItem children that keeps one of them in the middle; a tapped item is
    /// centred and CenterViewPanel is told.
    /// </summary>
    public class CenterView : MonoBehaviour, IPage
    {
        private List<CenterViewItem> mItems = new List<CenterViewItem>();
        private CenterViewPanel mCenterViewPanel;

        public CenterViewItem CenterItem { get; private set; }

        void Start()
        {
            mCenterViewPanel = GetComponent<CenterViewPanel>();
            for (int i = 0; i < transform.childCount; i++)
            {
                CenterViewItem item = transform.GetChild(i).GetComponent<CenterViewItem>();
                item.index = i;
                mItems.Add(item);
                EventTriggerListener.Get(item.gameObject).OnClick += OnItemClick;
            }
            ShowPage(mCenterViewPanel.initPageIndex);
        }

        void OnItemClick(GameObject go, PointerEventData eventData)
        {
            CenterViewItem item = go.GetComponent<CenterViewItem>();
            if (item.clickToCenter)
            {
                ShowPage(item.index);
            }
        }

        public void ShowPage(int index)
        {
            CenterItem = mItems[index];
            // The row moves so that the item sits where the row itself stands.
            transform.localPosition = new Vector3(-CenterItem.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            mCenterViewPanel.OnSelectItem(this);
        }
    }
}
