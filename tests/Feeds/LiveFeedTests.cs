using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SignalActiveX;
using Xunit;
using Zenronex;
using Zenronex.Data;
using static Tests.StandInProcess;

namespace Tests.Feeds
{
    /// <summary>
    /// SignalsManager's connections to the servers' stand-in (run as a process), from its own
    /// connect calls to rows in the grids, with the settings file of this machine.
    /// </summary>
    [Collection("SignalsManager")]
    public class LiveFeedTests : IDisposable
    {
        readonly SignalsManager sm = SignalsManager.Instance;
        readonly string data = SignalsManager.Instance.CommAppData.ToString();
        readonly DataFolderFiles saved = new DataFolderFiles();
        readonly List<IDisposable> open = new List<IDisposable>();
        readonly string runDirectory = UserInfo.RunDirectory;
        readonly string run = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "FeedsRun")).FullName;

        public LiveFeedTests()
        {
            // SignalTask's LoadOther ends in Console.Read(), which must not wait for a terminal.
            Console.SetIn(new StringReader(""));
            UserInfo.ProgramRunning = true;
            // The grids run without BraraVo.dll (its settings would ask with a message box).
            UserInfo.RunDirectory = run;
            ZenronexUser.Instance.FreeUser = true;
            ZenronexUser.Instance.ActiveXUser = false;
            ZenronexUser.Instance.FreeFullUser = false;
            sm.AppClosing = false;
            sm.AllowConnect = true;
            sm.UseBackupIP = false;
            Set(sm, "iTimesTriedConnect", 0);
        }

        public void Dispose()
        {
            SignalTask signals = (SignalTask)Get(sm, "_signalTask");
            FilterTask filters = (FilterTask)Get(sm, "_filterTask");
            // No logout here: its confirmation would show a message box in the next test. The
            // stand-ins stop, which ends the connections (see below).
            sm.AppClosing = true;
            Set(sm, "_signalTask", null);
            Set(sm, "_filterTask", null);
            if (signals != null) signals.Kill();
            if (filters != null) filters.Kill();
            if (sm.NEWS_CLIENT != null) sm.NEWS_CLIENT.KillConnection();
            Set(sm, "_newsClient", null);
            sm.CloseIOIConnection();
            // The keep-alive thread ends when it wakes and sees another program instance; the
            // next test starts its own.
            UserInfo.ProgramInstance++;
            Set(sm, "_keepAliveThread", null);
            open.Reverse();
            // The windows close as the program closes them: each grid leaves SignalsManager.
            open.ForEach(d => { if (d is Form) ((Form)d).Close(); d.Dispose(); });
            // A stand-in's end reaches the clients still connected as a disconnect, whose reconnect
            // (3 s later) finds the program closing; the next test starts after it.
            Thread.Sleep(500);
            WaitFor(() => !(bool)Get(sm, "Reconnecting"));
            saved.Dispose();
            Set(sm, "ZenronexConfig", SettingsFrm.ReadSettingsFromConfig(data));
            sm.AppClosing = false;
            UserInfo.RunDirectory = runDirectory;
        }

        StandInProcess StandIn()
        {
            StandInProcess s = new StandInProcess();
            open.Add(s);
            return s;
        }

        T Show<T>(T grid) where T : Control
        {
            Form form = new Form { Width = 800, Height = 400 };
            grid.Dock = DockStyle.Fill;
            form.Controls.Add(grid);
            form.Show();
            Application.DoEvents();
            open.Add(form);
            return grid;
        }

        static string[] Column(Control control, string grid, string column)
        {
            DataGridView view = (DataGridView)Get(control, grid);
            return view.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        /// <summary>A signal-scan form with its grid open, asking the server for the signal IDs.</summary>
        ZSignalActiveX SignalForm(params int[] signalIDs)
        {
            int formID = sm.AddNewSignalsConfig();
            ZSignalActiveX grid = Show(new ZSignalActiveX { FormID = formID });
            sm.ResetSendConfig(formID);
            sm.setNewConfig(formID, string.Concat(signalIDs.Select(id => "&0:" + id + "=0")), "");
            return grid;
        }

        static string[] Symbols(ZSignalActiveX grid)
        {
            return Column(grid, "lvSignal", "Symbol").OrderBy(s => s).ToArray();
        }

        [Fact]
        public void FreeUserScansGetTheirSignalsWithKeepAliveAndLogout()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            ZSignalActiveX a = SignalForm(1, 2);
            ZSignalActiveX b = SignalForm(229);

            Assert.True(WaitFor(() => Symbols(a).Length >= 2 && Symbols(b).Length >= 1));
            Assert.Equal(new[] { "AAPL", "MSFT" }, Symbols(a).Distinct());
            Assert.Equal(new[] { "XOM" }, Symbols(b).Distinct());
            // The second form's connect sends the scans of both.
            Assert.Equal(1, server.Count(string.Format("&{0}:1=0&{0}:2=0&{1}:229=0 ", a.FormID, b.FormID)));
            Assert.True(WaitFor(() => server.Count("/KEEPALIVE?uid=") > 0, 8000), "no keep-alive");

            // The server confirms the logout; no message is shown for it.
            Assert.Empty(Messages(() =>
            {
                sm.LogoutUser();
                Assert.True(WaitFor(() => server.Count("/LOGOUT?uid=") > 0, 3000));
                WaitFor(() => false, 500);
            }));
        }

        /// <summary>
        /// A breaking-news grid sends the news scan: of the default signals, only the stand-in's
        /// records with news reach it, with their news time and source.
        /// </summary>
        [Fact]
        public void BreakingNewsGridsGetOnlySignalsWithNewsAndTheirNews()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            int formID = sm.AddNewSignalsConfig();
            sm.SetSignalScan(formID, false);
            ZSignalActiveX grid = Show(new ZSignalActiveX { FormID = formID, XSignalScanDisplay = false });
            sm.RestartSignalScan(formID);

            Assert.True(WaitFor(() => Symbols(grid).Length >= 2, 15000));
            WaitFor(() => false, 1000);
            Assert.Equal(new[] { "AAPL", "IBM" }, Symbols(grid));
            Assert.Equal(new[] { "FW", "BW" }, Column(grid, "lvSignal", "NewsSource"));
            Assert.DoesNotContain("", Column(grid, "lvSignal", "LastNews"));
        }

        static bool MarketClosed()
        {
            TimeSpan eastern = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time").TimeOfDay;
            return eastern < new TimeSpan(7, 0, 0) || eastern > new TimeSpan(20, 0, 0);
        }

        [Fact]
        public void LoginWithTheSettingsCredentialsIsAnsweredAsUnpaidAndSendsTheScans()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            ZenronexUser.Instance.FreeUser = false;
            int formID = sm.AddNewSignalsConfig();
            ZSignalActiveX grid = Show(new ZSignalActiveX { FormID = formID });

            sm.LoginUser(sm.GetUserName(), sm.GetPassword(), false);
            // The login's Connected status sends the open scans (the default scan here).
            Assert.True(WaitFor(() => Symbols(grid).Contains("AAPL")));
            Assert.Equal(1, server.Count("/start?version=17&userName=demo&password="));
            Assert.Equal(1, server.Count(string.Format("&{0}:1=0", formID)));
            Assert.DoesNotContain(Zenronex.Data.UserPermissions.Perms.Level2, ZenronexUser.Instance.UserInfo.UserPerms);
        }

        [Fact]
        public void ReconnectAsksTheLocateServiceForThePushFilterAndNewsServers()
        {
            StandInProcess server = StandIn();
            string down = FreePort(1).ToString();
            UseSettings(server.Port, "ZenronexPort", down, "BackupPort", down, "FilterServerPort", down, "NewsPort", down, "EcnServerIP", "none");
            // The scan is set up without connecting.
            sm.AllowConnect = false;
            ZSignalActiveX grid = SignalForm(5);
            sm.AllowConnect = true;

            List<string> shown = Messages(() => sm.GetNewZenronexIPs());
            Assert.Contains("There seems to be a problem connecting to our servers.  Please Retry", shown);
            Assert.Equal(1, server.Count("/Locate?server=all"));
            foreach (string port in new[] { "ZenronexPort", "BackupPort", "FilterServerPort", "NewsPort" })
                Assert.Equal(server.Port.ToString(), Config(port));
            Assert.Equal("127.0.0.1", Config("EcnServerIP"));
            Assert.True(WaitFor(() => Symbols(grid).Contains("IBM")));
            Assert.False(sm.NEWS_CLIENT.CouldNotConnect);
        }

        [Fact]
        public void ALocateServiceThatNeverRepliesLeavesTheServersAsTheyWere()
        {
            using (ZenronexTests.Loopback locate = new ZenronexTests.Loopback(request => null))
            {
                global::SignalActiveX.Data.ZenronexConfig config = new global::SignalActiveX.Data.ZenronexConfig { LocateIP = "127.0.0.1", LocatePort = locate.Port };
                Thread init = new Thread(config.Init) { IsBackground = true };
                init.Start();
                Assert.True(locate.WaitForRequest("/Locate?server=all"));
                Assert.True(init.Join(20000));
                Assert.Equal("5010", config.ZenronexPort);
            }
        }

        [Fact]
        public void AfterThePushServerDropsTheConnectionTheNextConnectRetriesOnTheBackup()
        {
            StandInProcess primary = StandIn(), backup = StandIn();
            UseSettings(primary.Port, "BackupPort", backup.Port.ToString());
            ZSignalActiveX a = SignalForm(1);
            Assert.True(WaitFor(() => Symbols(a).Contains("AAPL")));

            primary.Dispose();
            ZSignalActiveX b = null;
            List<string> shown = Messages(() => b = SignalForm(229));
            if (MarketClosed())
            {
                Assert.Equal(new[] { "The U.S. stock market is currently closed. Please log back in between 7am and 8pm EST. Thank You." }, shown);
                return;
            }
            Assert.Empty(shown);
            Assert.True(sm.UseBackupIP);
            Assert.True(WaitFor(() => Symbols(b).Contains("XOM")));
            Assert.Equal(1, backup.Count("/DEMODEMO"));
        }

        [Fact]
        public void ALoginThatFailsOnBothServersTellsTheMarketIsClosedOrLooksForNewServers()
        {
            // Every server, the locate service too, is where nothing listens.
            UseSettings(FreePort(1));
            ZenronexUser.Instance.FreeUser = false;
            // A list scan's two failed connects count in the same attempts as the login's.
            int formID = sm.AddNewFilterConfig(false);
            Messages(() => { sm.setNewFilterConfig(formID, "&1003=40", "", true, false); sm.setNewFilterConfig(formID, "&1003=40", "", true, false); });
            List<string> shown = Messages(() => sm.LoginUser("demo", "", false));

            // The time-zone stand-in gives Eastern time; the Windows API stand-in finds the
            // network up, so in market hours the client looks for new servers.
            if (MarketClosed())
                Assert.Equal(new[] { "The U.S. stock market is currently closed. Please log back in between 7am and 8pm EST. Thank You." }, shown);
            else
                Assert.Equal("There seems to be a problem connecting to our servers.  Please Retry", shown.First());
            Assert.True((bool)((SignalTask)Get(sm, "_signalTask")).CouldNotConnect);
        }

        [Fact]
        public void ListScanRowsFollowTheConfigAndSortAndAutoRefreshUntilStopped()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            int formID = sm.AddNewFilterConfig(false);
            ZFilterActiveX grid = Show(new ZFilterActiveX { FormID = formID });
            sm.SetFilterFormGainersLosers(formID, false);
            sm.SetFilterSortColOrder(formID, "LastPrice", "DESC", false, false);
            sm.setNewFilterConfig(formID, "&1003=40&1004=130", "", true, false);
            // The newest row goes on top, so the server's descending order shows ascending.
            Assert.True(WaitFor(() => Column(grid, "lvFilters", "Symbol").SequenceEqual(new[] { "INTC", "XOM", "GE" })));

            sm.SetFilterSortColOrder(formID, "LastPrice", "ASC", false, false);
            sm.setNewFilterConfig(formID, "&1003=10&1004=50", "", true, false);
            Assert.True(WaitFor(() => Column(grid, "lvFilters", "Symbol").SequenceEqual(new[] { "INTC", "F" })));

            sm.SetFilterAutoRefresh(formID, true, false);
            Assert.True(WaitFor(() => server.Count("/AutoRefreshfilter?") >= 2, 5000));
            sm.StopFilterScan(formID);
            Assert.True(WaitFor(() => server.Count("/stopfilter?") == 2, 3000));
            Thread.Sleep(500);
            int refreshes = server.Count("/AutoRefreshfilter?");
            WaitFor(() => false, 1200);
            Assert.Equal(refreshes, server.Count("/AutoRefreshfilter?"));
        }

        [Fact]
        public void GainersGoToTheFirstGridAndLosersToTheSecondWithTheFormsOptions()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            int formID = sm.AddNewFilterConfig(false);
            ZFilterActiveX gainers = Show(new ZFilterActiveX { FormID = formID });
            ZFilterActiveX losers = Show(new ZFilterActiveX { FormID = formID, XSecondGainersLosersGrid = true });
            sm.SetFilterFormGainersLosers(formID, true);
            // NYSE only, at least 5,000,000 shares and $10.
            sm.SetGainersLosersSettings(formID, true, false, 5000000, 10);

            sm.Connect2FilterServer(formID);
            Assert.True(WaitFor(() => Column(gainers, "lvFilters", "Symbol").Length == 2 && Column(losers, "lvFilters", "Symbol").Length == 1));
            Assert.Equal(new[] { "F", "GE" }, Column(gainers, "lvFilters", "Symbol").OrderBy(x => x));
            Assert.Equal(new[] { "XOM" }, Column(losers, "lvFilters", "Symbol"));
            Assert.Equal(1, server.Count(string.Format("&formid={0}&TOP=20&NYSE=1&MINVOL=5000000&MINPRICE=10 ", formID)));
        }

        [Fact]
        public void NewsStreamsToTheStreamingGridAndAQueryAndItsStoryAreAnswered()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            ZNewsActiveX streaming = Show(new ZNewsActiveX { FormID = sm.AddNewNewsConfig(), XStreamingNews = true });
            ZNewsActiveX query = Show(new ZNewsActiveX { FormID = sm.AddNewNewsConfig(), XStreamingNews = false });
            List<string> stories = new List<string>();
            // As the news window routes the lines: streaming news, query results, stories.
            Action<StringArrEventArgs> route = e =>
            {
                foreach (string line in e.stringArray.Where(l => l.Length > 0))
                {
                    string[] f = line.Split('|');
                    if (f[0] == "News") streaming.ProcessData(new NewsEntity(f));
                    else if (f[0] == "NewsResult") query.ProcessData(new NewsEntity(f));
                    else if (f[0] == "StoryResult") lock (stories) stories.Add(line);
                }
            };
            sm.OnNewsInfo += route;
            try
            {
                sm.Connect2NewsServer(false);
                Assert.True(WaitFor(() => Column(streaming, "lvNews", "Symbol").Length == 5));
                sm.NEWS_CLIENT.SendQueryNews("AAPL", new DateTime(2026, 12, 14), new DateTime(2026, 12, 14));
                Assert.True(WaitFor(() => Column(query, "lvNews", "Symbol").Length == 2));

                // A double-click on the first story's row asks for its text.
                int row = Array.IndexOf(Column(query, "lvNews", "ResourceID"), "N1001");
                typeof(ZNewsActiveX).GetMethod("lvSignal_CellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(query, new object[] { null, new DataGridViewCellEventArgs(0, row) });
                Assert.True(WaitFor(() => { lock (stories) return stories.Count == 1; }));
                Assert.Contains("Apple reported revenue above estimates.", stories[0]);
            }
            finally { sm.OnNewsInfo -= route; }
        }

        [Fact]
        public void ImbalanceFeedStreamsIntoTheIOIGrid()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            ZIOIGrid grid = Show(new ZIOIGrid());
            // As the IOI window connects: on a thread of its own, which returns once the feed answers.
            Thread connect = new Thread(sm.ConnectIOI) { IsBackground = true };
            connect.Start();
            Assert.True(WaitFor(() => !connect.IsAlive, 8000), "ConnectIOI did not return");

            TimeSpan eastern = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time").TimeOfDay;
            if (eastern < new TimeSpan(15, 39, 0))
                Assert.True(WaitFor(() => Column(grid, "lvImbalance1", "Symbol").OrderBy(x => x).SequenceEqual(new[] { "GE", "SPY" })));
            else
            {
                Assert.True(WaitFor(() => Column(grid, "lvImbalance2", "Symbol").Length == 2));
                Assert.Equal(new[] { "IBM" }, Column(grid, "lvImbalance1", "Symbol"));
            }
            Assert.Equal(1, server.Count("/ImbalanceRequest?userName=demo&password="));
        }

        /// <summary>Runs a program with its arguments and waits for it to end well.</summary>
        static void Run(string program, string arguments)
        {
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(program, arguments) { UseShellExecute = false }))
                Assert.True(p.WaitForExit(30000) && p.ExitCode == 0, program + " " + arguments + " failed");
        }

        /// <summary>The publisher's stand-in appends the records to the day's Redis lists and publishes them to the exchanges.</summary>
        static void Publish(params string[] records)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, records);
            Run("mono", string.Format("\"{0}\" \"{1}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeedPublisher.exe"), file));
            File.Delete(file);
        }

        [Fact]
        public void MadPicksAndImbalancesReplayTheDaysRedisListThenFollowTheExchange()
        {
            UseSettings(FreePort(1));
            // Records of this run only: the day's lists keep what earlier runs published.
            string run = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            Publish("moc|" + run + "1|BUY|15:50:00|R" + run + "|120000|250000|4100000|131.25", "madpick|" + run + "1|NewLong|09:45:12|replayed " + run);
            ZMOCImbalanceGrid moc = Show(new ZMOCImbalanceGrid());
            ZMadPicksGrid picks = Show(new ZMadPicksGrid { FormID = sm.AddNewMadPicksConfig() });
            System.Data.DataTable latest = ((System.Data.DataSet)Get(moc, "mOCImbalanceDS")).Tables["LatestImbalanceDT"];
            sm.ConnectMOCImbalance();
            sm.ConnectMadPicks();
            try
            {
                Assert.True(WaitFor(() => latest.Rows.Find("R" + run) != null && Column(picks, "lvMadPicks", "Message").Contains("replayed " + run)));

                // Live records come through the exchanges once the subscriptions stand; they are
                // published again until then.
                bool live = false;
                for (int i = 0; i < 5 && !live; i++)
                {
                    Publish("moc|" + run + "2|SELL|15:50:10|L" + run + "|88000|310000|12500000|59.80", "madpick|" + run + "2|Exit|11:30:05|live " + run);
                    live = WaitFor(() => latest.Rows.Find("L" + run) != null && Column(picks, "lvMadPicks", "Message").Contains("live " + run), 3000);
                }
                Assert.True(live);
                Assert.Equal("SELL", latest.Rows.Find("L" + run)["Side"]);

                // A dropped connection: after two minutes with no delivery the socket subscribes
                // again and the grid starts over from the day's list, so a row shown before the
                // drop is gone and the list is back.
                typeof(ZMadPicksGrid).GetMethod("ProcessData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(picks,
                    new object[] { null, new MadPickMsg { VALID = true, TYPE = MadPickMsg.MadPickType.NewLong, TIME = "12:00", MESSAGE = "before the drop " + run } });
                Assert.Contains("before the drop " + run, Column(picks, "lvMadPicks", "Message"));
                Run("bash", "\"" + Path.Combine(Root, "stubs", "services.sh") + "\" drop");
                Assert.True(WaitFor(() => !Column(picks, "lvMadPicks", "Message").Contains("before the drop " + run)
                    && Column(picks, "lvMadPicks", "Message").Contains("replayed " + run), 140000));
            }
            finally
            {
                sm.MOCImbalanceSocket.Disconnect();
                sm.MadPicksSocket.Disconnect();
            }
        }

        [Fact]
        public void MadPicksEmailSubscriptionReachesTheServerWithTheAddress()
        {
            StandInProcess server = StandIn();
            UseSettings(server.Port);
            sm.ConnectMadPicks();
            string email = null;
            using (frmMadPickEmail dialog = new frmMadPickEmail())
            {
                dialog.Show();
                dialog.Controls.OfType<TextBox>().First().Text = "trader@mail.example";
                ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                email = dialog.Email;
            }
            try
            {
                Assert.True(sm.MadPicksSocket.EmailSubscribe(email));
                Assert.True(WaitFor(() => File.ReadAllText(server.Requests).Contains("email=trader@mail.example")));
            }
            finally { sm.MadPicksSocket.Disconnect(); }
        }
    }
}
