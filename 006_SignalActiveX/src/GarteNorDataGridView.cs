/*
 * A DataGridView subclass that draws double-buffered, hides its scroll bars whenever the window
 * handles message 131, and declares an event through which handlers can supply a cell's background
 * color. A nested settings class stores, per user and in binary form, a string-keyed dictionary of
 * ColumnOrderItem lists. OnCreateControl calls SetColumnOrder after the base control is created.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;

using System.Runtime.InteropServices;
using SignalActiveX;

namespace SignalActiveX
{
    [ToolboxBitmap(typeof(DataGridView))]
    public class GarteNorDataGridView : DataGridView
    {
        #region DLL Imports

        [DllImport("user32.dll")]
        private static extern int ShowScrollBar(IntPtr hWnd, int wBar, int bShow);

        /// <summary>
        /// These are the bar selectors passed to ShowScrollBar; SB_BOTH targets the horizontal and
        /// vertical bars together.
        /// </summary>
        private const int SB_HORZ = 0;

        private const int SB_VERT = 1;
        private const int SB_CTL = 2;
        private const int SB_BOTH = 3;

        #endregion


        public GarteNorDataGridView():base()
        {
            DoubleBuffered = true;
            base.DoubleBuffered = true; 
        }

        [System.ComponentModel.Description("Set cell background color, Colindex -1 denotes any col.")]
        public event EventHandler<CellBackColorEventArgs> SetCellBackColor;
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                
                case 131:
                    
                    // A show flag of 0 hides both bars, and base.WndProc still runs afterwards for
                    // every message, including this one.
                    ShowScrollBar(m.HWnd, SB_BOTH, 0);
                    break;

            }
            base.WndProc(ref m);
        }
        public void SetColumnOrder()
        {

        }

        public void SaveColumnOrder()
        {
            

        }
        
        


        protected override void OnCreateControl()
        {
            // Base creation runs first so the grid exists before the column order is applied.
            base.OnCreateControl();
            
            SetColumnOrder();
            
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        internal sealed  class GarteNorDataGridViewSetting : System.Configuration.ApplicationSettingsBase
        {

            /// <summary>
            /// Synchronized wraps the single shared instance so its settings can be read and
            /// written from several threads.
            /// </summary>
            private static GarteNorDataGridViewSetting _defaultInstace = (GarteNorDataGridViewSetting)System.Configuration.ApplicationSettingsBase.Synchronized(new GarteNorDataGridViewSetting());

            public static GarteNorDataGridViewSetting Default
            {
                get
                {
                    return _defaultInstace;
                }
            }

            [UserScopedSettingAttribute, global::System.Configuration.DefaultSettingValueAttribute(""), global::System.Configuration.SettingsSerializeAsAttribute(global::System.Configuration.SettingsSerializeAs.Binary)]

            public Dictionary<string, List<ColumnOrderItem>> ColumnOrder
            {
                get
                {
                    // The as cast yields null when nothing is stored or the stored value is
                    // another type, so callers must handle null.
                    return this["ColumnOrder"] as Dictionary<string, List<ColumnOrderItem>>;
                }
                set
                {
                    this["ColumnOrder"] = value;
                }
            }
        }
    }


    [Serializable]
    public sealed class ColumnOrderItem
    {
        private int _displayIndex;
        public int _width;
        public bool _visible;
        public int _columnIndex;
        public int DisplayIndex { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public int ColumnIndex { get; set; }
        public string Name { get; set; }
        public int ColumnOrderItemDisplayIndex
        {
            get
            {
                return _displayIndex;
            }
            set
            {
                _displayIndex = value;
            }
        }
        /// <summary>
        /// Orders items by ColumnOrderItemDisplayIndex, which is backed by _displayIndex. An item
        /// at 2 returns a negative value against one at 5, and a null other throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(ColumnOrderItem other)
        {
            return ColumnOrderItemDisplayIndex.CompareTo(other.ColumnOrderItemDisplayIndex);
        }
    }
}
