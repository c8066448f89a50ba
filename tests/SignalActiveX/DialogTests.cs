/*
 * Drives the add-in's WinForms dialogs and its news grid directly: the message box, a grid's print
 * pagination, and the news rows with their premium-source gate. Grids are hosted and pumped
 * through GridHost, and private event handlers are invoked by reflection to act as the user would.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SignalActiveX;
using Zenronex;
using Xunit;

namespace Tests.SignalActiveX
{
    [Collection("SignalsManager")]
    public class DialogTests
    {
        [Fact]
        public void MessageFormShowsTheMessageAndItsButtonClosesIt()
        {
            string shown = null;
            var timer = new Timer { Interval = 50 };
            // Show() is modal and blocks this thread. A 50 ms timer on the same message loop finds
            // the open box, stops itself, reads the text and clicks the button.
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.OfType<MessageForm>().FirstOrDefault();
                if (box == null) return;
                timer.Stop();
                shown = box.Controls.OfType<TextBox>().Single().Text;
                box.Controls.OfType<Button>().Single(b => b.Text == "Reconnect Now").PerformClick();
            };
            timer.Start();
            DialogResult result = MessageForm.Show("Servers are down", "Zenronex", "Reconnect Now");
            timer.Dispose();

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Servers are down", shown);
        }

        [Fact]
        public void PrintPreviewRunsToAsManyPagesAsTheRowsNeed()
        {
            var grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add("Symbol", "Symbol");
            grid.Columns.Add("Hidden", "Hidden");
            grid.Columns["Hidden"].Visible = false;
            for (int i = 0; i < 150; i++)
                grid.Rows.Add("S" + i, "x");
            // 150 rows overflow one page, while the three rows left after trimming fit on one. The
            // hidden column is present in both renders.
            Assert.True(PrintDGV.RenderPages(grid).Count > 1);
            while (grid.Rows.Count > 3)
                grid.Rows.RemoveAt(3);
            Assert.Single(PrintDGV.RenderPages(grid));
        }

        [Fact]
        public void NewsRowsShowHeadlinesAndGatePremiumSources()
        {
            var grid = new ZNewsActiveX();
            using (Form form = GridHost.Show(grid))
            {
                grid.ProcessData(new NewsEntity(new[] { "", "AAA", "2026-12-14 09:30:00", "ER", "PR", "", "AAA beats estimates", "id1" }));
                grid.ProcessData(new NewsEntity(new[] { "", "BBB", "2026-12-14 09:31:00", "RU", "CT", "", "BBB upgraded", "id2" }));
                GridHost.Pump();
                DataGridView lv = GridHost.Grid(grid, "lvNews");
                // Rows are newest first, so BBB, stamped a minute later, is row 0.
                Assert.Equal(new[] { "BBB", "AAA" }, GridHost.Column(lv, "Symbol"));
                Assert.Equal("AAA beats estimates", GridHost.Column(lv, "Description")[1]);
                // The CT-source row shows a description beginning "Upgrade at" instead of its raw
                // headline.
                Assert.StartsWith("Upgrade at", GridHost.Column(lv, "Description")[0]);

                // Double-clicking the premium headline tells the user instead of asking for the story.
                string story = null;
                grid.OnCellContentClick = (symbol, text) => story = text;
                // Row 0 is BBB from the CT source, and its double-click yields a "not subscribed"
                // text through OnCellContentClick.
                typeof(ZNewsActiveX).GetMethod("lvSignal_CellDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { lv, new DataGridViewCellEventArgs(0, 0) });
                Assert.Contains("not subscribed", story);
            }
        }
    }
}
