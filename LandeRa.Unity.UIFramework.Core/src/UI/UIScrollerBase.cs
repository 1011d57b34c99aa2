#region Namespace References
using System;
using System.Collections.Generic;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// A scrolling list built from its inactive ItemTemplate child. The list runs to the right
    /// when the scroller is wider than tall, else downwards; a drag moves the items along it,
    /// no further than the list reaches past the scroller.
    /// </summary>
    //=========================================================================//
    public class UIScrollerBase : UIBaseObj, IDraggable
    {
        private const string TRANSFORM_ITEM_TEMPLATE = "ItemTemplate";

        private readonly List<Transform> _items = new List<Transform>();
        private Vector2 _lastDragPosition;
        // How far the items are moved back against the list's direction, 0 at the start.
        private float _scrolled;

        private bool IsHorizontal
        {
            get { return renderer.bounds.size.x >= renderer.bounds.size.y; }
        }

        //=========================================================================//
        /// <summary>
        /// Adds an item: a copy of the template, placed after the last item and handed to the
        /// callback to fill.
        /// </summary>
        //=========================================================================//
        public void Add(Action<GameObject> onItemCreated)
        {
            Transform template = transform.Find(TRANSFORM_ITEM_TEMPLATE);
            GameObject item = (GameObject)Instantiate(template.gameObject);
            item.transform.parent = template.parent;
            item.transform.localPosition = template.localPosition;
            item.transform.localRotation = template.localRotation;
            item.transform.localScale = template.localScale;
            item.SetActive(true);

            if (_items.Count > 0)
            {
                Vector3 size = item.renderer.bounds.size;
                Vector3 step = IsHorizontal ? new Vector3(size.x, 0, 0) : new Vector3(0, -size.y, 0);
                item.transform.position = _items[_items.Count - 1].position + step;
            }
            _items.Add(item.transform);
            onItemCreated(item);
        }
        //=========================================================================//
        /// <summary>
        /// Destroys the items and scrolls back to the start.
        /// </summary>
        //=========================================================================//
        public void Clear()
        {
            foreach (Transform item in _items)
            {
                Destroy(item.gameObject);
            }
            _items.Clear();
            _scrolled = 0;
        }

        public void StartDrag(Vector2 position)
        {
            _lastDragPosition = position;
        }
        public void Drag(Vector2 position)
        {
            if (_items.Count == 0) return;
            bool horizontal = IsHorizontal;
            // The pointer's move along the list's direction (right, or down).
            float moved = horizontal ? position.x - _lastDragPosition.x : _lastDragPosition.y - position.y;
            _lastDragPosition = position;

            Vector3 itemSize = _items[0].renderer.bounds.size;
            Vector3 ownSize = renderer.bounds.size;
            float overhang = horizontal ? _items.Count * itemSize.x - ownSize.x : _items.Count * itemSize.y - ownSize.y;
            float scrolled = Mathf.Clamp(_scrolled - moved, 0, Math.Max(0, overhang));
            float shift = _scrolled - scrolled;
            _scrolled = scrolled;

            Vector3 offset = horizontal ? new Vector3(shift, 0, 0) : new Vector3(0, -shift, 0);
            foreach (Transform item in _items)
            {
                item.position = item.position + offset;
            }
        }
        public void EndDrag(Vector2 position)
        {
            Drag(position);
        }
    }
}
