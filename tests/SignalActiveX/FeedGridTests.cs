/*
 * Publishes messages on SignalsManager's shared channels the way the feeds do, and checks the
 * gainers/losers, imbalance and picks grids that subscribe to them. Each publish is followed by a
 * pump so the grids' handlers run before the assertions. saved restores the data-folder files that
 * the grids' forms write.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SignalActiveX;
using SignalActiveX.Controls;
using SignalActiveX.Data;
using Zenronex.Data;
using ZenroNex.Data.Messages;
using Xunit;

namespace Tests.SignalActiveX
{
    // The grids fed from SignalsManager's channels, as the feeds publish to them.
    [Collection("SignalsManager")]
    public class FeedGridTests : IDisposable
    {
        // A grid's form saves the workspace and settings; they are put back as they were.
        readonly DataFolderFiles saved = new DataFolderFiles();

        public void Dispose()
        {
            saved.Dispose();
        }

        /// <summary>
        /// Change is also used as the percent change; price and volume are fixed.
        /// </summary>
        static void PublishGainer(int form, string symbol, double change)
        {
            SignalsManager.Instance.Channels.FilterChannel.Publish(new FilterMsg
            {
                TYPE = FilterMsg.FilterType.GAINER,
                Form = form,
                ValueGainer = new FilterMsg.Gainer { Symbol = symbol, Change = change, PercentChange = change, Price = 10, Volume = 1000 },
            });
            GridHost.Pump();
        }

        [Fact]
        public void GainersAndLosersOfAFormSplitToItsTwoGridsAndSortLocally()
        {
            int form = SignalsManager.Instance.AddNewFilterConfig(false);
            var gainers = new ZFilterActiveX { FormID = form };
            gainers.XFilterScanDisplay = false;
            // Both grids share the form id, and XSecondGainersLosersGrid makes this one the losers
            // grid.
            var losers = new ZFilterActiveX { FormID = form, XSecondGainersLosersGrid = true };
            using (Form f1 = GridHost.Show(gainers))
            using (Form f2 = GridHost.Show(losers))
            {
                PublishGainer(form, "CAT", 1.5);
                PublishGainer(form, "LOW", -0.5);
                // Neither grid shows a zero change. OTHER belongs to another form and is ignored,
                // so the gainers grid ends with CAT, ACE and BEE, and the losers grid with LOW
                // alone.
                PublishGainer(form, "FLAT", 0);
                PublishGainer(form + 100, "OTHER", 2);
                PublishGainer(form, "ACE", 0.5);
                PublishGainer(form, "BEE", 0.25);

                DataGridView up = GridHost.Grid(gainers, "lvFilters");
                Assert.Equal(new[] { "LOW" }, GridHost.Column(GridHost.Grid(losers, "lvFilters"), "Symbol"));
                Assert.Equal(3, up.Rows.Count);

                // A click on the Symbol header sorts the rows locally, a second click the other way.
                MethodInfo click = typeof(ZFilterActiveX).GetMethod("lvSignal_ColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // Row index -1 addresses the column header.
                var args = new DataGridViewCellMouseEventArgs(up.Columns["Symbol"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                click.Invoke(gainers, new object[] { up, args });
                click.Invoke(gainers, new object[] { up, args });
                // After two clicks the rows are ascending; the third click reverses them.
                Assert.Equal(new[] { "ACE", "BEE", "CAT" }, GridHost.Column(up, "Symbol"));
                click.Invoke(gainers, new object[] { up, args });
                Assert.Equal(new[] { "CAT", "BEE", "ACE" }, GridHost.Column(up, "Symbol"));

                // Without a database there are no hot lists to offer.
                Assert.Empty(GridHost.Field<ToolStripMenuItem>(gainers, "toolStripHotlists").DropDownItems);
            }

            // A scan grid sorted on a later column and then switched to gainers and losers, which
            // have five columns, shows its rows.
            var switched = new ZFilterActiveX { FormID = form + 200, XFilterScanDisplay = true };
            using (Form f3 = GridHost.Show(switched))
            {
                DataGridView grid = GridHost.Grid(switched, "lvFilters");
                MethodInfo click = typeof(ZFilterActiveX).GetMethod("lvSignal_ColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // Column 6 exists only in the scan layout. After the switch to the five-column
                // layout the grid must still show the new row.
                click.Invoke(switched, new object[] { grid, new DataGridViewCellMouseEventArgs(6, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                switched.XFilterScanDisplay = false;
                PublishGainer(form + 200, "DUO", 1);
                Assert.Equal(new[] { "DUO" }, GridHost.Column(grid, "Symbol"));
            }
        }

        static void PublishImbalance(string id, string symbol, string side, int seconds, long imbalance, long paired, long adv, double price)
        {
            SignalsManager.Instance.Channels.MOCImbalanceChannel.Publish(new MOCImbalanceMsg
            {
                Id = id, Symbol = symbol, Side = side, Time = seconds < 0 ? TimeSpan.MinValue : TimeSpan.FromSeconds(seconds),
                Imbalance = imbalance, Paired = paired, ADV = adv, Price = price,
            });
            GridHost.Pump();
        }

        [Fact]
        public void ImbalancesFillTheDripAndLatestTablesWithRatioAdvAndValue()
        {
            var grid = new ZMOCImbalanceGrid();
            using (Form form = GridHost.Show(grid))
            {
                PublishImbalance("1", "AAA", "BUY", 55000, 50000, 200000, 2000000, 10);
                PublishImbalance("2", "BBB", "SELL", 55010, 30000, 0, 0, 20);
                PublishImbalance("3", "AAA", "BUY", 55020, 70000, 140000, 2000000, 10);
                PublishImbalance("3", "AAA", "BUY", 55015, 1, 1, 1, 1);   // an ID already shown, older
                PublishImbalance("4", "CCC", "BUY", -1, 5, 5, 5, 5);      // no time: never shown

                System.Data.DataSet ds = GridHost.Field<MOCImbalanceDS>(grid, "mOCImbalanceDS");
                // IDs 1, 2 and 3 appear once each. The older repeat of ID 3 and the timeless CCC
                // add nothing.
                Assert.Equal(3, ds.Tables["ImbalanceDT"].Rows.Count);
                System.Data.DataRowCollection latest = ds.Tables["LatestImbalanceDT"].Rows;
                var aaa = latest.Find("AAA");
                // ID 3 replaces AAA's latest row: ratio 70000 / 140000 = 0.5, ADV share 70000 /
                // 2000000 = 3.5 %, value 70000 × 10 = 700000.
                Assert.Equal(70000L, aaa["Net Imbalance"]);
                Assert.Equal(0.5f, aaa["Ratio"]);
                Assert.Equal(3.5, aaa["% by ADV"]);
                Assert.Equal(700000.0, aaa["$ Value"]);
                var bbb = latest.Find("BBB");
                // With nothing paired, BBB's ratio is 100; with ADV 0, its share is 0.
                Assert.Equal(100f, bbb["Ratio"]);
                Assert.Equal(0.0, bbb["% by ADV"]);
                Assert.Null(latest.Find("CCC"));

                DataGridView buy = GridHost.Field<GridViewExtensions.FilterableDataGrid>(grid, "fdgvBUY").EmbeddedDataGridView;
                DataGridView sell = GridHost.Field<GridViewExtensions.FilterableDataGrid>(grid, "fdgvSELL").EmbeddedDataGridView;
                Assert.Equal(new[] { "AAA" }, GridHost.Column(buy, "Symbol"));
                Assert.Equal(new[] { "BBB" }, GridHost.Column(sell, "Symbol"));
                // The buy label shows AAA's 700000 value, formatted.
                Assert.Contains("700,000.00", GridHost.Field<Label>(grid, "buyLabel").Text);

                // The BUY filter dialog keeps the side condition with the user's minimum.
                var settings = GridHost.Field<MOCFilterSettings>(grid, "buyFilterSettings_");
                GridHost.Field<TextBox>(settings, "txtMinImbalance").Text = "80000";
                // The minimum combines with the side condition. 80000 is above AAA's 70000, so
                // applying the filter empties the buy grid.
                Assert.Equal("[Net Imbalance] >= 80000 AND Side <> 'SELL'", settings.BuildFilter());
                GridHost.Field<BindingSource>(grid, "buyBindingSource").Filter = settings.BuildFilter();
                GridHost.Pump();
                Assert.Empty(GridHost.Column(buy, "Symbol"));
                GridHost.Field<TextBox>(settings, "txtMinImbalance").Text = "many";
                // A non-numeric minimum makes BuildFilter throw FormatException.
                Assert.Throws<FormatException>(() => settings.BuildFilter());
            }
        }

        static void PublishPick(MadPickMsg.MadPickType type, string message, bool cache = false, bool valid = true)
        {
            SignalsManager.Instance.Channels.MadPicksChannel.Publish(new MadPickMsg { TYPE = type, TIME = "10:15", MESSAGE = message, VALID = valid, CACHE = cache });
            GridHost.Pump();
        }

        [Fact]
        public void PicksShowNewestFirstAndSoundOnlyWhenOnAndNew()
        {
            var grid = new ZMadPicksGrid { FormID = SignalsManager.Instance.AddNewMadPicksConfig() };
            using (Form form = GridHost.Show(grid))
            {
                DataGridView lv = GridHost.Grid(grid, "lvMadPicks");
                // A stream the player has read has been played (or tried to be).
                var sound = new MemoryStream(new byte[64]);
                grid.Player.Stream = sound;

                // A cached, replayed pick is listed but makes no sound.
                PublishPick(MadPickMsg.MadPickType.NewLong, "replayed", cache: true);
                Assert.Equal(0, sound.Position);
                // With SoundOn at 0, a new pick is also silent.
                grid.SoundOn = 0;
                PublishPick(MadPickMsg.MadPickType.NewShort, "quiet");
                Assert.Equal(0, sound.Position);
                // An invalid pick is never listed.
                PublishPick(MadPickMsg.MadPickType.Exit, "not valid", valid: false);
                grid.SoundOn = 1;
                // With SoundOn at 1, a new valid pick plays, which the player shows by advancing
                // the stream.
                PublishPick(MadPickMsg.MadPickType.Exit, "loud");
                // The player reads the stream on a thread of its own.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => sound.Position != 0, 3000));
                // Listed newest first, without the invalid pick.
                Assert.Equal(new[] { "loud", "quiet", "replayed" }, GridHost.Column(lv, "Message"));

                // After a reconnect the day's picks are replayed, so the grid starts again.
                PublishPick(MadPickMsg.MadPickType.Connected, null);
                Assert.Equal(0, lv.Rows.Count);
            }
        }
    }
}
