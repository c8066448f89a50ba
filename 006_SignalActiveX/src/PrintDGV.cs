/*
 * Builds a print preview of a DataGridView and prints it from that preview. Both paths share
 * DrawPage, which lays out the visible columns in display order and as many rows as fit, then
 * returns the next row to draw. RenderPages calls DrawPage onto bitmaps for the preview. Print
 * calls DrawPage onto printer pages, carrying the row counter from one PrintPage event to the
 * next.
 */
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
    /// "Print / Export Data" of a grid: a preview of its visible columns, in display order, and
    /// of its rows, on as many letter-size pages as they need, with a button that prints them.
    /// The pages are drawn by the preview itself, so it shows with no printer installed.
    /// </summary>
    public static class PrintDGV
    {
        /// <summary>
        /// The bitmaps use the same numbers as pixels, so the preview draws one pixel per hundredth
        /// of an inch.
        /// </summary>
        private static readonly Size PageSize = new Size(850, 1100);   // hundredths of an inch
        private static readonly Font CellFont = new Font("Microsoft Sans Serif", 8F);
        private static readonly Font HeaderFont = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold);

        public static void Print_DataGridView(DataGridView dgv, DataTable dt, string appPath)
        {
            // The pages are rendered before the form is built, because every PictureBox needs its
            // finished bitmap.
            List<Bitmap> pages = RenderPages(dgv);
            using (Form preview = new Form { Text = "Print Preview", Size = new Size(700, 800), StartPosition = FormStartPosition.CenterScreen })
            {
                var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
                foreach (Bitmap page in pages)
                    panel.Controls.Add(new PictureBox { Image = page, Size = page.Size, Margin = new Padding(10) });
                var btnPrint = new Button { Text = "Print", Dock = DockStyle.Top };
                // Printing does not use the preview bitmaps: the grid is laid out again on the
                // printer's own margin bounds.
                btnPrint.Click += (s, e) => Print(dgv, preview);
                preview.Controls.Add(panel);
                preview.Controls.Add(btnPrint);
                preview.ShowDialog();
            }
            // The bitmaps are disposed only after the dialog has closed, when no PictureBox is
            // left showing them.
            foreach (Bitmap page in pages)
                page.Dispose();
        }

        /// <summary>The grid's pages as images, one per page.</summary>
        internal static List<Bitmap> RenderPages(DataGridView dgv)
        {
            var pages = new List<Bitmap>();
            List<DataGridViewColumn> columns = VisibleColumns(dgv);
            // A 50-unit margin on every side gives a 750 × 1000 drawing area at (50, 50).
            Rectangle margins = new Rectangle(50, 50, PageSize.Width - 100, PageSize.Height - 100);
            int nextRow = 0;
            // The do-while always makes at least one page, so an empty grid still previews a
            // header-only page.
            do
            {
                Bitmap page = new Bitmap(PageSize.Width, PageSize.Height);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    nextRow = DrawPage(g, margins, dgv, columns, nextRow);
                }
                pages.Add(page);
            } while (nextRow < dgv.Rows.Count);
            return pages;
        }

        private static void Print(DataGridView dgv, IWin32Window owner)
        {
            using (PrintDocument document = new PrintDocument { DocumentName = dgv.Name })
            {
                List<DataGridViewColumn> columns = VisibleColumns(dgv);
                int nextRow = 0;
                // The counter is shared with the PrintPage handler, so it is reset at the start of
                // each print job.
                document.BeginPrint += (s, e) => nextRow = 0;
                document.PrintPage += (s, e) =>
                {
                    nextRow = DrawPage(e.Graphics, e.MarginBounds, dgv, columns, nextRow);
                    // The printer keeps raising PrintPage until this becomes false, and each call
                    // resumes at nextRow.
                    e.HasMorePages = nextRow < dgv.Rows.Count;
                };
                try
                {
                    document.Print();
                }
                catch (InvalidPrinterException ex)
                {
                    MessageBox.Show(owner, ex.Message, "Print");
                }
            }
        }

        private static List<DataGridViewColumn> VisibleColumns(DataGridView dgv)
        {
            // DisplayIndex ordering matches the column order on screen, which can differ from the
            // order of the Columns collection.
            return dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
        }

        /// <summary>
        /// Draws the header and as many rows from firstRow as fit in bounds, the columns sharing
        /// the width as they share it on screen; returns the first row not drawn.
        /// </summary>
        private static int DrawPage(Graphics g, Rectangle bounds, DataGridView dgv, List<DataGridViewColumn> columns, int firstRow)
        {
            // Math.Max keeps the divisor at least 1 when there are no visible columns.
            float total = Math.Max(1, columns.Sum(c => c.Width));
            // 4 units of padding are added to the font height for every header and data row.
            float rowHeight = CellFont.GetHeight(g) + 4;
            float y = bounds.Top;
            float x = bounds.Left;
            foreach (DataGridViewColumn column in columns)
            {
                // Each column gets its screen share of the page width. For example, screen widths
                // 100 and 300 on a 750-wide area give 187.5 and 562.5.
                float w = bounds.Width * column.Width / total;
                g.DrawString(column.HeaderText, HeaderFont, Brushes.Black, new RectangleF(x, y, w, rowHeight));
                x += w;
            }
            y += rowHeight;
            g.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);

            int row = firstRow;
            // A row is drawn only if its bottom edge stays inside bounds, so a partly fitting row
            // moves to the next page.
            for (; row < dgv.Rows.Count && y + rowHeight <= bounds.Bottom; row++)
            {
                x = bounds.Left;
                foreach (DataGridViewColumn column in columns)
                {
                    float w = bounds.Width * column.Width / total;
                    // Cells are looked up by the column's Index, not its DisplayIndex.
                    // Convert.ToString turns a null formatted value into an empty string.
                    g.DrawString(Convert.ToString(dgv.Rows[row].Cells[column.Index].FormattedValue), CellFont, Brushes.Black, new RectangleF(x, y, w, rowHeight));
                    x += w;
                }
                y += rowHeight;
            }
            return row;
        }
    }
}
