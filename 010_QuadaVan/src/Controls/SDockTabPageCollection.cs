using System;
using System.Collections;
using System.Collections.Generic;

namespace QuadaVan.Controls
{
    /// <summary>
    /// The tab pages of one SDockPane, in tab order, with the selected one. Pages are added and
    /// removed through the pane's Controls, so designer code and this collection meet in one place.
    /// </summary>
    public sealed class SDockTabPageCollection : IEnumerable<SDockTabPage>, IEnumerable
    {
        private SDockPane _owner;
        private List<SDockTabPage> _list = new List<SDockTabPage>();
        private int _selected = -1;

        internal SDockTabPageCollection(SDockPane owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public SDockTabPage this[int index]
        {
            get { return _list[index]; }
        }

        public SDockTabPage SelectedTab
        {
            get
            {
                if (_selected < 0 || _selected >= _list.Count)
                {
                    return null;
                }
                return _list[_selected];
            }
        }

        public int SelectedIndex
        {
            get { return _selected; }
            internal set { _selected = value; }
        }

        public void Add(SDockTabPage page)
        {
            _owner.Controls.Add(page);
        }

        public void Remove(SDockTabPage page)
        {
            _owner.Controls.Remove(page);
        }

        public int IndexOf(SDockTabPage page)
        {
            return _list.IndexOf(page);
        }

        public bool Contains(SDockTabPage page)
        {
            return _list.Contains(page);
        }

        internal void Register(SDockTabPage page)
        {
            if (!_list.Contains(page))
            {
                _list.Add(page);
            }
        }

        internal void Unregister(SDockTabPage page)
        {
            _list.Remove(page);
        }

        public IEnumerator<SDockTabPage> GetEnumerator()
        {
            // A copy, so handlers may close pages while the caller walks the list.
            return new List<SDockTabPage>(_list).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
