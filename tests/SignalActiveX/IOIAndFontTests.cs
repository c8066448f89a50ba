using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SignalActiveX;
using Zenronex;
using Xunit;

namespace Tests.SignalActiveX
{
    [Collection("SignalsManager")]
    public class IOIAndFontTests
    {
        [Fact]
        public void ImbalancesSplitBySignBeforeTheCloseAndOpenIndicatorsAfterIt()
        {
            var grid = new ZIOIGrid();
            using (Form form = GridHost.Show(grid))
            {
                // The IOI feed's messages: type 1 imbalances, type 2 open indicators.
                SignalsManager.Instance.OnIOIInfoReceived(new StringArrEventArgs(new[] { "1", "UPP", "5000", "0.5", "15:30:00" }));
                SignalsManager.Instance.OnIOIInfoReceived(new StringArrEventArgs(new[] { "1", "DWN", "-3000", "0.2", "15:30:00" }));
                SignalsManager.Instance.OnIOIInfoReceived(new StringArrEventArgs(new[] { "2", "OPN", "10.5", "10.4", "10.0", "09:20:00" }));
                GridHost.Pump();

                DataGridView up = GridHost.Grid(grid, "lvImbalance1"), down = GridHost.Grid(grid, "lvImbalance2");
                TimeSpan eastern = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time").TimeOfDay;
                if (eastern < new TimeSpan(15, 39, 0))
                {
                    Assert.False(grid.XImbalance);
                    Assert.Equal(new[] { "OPN" }, GridHost.Column(up, "Symbol"));
                }
                else
                {
                    Assert.True(grid.XImbalance);
                    Assert.Equal(new[] { "UPP" }, GridHost.Column(up, "Symbol"));
                    Assert.Equal(new[] { "DWN" }, GridHost.Column(down, "Symbol"));
                }
            }
        }

        [Fact]
        public void GridsTakeTheirFontAndColoursFromBraraVo()
        {
            string run = Zenronex.Data.UserInfo.RunDirectory;
            string data = SignalsManager.Instance.CommAppData.ToString();
            string mad = Path.Combine(data, "mad.xml");
            bool hadMad = File.Exists(mad);
            try
            {
                // As the program has them: BraraVo.dll beside it, its settings in the data folder.
                Zenronex.Data.UserInfo.RunDirectory = AppDomain.CurrentDomain.BaseDirectory;
                if (!hadMad) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mad.xml"), mad);
                var grid = new ZFilterActiveX { FormID = SignalsManager.Instance.AddNewFilterConfig(false) };
                using (Form form = GridHost.Show(grid))
                {
                    DataGridView lv = GridHost.Grid(grid, "lvFilters");
                    Assert.Equal(0x191970, lv.ColumnHeadersDefaultCellStyle.BackColor.ToArgb() & 0xFFFFFF);

                    // The menu opens BraraVo's dialog for this grid.
                    string title = null;
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "BraraVoPropDialog");
                        if (dialog == null) return;
                        timer.Stop();
                        title = dialog.Text;
                        dialog.Close();
                    };
                    timer.Start();
                    GridHost.Field<ToolStripMenuItem>(grid, "tsmFontColor").PerformClick();
                    timer.Dispose();
                    Assert.NotNull(title);
                }
            }
            finally
            {
                Zenronex.Data.UserInfo.RunDirectory = run;
                if (!hadMad) File.Delete(mad);
            }
        }
    }
}
