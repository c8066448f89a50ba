/*
 * The constructor lays out one labeled text box per condition in a two-column table and puts
 * Cancel and OK in a bottom bar. OK calls BuildFilter, which collects one clause per filled box
 * through AddMinimum, adds the side clause for _type and joins them. The joined text is then
 * written to the grid's BindingSource. A number that cannot be parsed stops OK before the filter
 * changes and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GridViewExtensions;

namespace SignalActiveX.Controls
{
    /// <summary>
    /// Filter dialog of one MOC imbalance grid: a symbol, and minimums of net imbalance, % of ADV
    /// and $ value. OK sets the filter of the grid's BindingSource to those conditions and the
    /// grid's side condition (BUY grid: Side other than SELL, SELL grid: SELL, DRIP grid: none);
    /// with every box empty only the side condition is left.
    /// </summary>
    public class MOCFilterSettings : Form
    {
        public enum FilterType { BUY, SELL, DRIP }

        private readonly FilterableDataGrid _grid;
        private readonly FilterType _type;
        private readonly TextBox txtSymbol = new TextBox { Name = "txtSymbol" };
        private readonly TextBox txtMinImbalance = new TextBox { Name = "txtMinImbalance" };
        private readonly TextBox txtMinADV = new TextBox { Name = "txtMinADV" };
        private readonly TextBox txtMinValue = new TextBox { Name = "txtMinValue" };

        public MOCFilterSettings(FilterableDataGrid grid, FilterType type)
        {
            _grid = grid;
            _type = type;
            Text = type + " Filter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            ForeColor = Color.White;

            var table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, Padding = new Padding(8) };
            AddRow(table, "Symbol", txtSymbol);
            AddRow(table, "Min Net Imbalance", txtMinImbalance);
            AddRow(table, "Min % by ADV", txtMinADV);
            AddRow(table, "Min $ Value", txtMinValue);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            // Cancel closes the dialog through its DialogResult and leaves the grid's filter as it
            // was.
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, ForeColor = Color.Black, BackColor = Color.Silver };
            var btnOK = new Button { Name = "btnOK", Text = "OK", ForeColor = Color.Black, BackColor = Color.Silver };
            btnOK.Click += btnOK_Click;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            Controls.Add(table);
            Controls.Add(buttons);
            ClientSize = new Size(300, 170);
        }

        private static void AddRow(TableLayoutPanel table, string label, TextBox box)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            box.Width = 120;
            table.Controls.Add(box);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid's DataSource must be a BindingSource. Any other source throws
                // InvalidCastException, which is not caught here.
                var source = (BindingSource)_grid.DataSource;
                source.Filter = BuildFilter();
                DialogResult = DialogResult.OK;
            }
            catch (FormatException)
            {
                MessageBox.Show(this, "Please enter numbers for the minimum values.", Text);
            }
        }

        /// <summary>The BindingSource filter for the boxes' values and this grid's side.</summary>
        internal string BuildFilter()
        {
            var parts = new List<string>();
            if (txtSymbol.Text.Trim().Length > 0)
                parts.Add(String.Format("Symbol = '{0}'", txtSymbol.Text.Trim().ToUpper().Replace("'", "''")));
            AddMinimum(parts, "[Net Imbalance]", txtMinImbalance.Text);
            AddMinimum(parts, "[% by ADV]", txtMinADV.Text);
            AddMinimum(parts, "[$ Value]", txtMinValue.Text);
            if (_type == FilterType.BUY)
                parts.Add("Side <> 'SELL'");
            else if (_type == FilterType.SELL)
                parts.Add("Side = 'SELL'");
            // For example, symbol abc and min imbalance 5000 on a BUY grid give Symbol = 'ABC' AND
            // [Net Imbalance] >= 5000 AND Side <> 'SELL'. A DRIP grid with every box empty gives
            // an empty string, which removes the filter.
            return String.Join(" AND ", parts.ToArray());
        }

        private static void AddMinimum(List<string> parts, string column, string text)
        {
            if (text.Trim().Length == 0) return;
            // Parsed in the user's culture, so a comma decimal separator works where that culture
            // uses one. Text that is not a number throws FormatException.
            double value = Double.Parse(text.Trim(), CultureInfo.CurrentCulture);
            // Written in the invariant culture so the filter expression always uses a dot: 1,5
            // typed in such a culture becomes >= 1.5.
            parts.Add(String.Format(CultureInfo.InvariantCulture, "{0} >= {1}", column, value));
        }
    }
}
