using System;
using System.Collections.Generic;
using System.Drawing;

namespace SignalActiveX.Data
{
    /// <summary>
    /// Holds an MOC imbalance window's title, ID, position, size and column layout.
    /// </summary>
    class MOCImbalanceData
    {
        public string FormTitle = "MOC Imbalance";
        public int FormID;

        public Point FormLocation = new Point(100, 100);
        public Size FormSize = new Size(916, 600);

        /// <summary>
        /// Keyed by column name; each key holds at most one layout entry.
        /// </summary>
        public Dictionary<String, ColumnOrderItem> MOCImbalanceColumns = new Dictionary<String, ColumnOrderItem>();

        internal MOCImbalanceData(int formID)
        {
            this.FormID = formID;
        }
    }
}
