/*
 * Grid that stores each column's position, visibility and width in user settings, keyed by the
 * grid's Name, when it is disposed. The layout goes through a settings class whose single shared
 * instance holds a dictionary serialized in binary form. When the control is created,
 * SetColumnOrder looks up the stored list for this grid.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;

namespace SignalActiveX
{
    public class gfDataGridView : DataGridView
    {
        private void SetColumnOrder()
        {
            // Returns early when nothing has been saved yet or there is no entry for this grid's
            // Name.
            if (gfDataGridViewSetting.Default.ColumnOrder == null || !gfDataGridViewSetting.Default.ColumnOrder.ContainsKey(this.Name)) return;
            List<ColumnOrderItem> items = gfDataGridViewSetting.Default.ColumnOrder[this.Name];
        }

        private void SaveColumnOrder()
        {
            // Only grids that let users reorder columns save a layout.
            if (AllowUserToOrderColumns)
            {
                List<ColumnOrderItem> columnOrder = new List<ColumnOrderItem>();
                DataGridViewColumnCollection columns = Columns;
                for (int i = 0; i < columns.Count; i++)
                {
                    // ColumnIndex is the column's position in the collection, while DisplayIndex
                    // is where it is shown.
                    ColumnOrderItem item = new ColumnOrderItem { ColumnIndex = i, DisplayIndex = columns[i].DisplayIndex, Visible = columns[i].Visible, Width = columns[i].Width };
                    columnOrder.Add(item);
                }
                if (gfDataGridViewSetting.Default.ColumnOrder == null)
                    gfDataGridViewSetting.Default.ColumnOrder = new Dictionary<string, List<ColumnOrderItem>>();
                // Replaces any earlier entry for this Name, so grids that share a Name overwrite
                // each other's layout.
                gfDataGridViewSetting.Default.ColumnOrder[this.Name] = columnOrder;
                gfDataGridViewSetting.Default.Save();
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SetColumnOrder();
        }

        protected override void Dispose(bool disposing)
        {
            // Saving runs before base.Dispose, so the columns are read while the grid is still
            // intact.
            SaveColumnOrder();
            base.Dispose(disposing);
        }

    }

    internal sealed class gfDataGridViewSetting : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that settings access from several threads is
        /// serialized.
        /// </summary>
        private static gfDataGridViewSetting _defaultInstace = (gfDataGridViewSetting)Synchronized(new gfDataGridViewSetting());

        public static gfDataGridViewSetting Default
        {
            get
            {
                return _defaultInstace;
            }
        }

        [UserScopedSetting(), DefaultSettingValue("")]
        [SettingsSerializeAs(SettingsSerializeAs.Binary)]
        public Dictionary<string, List<ColumnOrderItem>> ColumnOrder
        {
            get
            {
                // Gives null when nothing is stored or the value is not this dictionary type,
                // which is why callers check for null.
                return this["ColumnOrder"] as Dictionary<string, List<ColumnOrderItem>>;
            }
            set
            {
                this["ColumnOrder"] = value;
            }
        }
    }
}
