/*
 * Tests Zenronex.dll's socket clients against Loopback, a local server that records each request
 * and answers with a function of the request text, which returns null for requests it does not
 * answer. Some replies come in several chunks, so that the clients have to join the pieces again.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Zenronex;
using Zenronex.Data;
using ZenroNex.Data.Messages;
using Xunit;

namespace ZenronexTests
{
    // The socket clients of Zenronex.dll against a server on 127.0.0.1 in the test. The Windows
    // connectivity check goes through the stand-in libwinapi.so (Zenronex.dll.config).
    public class NetworkTests : IDisposable
    {
        public NetworkTests()
        {
            // SignalTask's connect path ends in Console.Read.
            Console.SetIn(TextReader.Null);
            ZenronexUser.Instance.FreeUser = true;
            ZenronexUser.Instance.ActiveXUser = false;
            UserInfo.ProgramRunning = true;
        }

        /// <summary>
        /// ProgramRunning is set back to false, so that timer tasks left over from a test stop.
        /// </summary>
        public void Dispose()
        {
            ZenronexUser.Instance.FreeUser = true;
            UserInfo.ProgramRunning = false;
        }

        [Fact]
        public void SocketControllerSendsAndDeliversContentText()
        {
            using (Loopback server = new Loopback(r => Loopback.Text("HTTP/1.1 200 OK\r\nContent:1|x|hello\r\n\r\n")))
            {
                ManualResetEvent got = new ManualResetEvent(false);
                string text = null;
                StateObject state = new StateObject();
                state.StateObjectChanged = so => { if (so.bConnected) { text = so.sb.ToString(); got.Set(); } };

                new SocketController("127.0.0.1", Convert.ToInt32(server.Port)).Send("PING\r\n\r\n", state);

                // The state reports connected right after Send returns, so Send connects
                // synchronously.
                Assert.True(state.bConnected);
                Assert.True(server.WaitForRequest("PING"));
                Assert.True(got.WaitOne(5000));
                Assert.Equal("Content:1|x|hello\r\n\r\n", text);
            }
        }

        [Fact]
        public void SocketControllerReportsAPeerCloseAndWaitsForItsReconnect()
        {
            // Backlog 0: while one connection waits to be accepted, the next connect is held.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start(0);
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                ManualResetEvent closed = new ManualResetEvent(false);
                StateObject state = new StateObject();
                state.StateObjectChanged = so => { if (!so.bConnected) closed.Set(); };
                SocketController controller = new SocketController("127.0.0.1", port);
                controller.Send("FIRST\r\n\r\n", state);
                // Accepts the controller, reads its request, then closes the socket, so the
                // controller sees the peer close and reports bConnected as false.
                using (Socket first = listener.AcceptSocket())
                    first.Receive(new byte[100]);
                Assert.True(closed.WaitOne(5000));
                Assert.False(state.workSocket.Connected);

                // This extra connect fills the zero backlog, so the controller's reconnect is held
                // until the server thread accepts it.
                Socket waiting = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                waiting.Connect(IPAddress.Loopback, port);
                string got = null;
                // After 500 ms the thread accepts and closes the waiting socket, then accepts the
                // controller's reconnect and reads what it sends.
                Thread server = new Thread(() =>
                {
                    Thread.Sleep(500);
                    listener.AcceptSocket().Close();
                    byte[] buffer = new byte[100];
                    using (Socket again = listener.AcceptSocket())
                        got = Encoding.ASCII.GetString(buffer, 0, again.Receive(buffer));
                }) { IsBackground = true };
                server.Start();
                // Sending on the closed state must reconnect, wait to be accepted, and then send,
                // so the exact text arrives.
                controller.Send("AGAIN\r\n\r\n", state);
                Assert.True(server.Join(10000));
                Assert.Equal("AGAIN\r\n\r\n", got);
                waiting.Close();
            }
            finally
            {
                listener.Stop();
            }
        }

        sealed class TaskWithoutTimeout : AsynSignalTask
        {
            /// <summary>
            /// Only an interval is passed, so the 200 ms run goes unchecked by any timeout.
            /// </summary>
            public TaskWithoutTimeout() : base(0.1) { }
            public override object RecurringTask() { Thread.Sleep(200); return new object[] { "done" }; }
            public override void RecurringTaskCompleted(object state) { }
        }

        [Fact]
        public void ATaskWithoutATimeoutWaitsForItsRunAndCompletes()
        {
            using (TaskWithoutTimeout task = new TaskWithoutTimeout())
            {
                ManualResetEvent completed = new ManualResetEvent(false);
                task.Completed += (s, e) => completed.Set();
                task.Start();
                Assert.True(completed.WaitOne(5000));
            }
        }

        [Fact]
        public void PaidLoginRecordSetsPermissionsByFieldIndex()
        {
            // 2|UID|...: index 3 (OL) true, index 7 (NASDAQ) true, index 9 exchanges with ILAN,
            // index 10 the tier (3: elite).
            string login = "2|UID9|x|T|F|x|x|TRUE|x|NYSE,ilan|3|x";
            ZenronexUser.Instance.FreeUser = false;
            using (Loopback server = new Loopback(r => r.Contains("/start?") ? Loopback.Text("Content:" + login + "\r\n\r\n") : null))
            {
                ManualResetEvent done = new ManualResetEvent(false);
                ConnectionStatus status = ConnectionStatus.LoginFailed;
                // Building the client logs in at once; the handler is attached afterwards.
                SignalServerClient client = new SignalServerClient("", "", "127.0.0.1", server.Port, new FormChannels());
                client.OnLoginReceived += e => { status = e.connectionInfo.connectionStatus; done.Set(); };
                // The reply may come before the handler is attached, so log in again.
                if (!done.WaitOne(1000)) client.ConnectToServer();

                Assert.True(done.WaitOne(5000));
                Assert.Equal(ConnectionStatus.Connected, status);
                Assert.Equal("UID9", ZenronexUser.Instance.UID);
                // Fields 3 and 7 are TRUE, and field 9 lists "ilan" in lower case, which still
                // grants ILAN. The permissions come out in this order.
                Assert.Equal(new[] { UserPermissions.Perms.OL, UserPermissions.Perms.NASDAQ, UserPermissions.Perms.ILAN },
                    ZenronexUser.Instance.UserInfo.UserPerms.ToArray());
            }
        }

        [Fact]
        public void FreeTierRecordLosesPremiumPermissions()
        {
            ZenronexUser.Instance.FreeUser = false;
            // In this record fields 2, 3 and 7 are T and field 10, the tier, is 0.
            using (Loopback server = new Loopback(r => r.Contains("/start?") ? Loopback.Text("Content:2|UID9|T|T|x|x|x|T|x||0\r\n\r\n") : null))
            {
                ManualResetEvent done = new ManualResetEvent(false);
                SignalServerClient client = new SignalServerClient("", "", "127.0.0.1", server.Port, new FormChannels());
                client.OnLoginReceived += e => done.Set();
                if (!done.WaitOne(1000)) client.ConnectToServer();

                Assert.True(done.WaitOne(5000));
                // SP (2) and OL (3) are premium scans; NASDAQ (7) stays.
                Assert.Equal(new[] { UserPermissions.Perms.NASDAQ }, ZenronexUser.Instance.UserInfo.UserPerms.ToArray());
            }
        }

        [Fact]
        public void FilterTaskTurnsFilterRowsIntoFilterData()
        {
            string row = "AAPL,151,149,2.5,150.25,1000000,,3,180,120,0.5,1,1.5,2,1.1,0.75,149.5,0,1,2,3,0.5,0.4,,500000,0,0,1.2";
            // A row cut over two reads is joined again; " 8" lines are skipped.
            using (Loopback server = new Loopback(r => r.Contains("/filter?") ? new[]
                {
                    Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent:7:" + row + "|7:MSFT" + row.Substring(4, 20)),
                    Encoding.ASCII.GetBytes(row.Substring(24) + "!END!\r\n 8\r\n")
                } : null))
            {
                ManualResetEvent done = new ManualResetEvent(false);
                ArrayList result = null;
                FilterTask task = new FilterTask(0.2, 10, 0, FilterAction.Login, new object[] { "&7:1003=5", true },
                    "127.0.0.1", server.Port, "", "", 7, "symbol", "asc", false, new FormChannels());
                // Completed may fire with fewer rows; done is set only when the result holds both
                // rows.
                task.Completed += (s, e) => { result = (ArrayList)((object[])e.Result)[0]; if (result.Count == 2) done.Set(); };
                try
                {
                    // The constructor connects and sends the filter request before Start is
                    // called.
                    Assert.False(task.CouldNotConnect);
                    Assert.True(server.WaitForRequest("/filter?userName="));
                    // The request carries the form ID, the sort column and the order, followed by
                    // the config.
                    Assert.Contains("&formid=7&sort=symbol&order=asc&7:1003=5", server.Requests[0]);
                    task.Start();

                    Assert.True(done.WaitOne(10000));
                    FilterData aapl = (FilterData)result[0], msft = (FilterData)result[1];
                    // Records are separated by '|' and each starts with "7:". Joining
                    // row.Substring(4, 20) with row.Substring(24) rebuilds row.Substring(4), so
                    // the MSFT record is the AAPL row with the symbol changed.
                    Assert.Equal(new[] { "AAPL", "MSFT" }, new[] { aapl.m_symbol, msft.m_symbol });
                    Assert.Equal(7, aapl.m_FormID);
                    // The last price is the fifth field of the row, and the volume (checked for
                    // MSFT) is the sixth.
                    Assert.Equal(150.25, aapl.m_lastprice);
                    Assert.Equal(2.0, aapl.m_ADVMultiple);
                    Assert.Equal(1000000, msft.m_volume);
                }
                finally
                {
                    task.Kill();
                }
            }
        }

        // One frame of the binary mode (see BinaryDecoder): length, then the message body.
        static byte[] Frame(Action<BinaryWriter> write)
        {
            MemoryStream body = new MemoryStream();
            write(new BinaryWriter(body));
            // A 4-byte body length in BitConverter's machine byte order comes before the body; a
            // 30-byte body gives a 34-byte frame.
            byte[] frame = new byte[4 + body.Length];
            BitConverter.GetBytes((int)body.Length).CopyTo(frame, 0);
            body.ToArray().CopyTo(frame, 4);
            return frame;
        }

        static byte[] GainerFrame(int form, string symbol, double change)
        {
            // BinaryWriter writes the symbol with a length prefix; the test then reads back the
            // second double as the net change, 42.0 as the last price and the long as the volume.
            return Frame(w =>
            {
                w.Write((byte)FilterMsg.FilterType.GAINER); w.Write(form); w.Write(symbol);
                w.Write(2.5); w.Write(change); w.Write(42.0); w.Write(1000L);
            });
        }

        [Fact]
        public void BinaryFilterClientPublishesDecodedMessagesToTheFilterChannel()
        {
            byte[] one = GainerFrame(3, "IBM", 1.25), two = GainerFrame(3, "HPQ", -0.5);
            byte[] both = new byte[one.Length + two.Length];
            one.CopyTo(both, 0);
            two.CopyTo(both, one.Length);
            // The two frames arrive cut in the middle of the first one.
            using (Loopback server = new Loopback(r => r.Contains("/TOPGAINERSLOSERS?") ? new[]
                {
                    both.Take(10).ToArray(), both.Skip(10).ToArray()
                } : null))
            {
                FormChannels channels = new FormChannels();
                ArrayList rows = new ArrayList();
                ManualResetEvent done = new ManualResetEvent(false);
                // ImmediateFiber runs each action inline, so rows are added on the client's
                // receiving thread.
                channels.FilterChannel.SubscribeOnProducerThreads(new Retlang.Channels.ChannelSubscription<FilterMsg>(new ImmediateFiber(),
                    m => { lock (rows) { rows.Add(new FilterData(m)); if (rows.Count == 2) done.Set(); } }));

                // "BIN-" selects the binary mode; form 3 is asked for gainers.
                FilterServerClient client = new FilterServerClient("", "", "BIN-127.0.0.1", server.Port, 3, true, false, "", "", channels);

                Assert.False(client.CouldNotConnect);
                Assert.True(server.WaitForRequest("&formid=3&TOP=20&NYSE=1"));
                // Both rows arrive even though the first frame is cut after 10 bytes.
                Assert.True(done.WaitOne(5000));
                FilterData ibm = (FilterData)rows[0], hpq = (FilterData)rows[1];
                Assert.Equal(new[] { "IBM", "HPQ" }, new[] { ibm.m_symbol, hpq.m_symbol });
                Assert.Equal(1.25, ibm.m_netchange);
                Assert.Equal(-0.5, hpq.m_netchange);
                Assert.Equal(42.0, ibm.m_lastprice);
                Assert.Equal(1000, ibm.m_volume);
                client.KillConnection();
            }
        }

        /// <summary>
        /// Runs each queued action at once on the caller's thread, so the channel delivers
        /// synchronously; Start and Dispose do nothing.
        /// </summary>
        sealed class ImmediateFiber : Retlang.Fibers.IFiber
        {
            public void Start() { }
            public void Enqueue(Action action) { action(); }
            public void Dispose() { }
        }
    }
}
