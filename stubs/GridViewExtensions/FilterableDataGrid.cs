// Stand-in for GridViewExtensions (not served): only the members that 006's ZMOCImbalanceGrid
// uses. A DataGridView with a row of filter boxes above its columns, made by the filter
// factory; the filled boxes become the Filter of the grid's BindingSource, after which
// AfterFiltersChanged is raised. Under Mono, whose DataGridView raises DataBindingComplete only
// when it is first bound, the embedded grid raises it after each change of its list, as .NET does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GridViewExtensions.GridFilterFactories;
using GridViewExtensions.GridFilters;

namespace GridViewExtensions
{
    public class FilterableDataGrid : UserControl
    {
        private readonly DataGridView _grid = new BoundGrid();
        private readonly Panel _filterRow = new Panel { Dock = DockStyle.Top, Height = 22 };
        private readonly Dictionary<DataGridViewColumn, TextGridFilter> _filters = new Dictionary<DataGridViewColumn, TextGridFilter>();

        public event EventHandler AfterFiltersChanged;

        public FilterableDataGrid()
        {
            _grid.Dock = DockStyle.Fill;
            Controls.Add(_grid);
            Controls.Add(_filterRow);
            _grid.ColumnAdded += (s, e) => RebuildFilters();
            _grid.ColumnRemoved += (s, e) => RebuildFilters();
            _grid.ColumnWidthChanged += (s, e) => LayoutFilters();
            _grid.ColumnDisplayIndexChanged += (s, e) => LayoutFilters();
            _grid.ColumnStateChanged += (s, e) => LayoutFilters();
            _grid.Scroll += (s, e) => LayoutFilters();
            _grid.SizeChanged += (s, e) => LayoutFilters();
        }

        public DataGridView EmbeddedDataGridView { get { return _grid; } }

        public object DataSource
        {
            get { return _grid.DataSource; }
            set { _grid.DataSource = value; }
        }

        public DefaultGridFilterFactory FilterFactory { get; set; } = new DefaultGridFilterFactory();

        private class BoundGrid : DataGridView
        {
            private static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;
            private IBindingList _list;

            protected override void OnDataSourceChanged(EventArgs e)
            {
                base.OnDataSourceChanged(e);
                if (_list != null) _list.ListChanged -= list_ListChanged;
                _list = OnMono ? DataSource as IBindingList : null;
                if (_list != null) _list.ListChanged += list_ListChanged;
            }

            private void list_ListChanged(object sender, ListChangedEventArgs e)
            {
                OnDataBindingComplete(new DataGridViewBindingCompleteEventArgs(e.ListChangedType));
            }
        }

        private void RebuildFilters()
        {
            foreach (var f in _filters.Values)
                f.Dispose();
            _filters.Clear();
            foreach (DataGridViewColumn column in _grid.Columns)
            {
                var filter = FilterFactory.CreateGridFilter(column);
                if (filter == null) continue;
                filter.TextChanged += (s, e) => ApplyFilters();
                _filters.Add(column, filter);
                _filterRow.Controls.Add(filter);
            }
            LayoutFilters();
        }

        private void LayoutFilters()
        {
            foreach (var pair in _filters)
            {
                var rect = pair.Key.Index < 0 || !pair.Key.Visible ? System.Drawing.Rectangle.Empty
                    : _grid.GetColumnDisplayRectangle(pair.Key.Index, false);
                pair.Value.Visible = rect.Width > 0;
                pair.Value.SetBounds(rect.X, 0, rect.Width, _filterRow.Height);
            }
        }

        /// <summary>Sets the BindingSource's Filter from the filled boxes and raises AfterFiltersChanged.</summary>
        private void ApplyFilters()
        {
            var source = _grid.DataSource as BindingSource;
            if (source == null) return;
            var parts = _filters.Select(p => p.Value.GetFilter(p.Key.DataPropertyName)).Where(f => f != null).ToArray();
            source.Filter = parts.Length == 0 ? null : String.Join(" AND ", parts);
            AfterFiltersChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace GridViewExtensions.GridFilters
{
    /// <summary>A text box that keeps the rows whose column value contains its text.</summary>
    public class TextGridFilter : TextBox
    {
        public string GetFilter(string property)
        {
            if (String.IsNullOrEmpty(Text) || String.IsNullOrEmpty(property)) return null;
            string text = Text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            return String.Format("Convert([{0}], 'System.String') LIKE '*{1}*'", property, text);
        }
    }
}

namespace GridViewExtensions.GridFilterFactories
{
    public class DefaultGridFilterFactory
    {
        public bool CreateDistinctGridFilters { get; set; }
        public Type DefaultGridFilterType { get; set; } = typeof(TextGridFilter);
        public bool DefaultShowDateInBetweenOperator { get; set; }
        public bool DefaultShowNumericInBetweenOperator { get; set; }
        public bool HandleEnumerationTypes { get; set; }
        public int MaximumDistinctValues { get; set; }

        /// <summary>A filter of DefaultGridFilterType for a bound column; none for unbound ones.</summary>
        public TextGridFilter CreateGridFilter(DataGridViewColumn column)
        {
            if (String.IsNullOrEmpty(column.DataPropertyName)) return null;
            return (TextGridFilter)Activator.CreateInstance(DefaultGridFilterType);
        }
    }
}
