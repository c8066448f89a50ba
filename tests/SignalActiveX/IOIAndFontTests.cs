/*
 * Feeds IOI messages and signal-scan settings into the grid controls and checks what the grids
 * show. Each test hosts a grid in a form and acts on the shared SignalsManager singleton. The font
 * tests run inside WithBraraVo, which points the program at the test folder and swaps in a copy of
 * mad.xml for the test's duration. OnDialog opens the grid's font and colour dialog from its menu,
 * lets a test act on it, then closes it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SignalActiveX;
using Zenronex;
using Xunit;

namespace Tests.SignalActiveX
{
    /// <summary>
    /// Every class in this collection touches the SignalsManager singleton, so xUnit runs them one
    /// after another rather than in parallel.
    /// </summary>
    [Collection("SignalsManager")]
    public class IOIAndFontTests
    {
        [Fact]
        public void ImbalancesSplitBySignBeforeTheCloseAndOpenIndicatorsAfterIt()
        {
            // The grid is built without a FormID, so it needs no config entry from the manager.
            var grid = new ZIOIGrid();
            using (Form form = GridHost.Show(grid))
            {
                // The IOI feed's messages: type 1 imbalances, type 2 open indicators.
                SignalsManager.Instance.OnIOIInfoReceived(new StringArrEventArgs(new[] { "1", "UPP", "5000", "0.5", "15:30:00" }));
                SignalsManager.Instance.OnIOIInfoReceived(new StringArrEventArgs(new[] { "1", "DWN", "-3000", "0.2", "15:30:00" }));
                SignalsManager.Instance.OnIOIInfoReceived(new StringArrEventArgs(new[] { "2", "OPN", "10.5", "10.4", "10.0", "09:20:00" }));
                // The three messages go in before any assertion, so the grid has both kinds of
                // data whichever mode the clock selects.
                GridHost.Pump();

                // lvImbalance1 and lvImbalance2 are the grid's two list views; only lvImbalance1
                // is checked for position.
                DataGridView up = GridHost.Grid(grid, "lvImbalance1"), down = GridHost.Grid(grid, "lvImbalance2");
                // The first grid fills the left (in open-indicator mode the only) column.
                Assert.True(up.Width > 0 && up.Left < grid.Width / 2, up.Bounds.ToString());
                // The grid's mode depends on the Eastern wall clock, so the test reads the same
                // clock and picks the matching expectation. For example, at 15:38:59 the OPN row
                // is expected, and from 15:39:00 on the UPP and DWN rows are.
                TimeSpan eastern = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time").TimeOfDay;
                if (eastern < new TimeSpan(15, 39, 0))
                {
                    // Before the switch time the grid is not in imbalance mode, and the first grid
                    // lists only the type 2 row.
                    Assert.False(grid.XImbalance);
                    Assert.Equal(new[] { "OPN" }, GridHost.Column(up, "Symbol"));
                }
                else
                {
                    // From the switch time on, the positive imbalance (5000) goes to the first
                    // grid and the negative one (-3000) goes to the second.
                    Assert.True(grid.XImbalance);
                    Assert.Equal(new[] { "UPP" }, GridHost.Column(up, "Symbol"));
                    Assert.Equal(new[] { "DWN" }, GridHost.Column(down, "Symbol"));
                }
            }
        }

        [Fact]
        public void GridsTakeTheirFontAndColoursFromBraraVo()
        {
            WithBraraVo(() =>
            {
                // The filter grid needs a config created by the manager; passing its id as FormID
                // ties the grid to that config.
                var grid = new ZFilterActiveX { FormID = SignalsManager.Instance.AddNewFilterConfig(false) };
                using (Form form = GridHost.Show(grid))
                {
                    DataGridView lv = GridHost.Grid(grid, "lvFilters");
                    // Masking with 0xFFFFFF drops the alpha byte, so only the RGB part of the
                    // header colour is compared.
                    Assert.Equal(0x191970, lv.ColumnHeadersDefaultCellStyle.BackColor.ToArgb() & 0xFFFFFF);

                    // The menu opens BraraVo's dialog for this grid.
                    string title = null;
                    OnDialog(grid, dialog => title = dialog.Text);
                    // title is still null if no dialog of that type ever opened, so this checks
                    // that the menu reached the dialog.
                    Assert.NotNull(title);
                }
            });
        }

        /// <summary>
        /// The signal-scan grid's dialog shows its own section with every entry, and Apply
        /// recolours the grid with the value changed there.
        /// </summary>
        [Fact]
        public void TheSignalScanDialogShowsItsSectionAndApplyRecoloursTheGrid()
        {
            WithBraraVo(() =>
            {
                var grid = new ZSignalActiveX { FormID = SignalsManager.Instance.AddNewSignalsConfig() };
                using (Form form = GridHost.Show(grid))
                {
                    DataGridView lv = GridHost.Grid(grid, "lvSignal");
                    // Black is the row colour before the dialog changes anything, which makes the
                    // later Navy check meaningful.
                    Assert.Equal(Color.Black.ToArgb(), lv.RowsDefaultCellStyle.BackColor.ToArgb());
                    string section = null;
                    int entries = 0;
                    OnDialog(grid, dialog =>
                    {
                        section = GridHost.Field<ComboBox>(dialog, "cboSection").Text;
                        object propGrid = GridHost.Field<object>(dialog, "propGrid");
                        // The dialog's property grid is reached by reflection: its Item property
                        // is read as a plain IList of entries, and each entry exposes Name and
                        // Value properties.
                        IList items = (IList)propGrid.GetType().GetProperty("Item").GetValue(propGrid);
                        entries = items.Count;
                        // First throws if no entry is named "Row BackColor", which fails the test
                        // as well.
                        object rowBack = items.Cast<object>().First(i => (string)i.GetType().GetProperty("Name").GetValue(i) == "Row BackColor");
                        rowBack.GetType().GetProperty("Value").SetValue(rowBack, Color.Navy);
                        // Apply is clicked while the dialog is still open; OnDialog closes the
                        // dialog only after this callback returns.
                        GridHost.Field<Button>(dialog, "BTN_Apply").PerformClick();
                    });
                    Assert.Equal("Signal Scan", section);
                    // The dialog is expected to list ten entries in the Signal Scan section.
                    Assert.Equal(10, entries);
                    Assert.Equal(Color.Navy.ToArgb(), lv.RowsDefaultCellStyle.BackColor.ToArgb());
                }
            });
        }

        /// <summary>Opens the grid's font and colour dialog from its menu, runs use on it and closes it.</summary>
        static void OnDialog(Control grid, Action<Form> use)
        {
            // The timer ticks on the UI thread. Its ticks can fire only while PerformClick below
            // is still running, that is, inside the message loop of the dialog it opens.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The dialog's type is matched by name only. LastOrDefault picks the most recently
                // opened form of that type.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "BraraVoPropDialog");
                if (dialog == null) return;
                // Stopping the timer before calling use keeps later ticks from running use a
                // second time on the same dialog.
                timer.Stop();
                use(dialog);
                dialog.Close();
            };
            timer.Start();
            GridHost.Field<ToolStripMenuItem>(grid, "tsmFontColor").PerformClick();
            // By the time PerformClick returns, the dialog has closed, so the timer is no longer
            // needed.
            timer.Dispose();
        }

        /// <summary>
        /// Runs test as the program has BraraVo: the DLL beside it, the shipped settings (mad.xml)
        /// in the data folder, where the file that was there is put back afterwards.
        /// </summary>
        static void WithBraraVo(Action test)
        {
            GridHost.Pump();   // its first use sets a run folder without BraraVo
            // The current run folder is kept so that the finally block can restore it.
            string run = Zenronex.Data.UserInfo.RunDirectory;
            string mad = Path.Combine(SignalsManager.Instance.CommAppData.ToString(), "mad.xml");
            // saved is null when no mad.xml existed before the test. In that case the finally
            // block deletes the copy instead of rewriting a file.
            string saved = File.Exists(mad) ? File.ReadAllText(mad) : null;
            try
            {
                Zenronex.Data.UserInfo.RunDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // The copy overwrites any existing mad.xml; its earlier contents are already held
                // in saved.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mad.xml"), mad, true);
                test();
            }
            finally
            {
                // The restore runs even when the test throws, so later tests see the folder and
                // file as they were.
                Zenronex.Data.UserInfo.RunDirectory = run;
                if (saved == null) File.Delete(mad); else File.WriteAllText(mad, saved);
            }
        }
    }
}
