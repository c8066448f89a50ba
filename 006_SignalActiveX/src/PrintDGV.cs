using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace SignalActiveX
{
    /// <summary>
    /// "Print / Export Data" of a grid: a print preview of its visible columns in display order
    /// and its rows, as many pages as they need, from which the user prints.
    /// </summary>
    public static class PrintDGV
    {
        public static void Print_DataGridView(DataGridView dgv, DataTable dt, string appPath)
        {
            using (PrintDocument document = CreateDocument(dgv))
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = document;
                preview.Text = "Print Preview";
                preview.ShowDialog();
            }
        }

        /// <summary>A document that prints the grid's cells as they stand when printing starts.</summary>
        internal static PrintDocument CreateDocument(DataGridView dgv)
        {
            PrintDocument document = new PrintDocument();
            document.DocumentName = dgv.Name;
            List<DataGridViewColumn> columns = null;
            int nextRow = 0;
            Font font = new Font("Microsoft Sans Serif", 8F);
            Font headerFont = new Font(font, FontStyle.Bold);

            document.BeginPrint += (s, e) =>
            {
                columns = dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
                nextRow = 0;
            };
            document.PrintPage += (s, e) =>
            {
                Rectangle bounds = e.MarginBounds;
                int total = Math.Max(1, columns.Sum(c => c.Width));
                float rowHeight = font.GetHeight(e.Graphics) + 4;
                float y = bounds.Top;

                float x = bounds.Left;
                foreach (DataGridViewColumn column in columns)
                {
                    float w = bounds.Width * column.Width / (float)total;
                    e.Graphics.DrawString(column.HeaderText, headerFont, Brushes.Black, new RectangleF(x, y, w, rowHeight));
                    x += w;
                }
                y += rowHeight;
                e.Graphics.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);

                while (nextRow < dgv.Rows.Count && y + rowHeight <= bounds.Bottom)
                {
                    DataGridViewRow row = dgv.Rows[nextRow++];
                    if (row.IsNewRow) continue;
                    x = bounds.Left;
                    foreach (DataGridViewColumn column in columns)
                    {
                        float w = bounds.Width * column.Width / (float)total;
                        object value = row.Cells[column.Index].FormattedValue;
                        e.Graphics.DrawString(Convert.ToString(value), font, Brushes.Black, new RectangleF(x, y, w, rowHeight));
                        x += w;
                    }
                    y += rowHeight;
                }
                e.HasMorePages = nextRow < dgv.Rows.Count;
            };
            return document;
        }
    }
}
