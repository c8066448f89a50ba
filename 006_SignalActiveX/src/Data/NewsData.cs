/*
 * Holds one news form's settings: its title, id, position, size, column layout and the set of
 * source and category codes it shows. A new form starts with every code in NewsConstants, which
 * must already be loaded or the set stays empty. Codes can then be added or removed and read back
 * as one delimited string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SignalActiveX.Data
{
    internal class NewsData
    {
        internal string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _title = "News Form";

        private int _formID;
        public Point FormLocation = new Point(100, 100);
        public Size FormSize = new Size(1100, 600);
        public Dictionary<string, ColumnOrderItem> NewsScanColumns = new Dictionary<string, ColumnOrderItem>();


        /// <summary>
        /// Kept free of duplicates by AddNewsSetting, and held in the order the codes were added.
        /// </summary>
        private List<NewsConstants.NewsSourceAndType> _newsSettings =
            new List<NewsConstants.NewsSourceAndType>();


        internal NewsData(int formID, bool bNewForm)
        {

            _formID = formID;

            //Set the default settings
            if (bNewForm)
            {
                foreach (var item in NewsConstants.NewsCategoriesAndSources)
                {
                    AddNewsSetting(item.Value.SourceOrType);
                }
            }
        }


        public int FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }

        public void AddNewsSetting(NewsConstants.NewsSourceAndType newsType)
        {
            if (!_newsSettings.Contains(newsType))
            {
                _newsSettings.Add(newsType);
            }
        }

        public void RemoveNewsSetting(NewsConstants.NewsSourceAndType newsType)
        {
            if (_newsSettings.Contains(newsType))
            {
                _newsSettings.Remove(newsType);
            }
        }

        public string NewsSettingsStr
        {
            get
            {
                // Each code is followed by a tilde after a leading one: codes 1 and 21000 give
                // ~1~21000~, and an empty set gives just ~.
                string sVal = "~";
                foreach (var item in _newsSettings)
                {
                    sVal += ((int)item).ToString() + "~";
                }
                return sVal;
            }
        }



    }
}
