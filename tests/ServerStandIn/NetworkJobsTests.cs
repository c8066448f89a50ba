using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Retlang.Channels;
using Retlang.Core;
using Retlang.Fibers;
using Xunit;
using Zenronex;
using Zenronex.Data;
using ZenroNex.Data.Messages;

namespace Tests.ServerStandIn
{
    /// <summary>The servers' stand-in (stubs/ServerStandIn) on 127.0.0.1, serving its data files.</summary>
    public class StandIn : IDisposable
    {
        /// <summary>
        /// Base port for the text protocol; the tests also connect to Port + 1 for the binary mode
        /// and to Port + 2 for the pull API.
        /// </summary>
        public readonly int Port;
        readonly global::ServerStandIn.Server server;

        public StandIn()
        {
            Port = StandInProcess.FreePort(3);
            // The data folder is found two levels above the test assembly's folder, so moving the
            // build output breaks every test that relies on these files.
            string data = Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "..", "..", "stubs", "ServerStandIn", "data");
            server = new global::ServerStandIn.Server(Port, new Dictionary<string, string>
            {
                { "signals", Path.Combine(data, "signals.txt") }, { "quotes", Path.Combine(data, "quotes.csv") },
                { "news", Path.Combine(data, "news.txt") }, { "imbalances", Path.Combine(data, "imbalances.txt") }
            }, 20, 400);
            // The server must be started before any client is built, because the client
            // constructors connect at once and would otherwise report CouldNotConnect.
            server.Start();
            // SignalTask's LoadOther ends in Console.Read(), which must not wait for a terminal.
            Console.SetIn(new StringReader(""));
        }

        /// <summary>
        /// Only the server is stopped; the empty Console input set above stays in place for the
        /// rest of the process.
        /// </summary>
        public void Dispose() { server.Stop(); }

        /// <summary>
        /// Polls the condition every 50 ms until it holds or ms milliseconds have passed, and
        /// returns silently either way, so callers must assert afterwards; with 3000 ms that is
        /// about 60 polls.
        /// </summary>
        public static void WaitFor(Func<bool> done, int ms = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
                Thread.Sleep(50);
        }
    }

    /// <summary>
    /// Binding the collection to StandIn makes xUnit create one instance, pass it to each class
    /// constructor that asks for it, dispose it after the last test, and run the classes in this
    /// collection one after another.
    /// </summary>
    [CollectionDefinition("ServerStandIn")]
    public class StandInCollection : ICollectionFixture<StandIn> { }

    [Collection("ServerStandIn")]
    public class SignalJobsTests : IDisposable
    {
        readonly StandIn standIn;
        /// <summary>
        /// Every task that is started is kept here so that Dispose can kill it, even when an
        /// assertion fails midway.
        /// </summary>
        readonly List<SignalTask> tasks = new List<SignalTask>();
        /// <summary>
        /// Holds "form:symbol:signalID" strings added from Completed on task threads, which is why
        /// every access locks the list.
        /// </summary>
        readonly List<string> received = new List<string>();
        /// <summary>
        /// Collects each login status the tasks report, in arrival order.
        /// </summary>
        readonly List<ConnectionStatus> statuses = new List<ConnectionStatus>();

        // Each test is a start of its own, with a stand-in of its own: the stand-in pushes a
        // record to a form's scan once in a start.
        public SignalJobsTests()
        {
            standIn = new StandIn();
            // As the program runs: the timer tasks stop at once unless it runs.
            UserInfo.ProgramRunning = true;
            // Each test starts as a free, non-ActiveX user with no UID, so a UID that is set
            // afterwards can only have come from the login.
            ZenronexUser.Instance.FreeUser = true;
            ZenronexUser.Instance.ActiveXUser = false;
            ZenronexUser.Instance.UID = "";
        }

        // A task left running would drain the shared signal queue for the next test.
        public void Dispose() { tasks.ForEach(t => t.Kill()); standIn.Dispose(); }

        SignalTask Start(string config, string host = "127.0.0.1", int offset = 0, string userName = "")
        {
            SignalTask task = new SignalTask(0.1, 5, 0, SignalAction.Login, new object[] { config, true }, host,
                (standIn.Port + offset).ToString(), userName, "", new FormChannels());
            // Each result is an object array whose first element is an ArrayList of
            // SignalEntityEx. A signal for form 0, symbol AAPL and ID 1 becomes "0:AAPL:1".
            task.Completed += (sender, e) =>
            {
                lock (received)
                    foreach (SignalEntityEx s in (ArrayList)((object[])e.Result)[0])
                        received.Add(s.FormID + ":" + s.Symbol + ":" + s.SignalID);
            };
            task.OnLoginReceivedHandle += e => { lock (statuses) statuses.Add(e.connectionInfo.connectionStatus); };
            task.Start();
            tasks.Add(task);
            return task;
        }

        [Fact]
        public void FreeLoginPushesTheConfiguredSignalsToEachFormThroughItsLocalFilters()
        {
            // Form 1 keeps only signals above $150 (a local filter).
            SignalTask task = Start("&0:1=0&0:229=0&1:1=0&1:229=0&1:" + Consts.SignalPriceUp + "=150");
            // After three records arrive, the extra 300 ms gives any unexpected fourth record time
            // to arrive, so the exact comparison below would catch it.
            StandIn.WaitFor(() => { lock (received) return received.Count >= 3; });
            Thread.Sleep(300);
            task.Kill();

            Assert.False(task.CouldNotConnect);
            Assert.NotEqual("", ZenronexUser.Instance.UID);
            // Forms 0 and 1 both ask for signals 1 and 229. Form 1's $150 floor drops XOM 229
            // while AAPL 1 passes, so four candidates become three, compared in sorted order.
            Assert.Equal(new[] { "0:AAPL:1", "0:XOM:229", "1:AAPL:1" }, received.OrderBy(x => x));
        }

        [Fact]
        public void SymbolListUploadAndNewConfigNarrowTheFeed()
        {
            SignalTask task = Start("&0:1=0");
            // The first record confirms that the session is live before the list is uploaded.
            StandIn.WaitFor(() => { lock (received) return received.Count >= 1; });
            SymbolLists lists = new SymbolLists();
            SymbolList list = new SymbolList("mine");
            list.Symbols = "IBM,GE";
            lists.AddList(list);
            // Uploading the list first lets the new config refer to it by its SymbolID.
            task.SendSymbolLists(lists);
            // Clearing here keeps only the records that the narrowed config produces.
            lock (received) received.Clear();

            // Form 2 asks for signals 5, 219 and 229, restricted by key 10001 to the uploaded list
            // of IBM and GE; only IBM 5 and GE 219 match.
            task.SendConfig("&2:5=0&2:219=0&2:229=0&2:10001=" + list.SymbolID);
            StandIn.WaitFor(() => { lock (received) return received.Count >= 2; });
            Thread.Sleep(300);
            task.Kill();

            Assert.Equal(new[] { "2:GE:219", "2:IBM:5" }, received.OrderBy(x => x));
        }

        [Fact]
        public void KeepAliveOfAStaleUidIsForcedOutAndLogoutIsConfirmed()
        {
            SignalTask task = Start("&0:1=0");
            StandIn.WaitFor(() => { lock (received) return received.Count >= 1; });
            // A keepalive that carries the real UID must not force a logout.
            task.SendKeepAlive();
            Thread.Sleep(300);
            Assert.DoesNotContain(ConnectionStatus.ForceLogout, statuses);

            string uid = ZenronexUser.Instance.UID;
            // A UID the server did not issue makes the next keepalive stale, which the server
            // answers with ForceLogout.
            ZenronexUser.Instance.UID = "stale";
            task.SendKeepAlive();
            StandIn.WaitFor(() => { lock (statuses) return statuses.Contains(ConnectionStatus.ForceLogout); }, 3000);
            Assert.Contains(ConnectionStatus.ForceLogout, statuses);

            // The real UID is put back before logging out, so that the server confirms the logout
            // with Logout.
            ZenronexUser.Instance.UID = uid;
            task.LogoutClient();
            StandIn.WaitFor(() => { lock (statuses) return statuses.Contains(ConnectionStatus.Logout); }, 3000);
            task.Kill();
            Assert.Contains(ConnectionStatus.Logout, statuses);
        }

        [Fact]
        public void NamedLoginThenSendConfigReceivesTheSignalsAndAnEmptyNameFails()
        {
            // A named login sends no config at start; signals come only after SendConfig, so the
            // test waits for SignalServerLoginSucceed first.
            ZenronexUser.Instance.FreeUser = false;
            SignalTask task = Start("", "127.0.0.1", 0, "alice");
            StandIn.WaitFor(() => { lock (statuses) return statuses.Contains(ConnectionStatus.SignalServerLoginSucceed); }, 3000);
            task.SendConfig("&4:2=0&4:3=0");
            StandIn.WaitFor(() => { lock (received) return received.Count >= 2; });
            Thread.Sleep(300);
            Assert.Equal(new[] { "4:F:3", "4:MSFT:2" }, received.OrderBy(x => x));

            statuses.Clear();
            // This second task, with an empty user name, is also registered in tasks, so Dispose
            // kills it.
            Start("", "127.0.0.1", 0, "");
            StandIn.WaitFor(() => { lock (statuses) return statuses.Contains(ConnectionStatus.LoginFailed); }, 3000);
            ZenronexUser.Instance.FreeUser = true;
            Assert.Contains(ConnectionStatus.LoginFailed, statuses);
        }

        [Fact]
        public void BinaryModeLogsInAndPublishesTheSignalsToTheChannel()
        {
            FormChannels channels = new FormChannels();
            List<SignalMsg.Signal> published = new List<SignalMsg.Signal>();
            // A FormFiber over a fresh Control; subscribing on producer threads runs the handler
            // on the publishing thread, hence the lock on published.
            FormFiber fiber = new FormFiber(new Control(), new DefaultExecutor());
            fiber.Start();
            channels.SignalChannel.SubscribeOnProducerThreads(
                new ChannelSubscription<SignalMsg.Signal>(fiber, s => { lock (published) published.Add(s); }));

            SignalTask task = new SignalTask(0.1, 5, 0, SignalAction.Login, new object[] { "&0:1=0&0:229=0", true },
                "BIN-127.0.0.1", (standIn.Port + 1).ToString(), "", "", channels);
            task.Start();
            tasks.Add(task);
            StandIn.WaitFor(() => { lock (published) return published.Count >= 2; });
            Thread.Sleep(300);
            task.Kill();

            Assert.False(task.CouldNotConnect);
            Assert.StartsWith("demo", ZenronexUser.Instance.UserName);
            // Publication order is checked as is, with no sorting.
            Assert.Equal(new[] { "AAPL:1:191.75", "XOM:229:98.95" }, published.Select(s => s.Symbol + ":" + s.Id + ":" + s.Price));
        }

        [Fact]
        public void ClientsReportCouldNotConnectWhereNothingListens()
        {
            // No server is started on this port, so every connect attempt is refused.
            string port = StandInProcess.FreePort(1).ToString();
            SignalTask signals = null;
            FilterTask filter = null;
            NewsServerClient news = null;
            // The client constructors connect synchronously, so they run on a background thread.
            // If a connect hangs, the bounded Join fails the test instead of blocking the run.
            Thread connecting = new Thread(() =>
            {
                signals = new SignalTask(0.1, 5, 0, SignalAction.Login, new object[] { "&0:1=0", true },
                    "127.0.0.1", port, "", "", new FormChannels());
                filter = new FilterTask(0.1, 5, 0, FilterAction.Login, new object[] { "", true },
                    "127.0.0.1", port, "", "", 1, "Symbol", "ASC", false, new FormChannels());
                news = new NewsServerClient("127.0.0.1", port);
            }) { IsBackground = true };
            connecting.Start();

            Assert.True(connecting.Join(10000), "a client did not return from connecting");
            Assert.True(signals.CouldNotConnect);
            Assert.True(filter.CouldNotConnect);
            Assert.True(news.CouldNotConnect);
        }
    }

    [Collection("ServerStandIn")]
    public class FilterJobsTests : IDisposable
    {
        readonly StandIn standIn;
        readonly List<FilterTask> tasks = new List<FilterTask>();
        readonly List<List<FilterData>> batches = new List<List<FilterData>>();

        public FilterJobsTests(StandIn s)
        {
            standIn = s;
            // As the program runs: the timer tasks stop at once unless it runs.
            UserInfo.ProgramRunning = true;
            ZenronexUser.Instance.FreeUser = true;
            ZenronexUser.Instance.ActiveXUser = false;
            // FilterQueue is static, so rows that earlier tasks left queued are cleared under its
            // lock before this test's tasks read from it.
            lock (FilterTask.FilterQueue) FilterTask.FilterQueue.Clear();
        }

        public void Dispose() { tasks.ForEach(t => t.Kill()); }

        FilterTask Watch(FilterTask task)
        {
            // Each completion adds one batch: the first element of the result, cast to FilterData.
            task.Completed += (sender, e) =>
            {
                lock (batches)
                    batches.Add(((ArrayList)((object[])e.Result)[0]).Cast<FilterData>().ToList());
            };
            task.Start();
            tasks.Add(task);
            return task;
        }

        /// <summary>
        /// Flattens all batches in arrival order, taken under the same lock as the writers.
        /// </summary>
        List<FilterData> Rows()
        {
            lock (batches) return batches.SelectMany(b => b).ToList();
        }

        [Fact]
        public void ListScanReturnsTheRowsThatMeetTheConfigSortedForItsForm()
        {
            // Last price from $40 to $130, sorted by last price, descending.
            FilterTask task = Watch(new FilterTask(0.1, 5, 0, FilterAction.Login, new object[] { "&1003=40&1004=130", true },
                "127.0.0.1", standIn.Port.ToString(), "", "", 7, "LastPrice", "DESC", false, new FormChannels()));
            // Four rows are expected: a ClearForm marker followed by three matching symbols.
            StandIn.WaitFor(() => Rows().Count >= 4);
            task.Kill();

            List<FilterData> rows = Rows();
            // The first row is the marker that tells form 7 to empty itself before the new rows
            // arrive.
            Assert.True(rows[0].ClearForm);
            Assert.Equal(new[] { "GE", "XOM", "INTC" }, rows.Skip(1).Select(r => r.m_symbol));
            Assert.All(rows, r => Assert.Equal(7, r.m_FormID));
            // XOM is the second symbol, at index 2 after the marker, and carries its last price
            // from the data file.
            Assert.Equal(98.95, rows[2].m_lastprice);
        }

        [Fact]
        public void GainersAndLosersFollowTheExchangeVolumeAndPriceOptions()
        {
            // This overload asks for gainers and losers for form 3; the two flags and two strings
            // are the exchange, volume and price options.
            FilterTask task = Watch(new FilterTask(0.1, 5, 0, FilterAction.Login, new object[] { "", true },
                "127.0.0.1", standIn.Port.ToString(), "", "", 3, true, false, "5000000", "10", new FormChannels()));
            StandIn.WaitFor(() => Rows().Count >= 4);
            task.Kill();

            // With the markers dropped, gainers are the rows whose net change is positive and
            // losers those whose net change is negative.
            List<FilterData> rows = Rows().Where(r => !r.ClearForm).ToList();
            Assert.Equal(new[] { "F", "GE" }, rows.Where(r => r.m_netchange > 0).Select(r => r.m_symbol));
            Assert.Equal(new[] { "XOM" }, rows.Where(r => r.m_netchange < 0).Select(r => r.m_symbol));
        }

        [Fact]
        public void AutoRefreshResendsWhenTheServerAsksUntilTheFilterIsStopped()
        {
            // The trailing true turns on auto refresh for form 5, and the config restricts the
            // scan to IBM.
            FilterTask task = Watch(new FilterTask(0.1, 5, 0, FilterAction.Login, new object[] { "&10001=IBM", true },
                "127.0.0.1", standIn.Port.ToString(), "", "", 5, "Symbol", "ASC", true, new FormChannels()));
            // A second IBM row can only come from a resend after the server asked for one.
            StandIn.WaitFor(() => Rows().Count(r => r.m_symbol == "IBM") >= 2, 5000);
            Assert.True(Rows().Count(r => r.m_symbol == "IBM") >= 2);

            task.StopFilter(5);
            // The first pause lets any batch already in flight land before counting; the longer
            // second pause without growth shows that no resend followed.
            Thread.Sleep(600);
            int count = Rows().Count;
            Thread.Sleep(1200);
            task.Kill();
            Assert.Equal(count, Rows().Count);
        }
    }

    [Collection("ServerStandIn")]
    public class NewsAndPullJobsTests
    {
        readonly StandIn standIn;

        public NewsAndPullJobsTests(StandIn s) { standIn = s; }

        [Fact]
        public void NewsClientLogsInQueriesNewsForASymbolAndDatesAndAStory()
        {
            List<string> lines = new List<string>();
            // The constructor connects and logs in; the handler collects every line of each reply.
            NewsServerClient news = new NewsServerClient("127.0.0.1", standIn.Port.ToString());
            news.OnStringArrRecieved += e => { lock (lines) lines.AddRange(e.stringArray); };
            news.SendQueryNews("AAPL", new DateTime(2026, 12, 14), new DateTime(2026, 12, 14));
            // The test waits for two results for the query and also for a news line about another
            // symbol, which the server pushes on the same session.
            StandIn.WaitFor(() => { lock (lines) return lines.Count(l => l.StartsWith("NewsResult|")) >= 2 && lines.Any(l => l.StartsWith("News|TSLA|")); });
            news.SendQueryStory("AAPL", "N1002");
            StandIn.WaitFor(() => { lock (lines) return lines.Any(l => l.StartsWith("StoryResult|")); });
            news.KillConnection();

            Assert.False(news.CouldNotConnect);
            // Each NewsResult line splits on '|' into the fields that NewsEntity takes.
            NewsEntity[] results = lines.Where(l => l.StartsWith("NewsResult|")).Select(l => new NewsEntity(l.Split('|'))).ToArray();
            Assert.Equal(new[] { "N1001", "N1002" }, results.Select(n => n.ResourceID));
            Assert.Contains(lines, l => l.StartsWith("News|TSLA|"));
            // Field 3 of the story reply holds the story text.
            string[] story = lines.First(l => l.StartsWith("StoryResult|")).Split('|');
            Assert.StartsWith("A regional broker upgraded Apple", story[3]);
        }

        [Fact]
        public void PullApiReadsTheServerFromTheIniLogsInAndFiltersSignalsLocally()
        {
            // The run folder holds the description and news-tag files that the login loads (the
            // news tags are read from the run folder's path with the file name appended, so it
            // ends in a separator), and app.ini names the pull server.
            string runDirectory = UserInfo.RunDirectory;
            // The folder ends in a separator because the file names are appended to it by plain
            // concatenation, both here and where the login reads the news tags.
            string folder = Path.Combine(Path.GetTempPath(), "ServerStandInRun" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            foreach (string file in new[] { "SignalDescs.txt", "NTNews.txt", "CTNews.txt" })
                File.WriteAllText(folder + file, "");
            // The app.ini path is held in a private static field of INIFile in the library's
            // assembly, read here by reflection.
            string ini = (string)typeof(QueryFactory).Assembly.GetType("Zenronex.INIFile")
                .GetField("FFileName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // A null value means no file existed, so the finally block deletes the file rather
            // than restoring it.
            string saved = File.Exists(ini) ? File.ReadAllText(ini) : null;
            string server = "ServerIP=127.0.0.1\nServerPort=" + (standIn.Port + 2) + "\n";
            File.WriteAllText(ini, "[SignalServerFree]\n" + server + "[SignalServer]\n" + server);
            UserInfo.RunDirectory = folder;
            try
            {
                PullLogin();
            }
            finally
            {
                // The run folder and app.ini are restored even when PullLogin throws, so later
                // tests see the original settings.
                UserInfo.RunDirectory = runDirectory;
                if (saved == null) File.Delete(ini); else File.WriteAllText(ini, saved);
                Directory.Delete(folder, true);
            }
        }

        void PullLogin()
        {
            List<ConnectionStatus> statuses = new List<ConnectionStatus>();
            List<string> signals = new List<string>();
            QueryFactory factory = new QueryFactory();
            factory.OnConnectionStatusChanged += e => statuses.Add(e.connectionInfo.connectionStatus);
            // Login reads the server address from app.ini and reports its progress through
            // OnConnectionStatusChanged.
            factory.Login();
            SignalAsyncQuery query = factory.GetSignalQueryInstance();
            query.OnSignalArrival += e => { lock (signals) signals.Add(e.signalEntity.Symbol + ":" + e.signalEntity.SignalID); };
            // Group "g": signals 1 and 229, with a local minimum price of $150 and the news filter's
            // text, which is saved as it was loaded.
            query.LoadSignalConfigForOneGroup("g", "&0:1=0&0:229=0|0:1003=150&0:20500=NT/A~CT/B");
            // The part after '|' is the group's local filter, which must be saved exactly as it
            // was loaded.
            Assert.EndsWith("|&0:1003=150&0:20500=NT/A~CT/B", query.SaveConfigSettingsOneGroup2("g"));
            StandIn.WaitFor(() => { lock (signals) return signals.Count >= 1; });
            Thread.Sleep(500);
            query.DisconnectSession();

            Assert.Contains(ConnectionStatus.SignalServerLoginSucceed, statuses);
            // XOM 229 is dropped locally by the $150 floor, so only AAPL 1 arrives.
            Assert.Equal(new[] { "AAPL:1" }, signals);
        }
    }
}
