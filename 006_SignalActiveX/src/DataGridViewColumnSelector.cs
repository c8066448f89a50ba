using System;
using System.Windows.Forms;

namespace SignalActiveX
{
    /// <summary>
    /// Right-clicking a column header of the grid opens a list of its columns with a check box
    /// each; unchecking one hides that column, checking shows it. Each change is saved through
    /// SignalsManager as the column layout of the grid's form and kind.
    /// </summary>
    public class DataGridViewColumnSelector
    {
        private readonly DataGridView _grid;
        private readonly CheckedListBox _list = new CheckedListBox();
        private readonly ToolStripDropDown _popup = new ToolStripDropDown();

        public int FormID { get; set; }
        public SignalsManager.FormType FormType { get; set; }
        public int MaxHeight { get; set; } = 300;
        public int Width { get; set; } = 200;

        public DataGridViewColumnSelector(DataGridView grid, int formID, SignalsManager.FormType type)
        {
            _grid = grid;
            FormID = formID;
            FormType = type;

            _list.CheckOnClick = true;
            _list.ItemCheck += list_ItemCheck;
            // TopLeft: Mono re-centres the list in the host's old bounds when the list is resized,
            // which pushed its first row above the popup.
            var host = new ToolStripControlHost(_list) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false, ControlAlign = System.Drawing.ContentAlignment.TopLeft };
            _popup.Padding = Padding.Empty;
            _popup.Items.Add(host);

            // Mono's DataGridView raises CellMouseClick only for body cells; both frameworks raise
            // ColumnHeaderMouseClick for headers.
            _grid.ColumnHeaderMouseClick += grid_ColumnHeaderMouseClick;
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex == -1 && e.ColumnIndex >= 0)
                Show(_grid.PointToClient(Control.MousePosition));
        }

        /// <summary>Opens the column list at the given point of the grid.</summary>
        internal void Show(System.Drawing.Point location)
        {
            _list.ItemCheck -= list_ItemCheck;
            _list.Items.Clear();
            foreach (DataGridViewColumn column in _grid.Columns)
                _list.Items.Add(column.HeaderText, column.Visible);
            _list.ItemCheck += list_ItemCheck;

            int height = Math.Min(MaxHeight, (_list.Items.Count + 1) * _list.ItemHeight + 4);
            _list.Size = new System.Drawing.Size(Width, height);
            _popup.Items[0].Size = _list.Size;
            _popup.Show(_grid, location);
        }

        private void list_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            _grid.Columns[e.Index].Visible = e.NewValue == CheckState.Checked;
            SaveLayout();
        }

        private void SaveLayout()
        {
            SignalsManager sm = SignalsManager.Instance;
            switch (FormType)
            {
                case SignalsManager.FormType.Signal: sm.SaveSignalColOrder(FormID, _grid); break;
                case SignalsManager.FormType.BreakingNews: sm.SaveBreakingNewsColOrder(FormID, _grid); break;
                case SignalsManager.FormType.Filter: sm.SaveListColOrder(FormID, _grid); break;
                case SignalsManager.FormType.GainersLosers: sm.SaveGainersLosersColOrder(FormID, _grid); break;
                case SignalsManager.FormType.SecondGainersLosers: sm.SaveSecondGainersLosersColOrder(FormID, _grid); break;
                case SignalsManager.FormType.News: sm.SaveNewsColOrder(FormID, _grid); break;
                case SignalsManager.FormType.IOI: sm.SaveIOIColOrder(FormID, _grid); break;
                case SignalsManager.FormType.Imbalance: sm.SaveImbalanceColOrder(FormID, _grid); break;
                case SignalsManager.FormType.MadPicks: sm.SaveMadPicksColOrder(FormID, _grid); break;
                case SignalsManager.FormType.MOCImbalance: sm.SaveMOCImbalanceColOrder(FormID, _grid); break;
            }
        }
    }
}
