/*
 * Holds the saved window state of one picks form: its ID, title, screen position and size, and a
 * string-keyed map of column layouts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


 
namespace  SignalActiveX.Data
{
    class MadPicksData
    {
        private string _formTitle = "Scan";
        public string FormTitle
        {
            get
            {
                // The default "Scan" becomes "Mad Picks" on read and is written back, so assigning
                // "Scan" also reads back as "Mad Picks".
                if (this._formTitle == "Scan")
                {
                    this._formTitle = "Mad Picks";
                }
                return this._formTitle;
            }
            set
            {
                this._formTitle = value;
            }
        }
        public int FormID
        {
            get
            {
                return this._formID;
            }
            set
            {
                this._formID = value;
            }
        }
        private int _formID;

        public Point FormLocation = new Point(100, 100);
        public Size FormSize = new Size(916, 600);

        public Dictionary<String, ColumnOrderItem> MadPicksColumns = new Dictionary<String, ColumnOrderItem>();



        /// <summary>
        /// Only the ID is set here; the location, size and empty column map keep their field
        /// defaults.
        /// </summary>
        internal MadPicksData(int formID)
        {
            this._formID = formID;

        }
     



    }
  
}
