// Stand-in for the DataGridViewAutoFilter column types (not served): only the members that
// 006's ZMOCImbalanceGrid calls. A click on the column's header lists the column's distinct
// values; picking one filters the grid's BindingSource on it, "(All)" removes the filter.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DataGridViewAutoFilter
{
    public class DataGridViewAutoFilterTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewAutoFilterTextBoxColumn()
        {
            HeaderCell = new DataGridViewAutoFilterColumnHeaderCell();
        }

        /// <summary>Removes the filter of the grid's BindingSource.</summary>
        public static void RemoveFilter(DataGridView dataGridView)
        {
            var source = dataGridView.DataSource as BindingSource;
            if (source != null)
                source.RemoveFilter();
        }
    }

    public class DataGridViewAutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>"n of m records" while the grid's BindingSource is filtered, else empty.</summary>
        public static string GetFilterStatus(DataGridView dataGridView)
        {
            var source = dataGridView.DataSource as BindingSource;
            if (source == null || String.IsNullOrEmpty(source.Filter))
                return String.Empty;
            var view = source.List as DataView;
            int total = view != null ? view.Table.Rows.Count : source.Count;
            return String.Format("{0} of {1} records", source.Count, total);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            var source = DataGridView == null ? null : DataGridView.DataSource as BindingSource;
            var property = OwningColumn == null ? null : OwningColumn.DataPropertyName;
            if (source == null || String.IsNullOrEmpty(property) || e.Button != MouseButtons.Left)
                return;

            var values = new SortedSet<string>();
            foreach (object item in source.List)
            {
                var row = item as DataRowView;
                if (row != null && row[property] != DBNull.Value)
                    values.Add(Convert.ToString(row[property]));
            }
            var menu = new ContextMenuStrip();
            var grid = DataGridView;
            menu.Items.Add("(All)", null, (s, a) => DataGridViewAutoFilterTextBoxColumn.RemoveFilter(grid));
            foreach (string value in values)
            {
                string v = value;
                menu.Items.Add(v, null, (s, a) =>
                    source.Filter = String.Format("[{0}] = '{1}'", property, v.Replace("'", "''")));
            }
            var cell = grid.GetCellDisplayRectangle(ColumnIndex, -1, false);
            menu.Show(grid, cell.Left, cell.Bottom);
        }
    }
}
