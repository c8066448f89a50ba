/*
 * Holds one scan window's saved settings (title, ID, position, size and separate column-order maps
 * for the indicator and imbalance views), with the Imbalance flag choosing the default title.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SignalActiveX.Data
{
    internal class IOIData
    {
        private string _formTitle = "Scan";
        private int _formID;
        private bool _imbalance;

        public string FormTitle
        {
            get {
                // A read replaces the title only while it still equals "Scan", picking from
                // Imbalance at that moment; the result is stored, so changing Imbalance later
                // leaves the title unchanged.
                if (_formTitle == "Scan")
                {
                    if (_imbalance)
                        _formTitle = "Imbalance Scan";
                    else
                        _formTitle = "Open Indicator Scan";
                }                
                return _formTitle; 
            }
            set { _formTitle = value; }
        }

        public int FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }
        
        internal IOIData(int formID)
        {
            _formID = formID;
        }

        public Point FormLocation = new Point(100, 100);
        public Size FormSize = new Size(1100, 600);

        public Dictionary<string, ColumnOrderItem> IOIColumns = new Dictionary<string, ColumnOrderItem>();
        public Dictionary<string, ColumnOrderItem> ImbalanceColumns = new Dictionary<string, ColumnOrderItem>();

        internal bool Imbalance
        {
            get { return _imbalance; }
            set { _imbalance = value; }
        }
    }
}
