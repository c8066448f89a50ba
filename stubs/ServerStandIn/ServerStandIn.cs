// Stand-in for the vendor's servers that the client reaches over TCP: locate, signal push, filter
// (list scans, top gainers and losers), news, IOI imbalances and the Mad Picks e-mail subscription.
// They can't be had, so this one program serves their requests from the data files given to it,
// on 127.0.0.1 only:
//   port     text mode (the replies that SocketController, NewsServerClient, IOISockets and the
//            locate client read);
//   port + 1 the same for the "BIN-" hosts: push and filter replies in the framing of
//            ZenroNex.Data.Parsers.BinaryDecoder (4-byte little-endian length, then the body);
//   port + 2 the older pull signal server (SignalCommunication): signals as code-4 records.
// Sign-in is a plain stand-in: every login is answered as an unpaid, free user with no premium
// permissions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ServerStandIn
{
    /// <summary>
    /// Serves the text, binary and pull ports from one set of sessions and data files. Each
    /// accepted connection has its own thread, signal and imbalance streams get further threads,
    /// and a timer drives auto-refresh, so the shared dictionaries below are touched under locks.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Set by the listener a connection came through: port, port + 1 and port + 2 in that
        /// order. Text and Pull get the same text replies except for free signal records, while
        /// Binary gets framed replies and no error or logout answers.
        /// </summary>
        enum Mode { Text, Binary, Pull }

        /// <summary>
        /// One login, kept in _sessions under its UID until it logs out or a later named login with
        /// the same user name replaces it.
        /// </summary>
        class Session
        {
            public string Uid, UserName;
            /// <summary>
            /// True for demo logins; named logins are never free here, though both kinds get
            /// free-tier replies.
            /// </summary>
            public bool Free;
            /// <summary>
            /// Bumped by each signal config, logout and replacement; a signal stream started under
            /// one value stops at its next record once this has moved on.
            /// </summary>
            public int Generation;
            /// <summary>
            /// The connection of the session's last signal config, which is told "7|" and the UID
            /// when a named login replaces the session.
            /// </summary>
            public Conn Push;
            /// <summary>
            /// Uploaded symbol lists by their list ID, read by InList when a form limits itself to
            /// a list.
            /// </summary>
            public Dictionary<string, string[]> Lists = new Dictionary<string, string[]>();
        }

        class Conn
        {
            public Mode Mode;
            public Socket Socket;
            /// <summary>
            /// Form ID to the first line of its last /autorefreshfilter request, which AutoRefresh
            /// replays or asks for again; a plain /filter or /stopfilter for that form drops it.
            /// </summary>
            public Dictionary<int, string> AutoRefresh = new Dictionary<int, string>();

            public void Write(byte[] data)
            {
                // Stream threads, the refresh timer and the serving thread may all write to one
                // connection, so sends are serialized to keep replies and frames from
                // interleaving; a failed send is dropped silently.
                lock (this)
                {
                    try { Socket.Send(data); }
                    catch (Exception) { }
                }
            }

            public void Write(string text) { Write(Encoding.ASCII.GetBytes(text)); }

            /// <summary>A reply of the push and locate servers.</summary>
            public void Reply(string content) { Write("HTTP/1.1 200 OK\r\nContent:" + content + "\r\n\r\n"); }

            /// <summary>
            /// Writes an int placeholder, lets the body write, then goes back and overwrites the
            /// placeholder with the body length, excluding the 4 prefix bytes: a 10-byte body
            /// leaves the stream 14 long and writes 10. BinaryWriter writes ints little-endian and
            /// strings with a length prefix.
            /// </summary>
            public void Frame(Action<BinaryWriter> body)
            {
                MemoryStream ms = new MemoryStream();
                using (BinaryWriter w = new BinaryWriter(ms))
                {
                    w.Write(0);
                    body(w);
                    w.Flush();
                    ms.Position = 0;
                    w.Write((int)ms.Length - 4);
                }
                // ToArray still works after the writer has closed the stream.
                Write(ms.ToArray());
            }
        }

        /// <summary>
        /// Numbers are parsed with the invariant culture, so "1.5" reads the same on any machine
        /// locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        // Filter config codes (FilterID_General) checked against a quote row, as min and max pairs.
        static readonly Dictionary<int, Func<string[], double>> MinCodes = new Dictionary<int, Func<string[], double>>();
        static readonly Dictionary<int, Func<string[], double>> MaxCodes = new Dictionary<int, Func<string[], double>>();
        // Grid column names that the client sends as the sort column, and their row field.
        static readonly Dictionary<string, int> SortColumns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Fills the filter tables and the sort columns once. Each Range pair shares one row
        /// accessor: the min code keeps rows at or above its value and the max code keeps rows at
        /// or below it (see Scan).
        /// </summary>
        static Server()
        {
            Range(1003, 1004, r => D(r[4]));                                // last price
            Range(1009, 1010, r => D(r[5]));                                // volume
            Range(1011, 1012, r => D(r[24]));                               // ADV
            // A row with no ADV gives 0 here instead of dividing by zero.
            Range(1013, 1014, r => D(r[24]) > 0 ? D(r[5]) / D(r[24]) : 0);  // multiple of ADV
            Range(1023, 1024, r => D(r[15]));                               // $ up from close
            // Negated so that a "down" minimum of 0.5 keeps rows whose change is -0.5 or lower.
            Range(1025, 1026, r => -D(r[15]));                              // $ down from close
            Range(1034, 1035, r => D(r[3]));                                // real-time volume multiple
            Range(1044, 1045, r => D(r[22]));                               // % up from close
            Range(1046, 1047, r => -D(r[22]));                              // % down from close
            string[] names = { "Symbol", "High", "Low", "RealTimeVolumeMultiple", "LastPrice", "Volume", "NewsEventTime",
                "Consecutive", "52weekHigh/low", "", "1M$Range", "5M$Range", "10M$Range", "Day$Range", "Beta", "NetChange",
                "", "", "%15Min", "%30Min", "%60Min", "%Open", "%PreClose", "", "", "BidGTClose", "AskLTClose",
                "1MinuteVolumeMultiple" };
            // Maps each grid name to its row index; the empty names are fields with no sortable
            // column.
            for (int i = 0; i < names.Length; i++)
                if (names[i].Length > 0) SortColumns[names[i]] = i;
            // An alias for the same field as %PreClose.
            SortColumns["pChange"] = 22;
        }

        static void Range(int min, int max, Func<string[], double> f) { MinCodes[min] = f; MaxCodes[max] = f; }

        /// <summary>
        /// Unparseable, empty or null text gives 0, so missing fields and missing limits count as
        /// zero wherever this is used.
        /// </summary>
        static double D(string s)
        {
            double d;
            double.TryParse(s, NumberStyles.Float, Inv, out d);
            return d;
        }

        /// <summary>
        /// _interval paces streamed messages and _refresh the auto-refresh timer, both in
        /// milliseconds.
        /// </summary>
        readonly int _port, _interval, _refresh;
        /// <summary>
        /// Data file paths by kind, plus the interval and refresh options, since Main puts every
        /// option into this dictionary.
        /// </summary>
        readonly Dictionary<string, string> _files;
        readonly List<TcpListener> _listeners = new List<TcpListener>();
        readonly List<Conn> _conns = new List<Conn>();
        readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        /// <summary>
        /// Numbers the names of free logins: demo1, demo2 and so on.
        /// </summary>
        int _nextUser;
        Timer _refreshTimer;
        // Each form's scan and the signal records it has had, across sessions (the same program);
        // the last config and its session (the program takes signals only with the UID it last
        // sent), and when that session logged out.
        readonly Dictionary<int, KeyValuePair<string, HashSet<string>>> _pushed = new Dictionary<int, KeyValuePair<string, HashSet<string>>>();
        /// <summary>
        /// Counts signal configs across all sessions; a stream whose config is no longer the latest
        /// stops.
        /// </summary>
        int _config;
        Session _configured;
        /// <summary>
        /// When the session of the last config logged out, or null; Login uses it to tell a free
        /// user's next window from a new start of the program.
        /// </summary>
        DateTime? _freeEnded;

        /// <param name="files">data files by kind: signals, quotes, news, imbalances, requests</param>
        /// <param name="interval">milliseconds between two streamed messages</param>
        /// <param name="refresh">milliseconds between two auto-refresh rounds of the filter server</param>
        public Server(int port, Dictionary<string, string> files, int interval, int refresh)
        {
            _port = port;
            _files = files;
            _interval = interval;
            _refresh = refresh;
        }

        public static int Main(string[] args)
        {
            // Arguments are the port followed by option pairs, so their count must be odd: "9000
            // --quotes q.csv" is 3 and passes, while "9000 --quotes" is 2 and fails.
            if (args.Length < 1 || args.Length % 2 == 0)
            {
                Console.WriteLine("usage: ServerStandIn.exe <port> [--signals f] [--quotes f] [--news f] [--imbalances f] [--requests f] [--interval ms] [--refresh ms]");
                return 1;
            }
            Dictionary<string, string> files = new Dictionary<string, string>();
            // Leading dashes are dropped, so "--quotes" and "quotes" are the same key; a later
            // pair with the same key wins.
            for (int i = 1; i + 1 < args.Length; i += 2)
                files[args[i].TrimStart('-')] = args[i + 1];
            int interval = files.ContainsKey("interval") ? int.Parse(files["interval"]) : 200;
            int refresh = files.ContainsKey("refresh") ? int.Parse(files["refresh"]) : 10000;
            new Server(int.Parse(args[0]), files, interval, refresh).Start();
            // The listener threads are background threads, so the main thread must stay alive for
            // the process to keep serving.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Start()
        {
            Mode[] modes = { Mode.Text, Mode.Binary, Mode.Pull };
            for (int i = 0; i < modes.Length; i++)
            {
                // Loopback only; the three ports are consecutive from the given one.
                TcpListener listener = new TcpListener(IPAddress.Loopback, _port + i);
                listener.Start();
                _listeners.Add(listener);
                Mode mode = modes[i];
                Run(() => Accept(listener, mode));
                Console.WriteLine("listening on 127.0.0.1:{0} ({1})", _port + i, mode);
            }
            // First fires one refresh period after start, then once every period.
            _refreshTimer = new Timer(delegate { AutoRefresh(); }, null, _refresh, _refresh);
        }

        public void Stop()
        {
            // Closing the listeners makes AcceptSocket throw, which ends each Accept loop; closing
            // the sockets ends each Serve loop the same way.
            _refreshTimer.Dispose();
            _listeners.ForEach(l => l.Stop());
            lock (_conns)
                _conns.ForEach(c => c.Socket.Close());
        }

        static void Run(ThreadStart start) { new Thread(start) { IsBackground = true }.Start(); }

        void Accept(TcpListener listener, Mode mode)
        {
            try
            {
                while (true)
                {
                    // Each connection is served on its own thread, so a slow client doesn't hold
                    // up accepting others.
                    Conn c = new Conn { Mode = mode, Socket = listener.AcceptSocket() };
                    lock (_conns) _conns.Add(c);
                    Run(() => Serve(c));
                }
            }
            catch (Exception) { }
        }

        /// <summary>Requests, pseudo-HTTP GETs or raw news lines, each end with an empty line.</summary>
        void Serve(Conn c)
        {
            // Bytes are decoded as ASCII one chunk at a time and appended; a request split across
            // reads stays in pending until its blank line arrives.
            byte[] buffer = new byte[65536];
            string pending = "";
            try
            {
                int n;
                while ((n = c.Socket.Receive(buffer)) > 0)
                {
                    pending += Encoding.ASCII.GetString(buffer, 0, n);
                    int end;
                    // One read may carry several requests, and each is handled in order. A handler
                    // that throws only logs, leaving the connection open.
                    while ((end = pending.IndexOf("\r\n\r\n")) >= 0)
                    {
                        string request = pending.Substring(0, end);
                        pending = pending.Substring(end + 4);
                        try { Handle(c, request); }
                        catch (Exception e) { Console.WriteLine("error in {0}: {1}", request.Split('\r')[0], e.Message); }
                    }
                }
            }
            catch (Exception) { }
            // Reached when the client closes (Receive returns 0) or the socket fails.
            lock (_conns) _conns.Remove(c);
            c.Socket.Close();
        }

        void Handle(Conn c, string request)
        {
            // Only the first line matters: the request line of a GET, or the whole pipe-separated
            // news command.
            string line = request.Split('\r')[0];
            Console.WriteLine("{0}: {1}", c.Mode, line);
            if (!line.StartsWith("GET "))
            {
                News(c, line.Split('|'));
                return;
            }
            string target = line.Split(' ')[1];
            int q = target.IndexOf('?');
            string path = q < 0 ? target : target.Substring(0, q);
            // Query values are used as sent, with no URL decoding; a part with no "=" gets an
            // empty value.
            List<KeyValuePair<string, string>> query = new List<KeyValuePair<string, string>>();
            if (q >= 0)
                foreach (string part in target.Substring(q + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = part.IndexOf('=');
                    query.Add(eq < 0 ? new KeyValuePair<string, string>(part, "")
                        : new KeyValuePair<string, string>(part.Substring(0, eq), part.Substring(eq + 1)));
                }
            // Gives the first value of a key, or "" when it is absent, so handlers never see null.
            // Duplicate keys stay in query for SignalConfig and Scan, which read every pair.
            Func<string, string> arg = key => query.Where(p => p.Key == key)
                .Select(p => p.Value).FirstOrDefault() ?? "";

            switch (path.ToLowerInvariant())
            {
                case "/locate":
                    // Every service name is answered with this program's text port.
                    string here = "127.0.0.1:" + _port;
                    c.Reply("50|PUSH=" + here + "|FILTER=" + here + "|NEWS=" + here + "|LEVEL2=" + here);
                    break;
                // A demo login is a free one: Login with a null name.
                case "/demodemo":
                    Login(c, null);
                    break;
                case "/start":
                    Login(c, arg("userName"));
                    break;
                case "/signal":
                    SignalConfig(c, arg("uid"), query);
                    break;
                // No keep-alive gets a reply except the error for an unknown UID.
                case "/keepalive":
                    // The filter client's keep-alive names the user; the push client's names the UID.
                    if (arg("userName").Length == 0)
                        KnownSession(c, arg("uid"));
                    break;
                case "/logout":
                    // A UID that is no longer known has nothing to log out, so it gets no answer.
                    Session gone;
                    lock (_sessions)
                        _sessions.TryGetValue(arg("uid"), out gone);
                    if (gone != null)
                    {
                        lock (_sessions) _sessions.Remove(gone.Uid);
                        // Stops any signal stream of the session at its next record.
                        gone.Generation++;
                        // The time lets a free login within a second keep the forms' sent records
                        // (see Login).
                        if (gone == _configured)
                            lock (_pushed) _freeEnded = DateTime.Now;
                        if (c.Mode != Mode.Binary)
                            c.Reply("5|" + gone.Uid);
                    }
                    break;
                case "/symbollist":
                    Session owner = KnownSession(c, arg("uid"));
                    // Only UPLOAD changes anything; the list replaces an earlier one with the same
                    // ID, for this session only.
                    if (owner != null && arg("op").Equals("UPLOAD", StringComparison.OrdinalIgnoreCase))
                        lock (owner.Lists)
                            owner.Lists[arg("symbolListID")] = Symbols(arg("symbolList"));
                    break;
                case "/validate":
                case "/customsignalrequest":
                case "/emailrequest":
                    // Logged as the path without its slash, followed by the query pairs, e.g.
                    // "validate uid=ab12 code=7".
                    Record(path.Substring(1) + " " + string.Join(" ", query.Select(p => p.Key + "=" + p.Value)));
                    break;
                case "/filter":
                case "/autorefreshfilter":
                    // A missing or non-numeric formid throws here, and Serve logs it as a failed
                    // request.
                    int form = int.Parse(arg("formid"));
                    lock (c.AutoRefresh)
                    {
                        // A one-off filter cancels the form's auto-refresh; an auto-refresh filter
                        // stores its line so AutoRefresh can repeat it.
                        if (path.ToLowerInvariant() == "/filter")
                            c.AutoRefresh.Remove(form);
                        else
                            c.AutoRefresh[form] = line;
                    }
                    // Both kinds of filter are answered at once.
                    Scan(c, form, arg("sort"), arg("order"), query);
                    break;
                case "/topgainerslosers":
                    GainersLosers(c, int.Parse(arg("formid")), arg("TOP"), arg("NYSE") == "1", arg("NASDAQ") == "1",
                        arg("MINVOL"), arg("MINPRICE"));
                    break;
                case "/stopfilter":
                    lock (c.AutoRefresh) c.AutoRefresh.Remove(int.Parse(arg("formid")));
                    break;
                case "/imbalancerequest":
                    // Streams on its own thread so the connection keeps reading requests; each
                    // imbalance line goes out as its own message ending in a blank line.
                    Run(() => Stream(c, ReadLines("imbalances"), l => l + "\r\n\r\n"));
                    break;
            }
        }

        static string[] Symbols(string csv)
        {
            // "aapl, msft,,ibm" gives AAPL, MSFT and IBM; empty entries between commas are
            // dropped.
            return csv.ToUpperInvariant().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }

        List<string> ReadLines(string kind)
        {
            if (!_files.ContainsKey(kind))
                return new List<string>();
            // Re-read on every call, so edits to a data file show in the next request. Blank lines
            // and lines starting with "#" are skipped, and a kind given no file yields an empty
            // list.
            return File.ReadAllLines(_files[kind]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToList();
        }

        void Record(string text)
        {
            Console.WriteLine("recorded: " + text);
            // Appends are serialized so lines from concurrent requests don't mix; the time is in
            // the sortable "s" format.
            if (_files.ContainsKey("requests"))
                lock (_files)
                    File.AppendAllText(_files["requests"], DateTime.Now.ToString("s", Inv) + " " + text + Environment.NewLine);
        }

        void Stream(Conn c, List<string> lines, Func<string, string> format)
        {
            foreach (string l in lines)
            {
                // Ends once the socket no longer reports itself connected, which it does after a
                // failed send; the pause follows every line.
                if (!c.Socket.Connected)
                    return;
                c.Write(format(l));
                Thread.Sleep(_interval);
            }
        }

        #region Signal push server

        void Login(Conn c, string userName)
        {
            // "/start" with an empty user name is refused with "3|1" on the text ports and opens
            // no session.
            if (userName != null && userName.Length == 0)
            {
                if (c.Mode != Mode.Binary)
                    c.Reply("3|1");
                return;
            }
            // The UID is the first 12 hex digits of a new GUID.
            Session s = new Session { Uid = Guid.NewGuid().ToString("N").Substring(0, 12), Free = userName == null };
            s.UserName = userName ?? "demo" + Interlocked.Increment(ref _nextUser);
            Session replaced = null;
            lock (_sessions)
            {
                // A named login replaces an earlier session with the same name; free logins never
                // replace one.
                if (!s.Free)
                    replaced = _sessions.Values.FirstOrDefault(o => o.UserName == s.UserName);
                if (replaced != null)
                    _sessions.Remove(replaced.Uid);
                _sessions[s.Uid] = s;
            }
            // Comparing a null _freeEnded gives false, so a free login while the last config's
            // session is still logged in keeps the sent records. If that session logged out, a
            // free login 0.5 s later keeps them and one 2 s later clears them.
            lock (_pushed)
            {
                // A named login, or a free one a second after the last config's session logged out,
                // is a new start of the program, whose forms are new; a free user's next window
                // logs in at once.
                if (!s.Free || _freeEnded < DateTime.Now.AddSeconds(-1))
                    _pushed.Clear();
                // Reset so that only the first login after a logout is measured against that time.
                _freeEnded = null;
            }
            if (replaced != null)
            {
                // Stops the replaced session's stream; its push connection, if it is on a text
                // port, is told "7|" with the old UID.
                replaced.Generation++;
                if (replaced.Push != null && replaced.Push.Mode != Mode.Binary)
                    replaced.Push.Reply("7|" + replaced.Uid);
            }
            if (c.Mode == Mode.Binary)
            {
                // SignalMsg LOGIN: START for the free login, LOGIN with status OK and the FREE
                // product, no exchanges, news or scans, for a named one.
                c.Frame(w =>
                {
                    w.Write((byte)0);
                    w.Write((byte)(s.Free ? 0 : 1));
                    w.Write(s.Uid);
                    w.Write(s.UserName);
                    w.Write(0);
                    w.Write(0);
                    w.Write(0);
                    w.Write(0);
                    w.Write(0L);
                });
            }
            else if (s.Free)
                c.Reply("2|" + s.Uid + "|" + s.UserName);
            else
            {
                // The login record is read by index: 9 the exchanges, 10 the tier ("0" free),
                // every other index a permission, none granted.
                string[] record = Enumerable.Repeat("F", 41).ToArray();
                // Field 0 is the reply code and field 1 the new UID.
                record[0] = "2";
                record[1] = s.Uid;
                record[9] = "NYSE,NASDAQ,AMEX";
                record[10] = "0";
                c.Reply(string.Join("|", record));
            }
        }

        Session KnownSession(Conn c, string uid)
        {
            Session s;
            lock (_sessions)
                _sessions.TryGetValue(uid, out s);
            // Unknown UIDs get "1|uid|Invalid UID" on the text ports and nothing on the binary
            // one; the caller gets null either way.
            if (s == null && c.Mode != Mode.Binary)
                c.Reply("1|" + uid + "|Invalid UID");
            return s;
        }

        /// <summary>
        /// The config is "&amp;form:code=value" entries. Codes below 1000 are the signal IDs a form
        /// asks for; 10001 limits a form to a symbol list (an uploaded list's ID or symbols).
        /// </summary>
        void SignalConfig(Conn c, string uid, List<KeyValuePair<string, string>> query)
        {
            Session s = KnownSession(c, uid);
            if (s == null)
                return;
            // Keys that are not "form:code" with two integers, such as "uid", are skipped; a
            // repeated form and code keeps its last value.
            Dictionary<int, Dictionary<int, string>> forms = new Dictionary<int, Dictionary<int, string>>();
            foreach (KeyValuePair<string, string> p in query)
            {
                string[] key = p.Key.Split(':');
                int form, code;
                if (key.Length != 2 || !int.TryParse(key[0], out form) || !int.TryParse(key[1], out code))
                    continue;
                if (!forms.ContainsKey(form))
                    forms[form] = new Dictionary<int, string>();
                forms[form][code] = p.Value;
            }
            // This connection is where the session's replacement notice will go.
            s.Push = c;
            // Incrementing stops this session's previous stream, and incrementing _config below
            // stops any other session's stream too, so only the latest config streams.
            int generation = ++s.Generation;
            List<string> records = ReadLines("signals");
            // A form with the same scan as before gets only the records it hasn't had.
            Dictionary<int, HashSet<string>> had = new Dictionary<int, HashSet<string>>();
            int config;
            lock (_pushed)
            {
                config = ++_config;
                _configured = s;
                Dictionary<int, KeyValuePair<string, HashSet<string>>> before = new Dictionary<int, KeyValuePair<string, HashSet<string>>>(_pushed);
                _pushed.Clear();
                foreach (KeyValuePair<int, Dictionary<int, string>> f in forms)
                {
                    // The form's codes are sorted and joined, e.g. {1003:"5", 12:"1"} gives
                    // "12=1&1003=5", so the same scan sent in another order compares equal.
                    string scan = string.Join("&", f.Value.OrderBy(v => v.Key).Select(v => v.Key + "=" + v.Value));
                    KeyValuePair<string, HashSet<string>> last;
                    // Reusing the earlier set keeps records already pushed from being sent again,
                    // while a changed scan starts empty; forms missing from this config drop out
                    // of _pushed.
                    had[f.Key] = before.TryGetValue(f.Key, out last) && last.Key == scan ? last.Value : new HashSet<string>();
                    _pushed[f.Key] = new KeyValuePair<string, HashSet<string>>(scan, had[f.Key]);
                }
            }
            Run(() =>
            {
                // Every record is checked against every form; records that match no form are
                // skipped without the pause.
                foreach (string line in records)
                {
                    string[] r = line.Split('|');
                    // Held from matching to sending, so a newer config cannot change the counters
                    // or sets between the check and the send.
                    lock (_pushed)
                    {
                        // A form takes the record when it hasn't had it yet, asks for its signal
                        // ID (field 4), its list admits the symbol (field 1) and Passes accepts
                        // it.
                        int[] formIDs = forms.Where(f => !had[f.Key].Contains(line) && f.Value.ContainsKey(int.Parse(r[4])) && InList(s, f.Value, r[1]) && Passes(f.Value, r))
                            .Select(f => f.Key).ToArray();
                        if (formIDs.Length == 0)
                            continue;
                        // Checked only when there is something to send, so a superseded stream
                        // returns at its next matching record.
                        if (s.Generation != generation || _config != config || !c.Socket.Connected)
                            return;
                        // Marked before sending, so the record is never sent again even if this
                        // send fails.
                        foreach (int f in formIDs)
                            had[f].Add(line);
                        // Field 7 is replaced by the IDs of the forms that matched, e.g. "2,5".
                        r[7] = string.Join(",", formIDs);
                        if (c.Mode == Mode.Binary)
                            c.Frame(w => SignalData(w, r));
                        else
                            c.Reply((s.Free && c.Mode == Mode.Text ? "200|" + s.Uid : "4") + "|" + string.Join("|", r));
                    }
                    // The pause is outside the lock, so configs and logins aren't held up
                    // meanwhile.
                    Thread.Sleep(_interval);
                }
            });
        }

        static bool InList(Session s, Dictionary<int, string> form, string symbol)
        {
            string list;
            string[] symbols;
            // A form with no list code admits every symbol.
            if (!form.TryGetValue(10001, out list))
                return true;
            lock (s.Lists)
                if (!s.Lists.TryGetValue(list, out symbols))
                    symbols = list.Length == 0 || list == "0" ? null : Symbols(list);
            return symbols == null || symbols.Contains(symbol.ToUpperInvariant());
        }

        // News ages of filter 20000's values 1 to 6 in seconds, and the news types of 20013 to 20021.
        static readonly double[] NewsAges = { 0, 60, 600, 1800, 3600, 86400, 172800 };
        /// <summary>
        /// Index i is the type of code 20013 + i, so 20013 is RM and 20021 is OT.
        /// </summary>
        static readonly string[] NewsTypes = { "RM", "UG", "DG", "IT", "RT", "ER", "EG", "FDA", "OT" };

        /// <summary>
        /// A form's filters on a record: the last price range (1003, 1004) and the news filter:
        /// 20000 other than -1 passes only records with a news time (values 1 to 6 also limit
        /// its age), and types 20013 to 20021 set to 1 limit the news type.
        /// </summary>
        static bool Passes(Dictionary<int, string> form, string[] r)
        {
            string v;
            // The price is field 11. Since && binds tighter than ||, this reads as: a minimum is
            // set and the price is below it, or a maximum is set and the price is above it. An
            // empty limit is ignored.
            if (form.TryGetValue(1003, out v) && v.Length > 0 && D(r[11]) < D(v) || form.TryGetValue(1004, out v) && v.Length > 0 && D(r[11]) > D(v))
                return false;
            if (!form.TryGetValue(20000, out v) || v.Length == 0 || v == "-1")
                return true;
            // Values outside 1 to 6 only require a news time. For example, 3 maps to 1800 s, so a
            // record whose field 28 is 2000 is refused.
            int age = (int)D(v);
            if (r[26].Length == 0 || age >= 1 && age <= 6 && D(r[28]) >= NewsAges[age])
                return false;
            // v only carries each lookup here; a type passes when field 29, uppercased, contains
            // it anywhere.
            string[] types = Enumerable.Range(0, NewsTypes.Length).Where(i => form.TryGetValue(20013 + i, out v) && v == "1").Select(i => NewsTypes[i]).ToArray();
            return types.Length == 0 || types.Any(t => r[29].ToUpperInvariant().Contains(t));
        }

        /// <summary>SignalMsg DATA from a feed record (the record's index n is the wire field n + 1).</summary>
        static void SignalData(BinaryWriter w, string[] r)
        {
            // Message type 1, then the fields in wire order; doubles and longs go through D, so
            // empty fields are written as 0.
            w.Write((byte)1);
            w.Write(int.Parse(r[4]));
            // Field 0 must parse as a date, or this throws.
            w.Write(DateTime.Parse(r[0], Inv).Ticks);
            w.Write(r[1]);
            w.Write((long)D(r[3]));
            w.Write(D(r[5]));
            w.Write(D(r[9]));
            w.Write(D(r[8]));
            w.Write(D(r[11]));
            w.Write(D(r[32]));
            w.Write(r[6]);
            w.Write((long)D(r[10]));
            w.Write(r[26]);
            w.Write(r[34]);
            // Field 38 is optional; every field up to 34 must exist.
            w.Write(r.Length > 38 ? r[38] : "");
        }

        #endregion

        #region Filter server

        /// <summary>A quote: the exchange, then the 28 fields of a scan row.</summary>
        List<string[]> Quotes()
        {
            // Read anew on each scan; fields are split on commas with no quoting.
            return ReadLines("quotes").Select(l => l.Split(',')).ToList();
        }

        /// <summary>
        /// Dropping the exchange makes the indexes match SortColumns and the Range accessors, where
        /// 0 is the symbol.
        /// </summary>
        static string[] Row(string[] quote) { return quote.Skip(1).ToArray(); }

        void Scan(Conn c, int form, string sort, string order, List<KeyValuePair<string, string>> query)
        {
            IEnumerable<string[]> rows = Quotes();
            List<string> exchanges = new List<string>();
            foreach (KeyValuePair<string, string> p in query)
            {
                int code;
                // The code is the part after the colon, or the whole key when there is none; keys
                // such as "sort", and empty values, are skipped.
                if (!int.TryParse(p.Key.Substring(p.Key.IndexOf(':') + 1), out code) || p.Value.Length == 0)
                    continue;
                double limit = D(p.Value);
                // Each limit is applied in turn and materialized, so a row must pass all of them.
                if (MinCodes.ContainsKey(code))
                    rows = rows.Where(q => MinCodes[code](Row(q)) >= limit).ToList();
                else if (MaxCodes.ContainsKey(code))
                    rows = rows.Where(q => MaxCodes[code](Row(q)) <= limit).ToList();
                else if (code == 10001)
                {
                    string[] symbols = Symbols(p.Value);
                    rows = rows.Where(q => symbols.Contains(q[1].ToUpperInvariant())).ToList();
                }
                else if (p.Value == "1" && (code == 10002 || code == 10003 || code == 10020))
                    exchanges.Add(code == 10002 ? "NASDAQ" : code == 10003 ? "NYSE" : "AMEX");
            }
            // Exchange codes set to 1 select 10002 NASDAQ, 10003 NYSE and 10020 AMEX; with none
            // selected, every exchange stays.
            if (exchanges.Count > 0)
                rows = rows.Where(q => exchanges.Contains(q[0].ToUpperInvariant()));
            int column;
            // An unknown or empty sort name leaves the rows in file order.
            if (SortColumns.TryGetValue(sort, out column))
            {
                Func<string[], string> text = q => Row(q)[column];
                // Symbol and news time sort ordinally as text, and the other columns sort by
                // number, with unparseable values as 0. Any order other than DESC is ascending.
                bool numeric = column != 0 && column != 6;
                rows = order.Equals("DESC", StringComparison.OrdinalIgnoreCase)
                    ? (numeric ? rows.OrderByDescending(q => D(text(q))) : rows.OrderByDescending(text, StringComparer.Ordinal))
                    : (numeric ? rows.OrderBy(q => D(text(q))) : rows.OrderBy(text, StringComparer.Ordinal));
            }
            SendRows(c, form, rows.Select(Row).ToList(), false);
        }

        void GainersLosers(Conn c, int form, string top, bool nyse, bool nasdaq, string minVolume, string minPrice)
        {
            // Defaults to 20; a non-numeric TOP throws.
            int count = top.Length > 0 ? int.Parse(top) : 20;
            // With neither exchange flag set every quote stays; empty minimums parse as 0 and keep
            // every row.
            List<string[]> rows = Quotes().Where(q => (!nyse && !nasdaq) || (nyse && q[0] == "NYSE") || (nasdaq && q[0] == "NASDAQ"))
                .Select(Row).Where(r => D(r[5]) >= D(minVolume) && D(r[4]) >= D(minPrice)).ToList();
            // Up to count gainers (net change above 0), highest % change first, then up to count
            // losers, lowest first. Unchanged rows are in neither list, so a count of 20 gives at
            // most 40 rows.
            List<string[]> result = rows.Where(r => D(r[15]) > 0).OrderByDescending(r => D(r[22])).Take(count)
                .Concat(rows.Where(r => D(r[15]) < 0).OrderBy(r => D(r[22])).Take(count)).ToList();
            SendRows(c, form, result, true);
        }

        /// <summary>
        /// Text: one line "Content:form:-1|form:row|...!END!", where the "-1" row clears the form.
        /// Binary: QUITFILTER, then a VALUE (or GAINER) message for each row.
        /// </summary>
        static void SendRows(Conn c, int form, List<string[]> rows, bool gainers)
        {
            if (c.Mode != Mode.Binary)
            {
                // E.g. form 4 with one row gives "Content:4:-1|4:AAPL,...!END!", with the row's
                // fields joined by commas.
                c.Write("Content:" + string.Join("|", new[] { form + ":-1" }.Concat(rows.Select(r => form + ":" + string.Join(",", r)))) + "!END!\r\n");
                return;
            }
            // The clearing frame goes out even when there are no rows, so the form empties.
            c.Frame(w => { w.Write((byte)2); w.Write(form); });
            foreach (string[] r in rows)
                c.Frame(w =>
                {
                    // Gainer frames carry only the symbol, % from previous close, net change, last
                    // price and volume.
                    w.Write((byte)(gainers ? 5 : 3));
                    w.Write(form);
                    w.Write(r[0]);
                    if (gainers)
                    {
                        w.Write(D(r[22]));
                        w.Write(D(r[15]));
                        w.Write(D(r[4]));
                        w.Write((long)D(r[5]));
                        return;
                    }
                    // Value frames write the fields in this order, skipping 13, 16 and 17 and
                    // sending 6 and 23 as text.
                    foreach (int i in new[] { 1, 2, 3, 4 })
                        w.Write(D(r[i]));
                    w.Write((long)D(r[5]));
                    w.Write(r[6]);
                    w.Write(r[23]);
                    w.Write((int)D(r[7]));
                    foreach (int i in new[] { 8, 9, 10, 11, 12, 14, 15, 18, 19, 20, 21, 22 })
                        w.Write(D(r[i]));
                    w.Write((long)D(r[24]));
                    foreach (int i in new[] { 25, 26, 27 })
                        w.Write(D(r[i]));
                });
        }

        /// <summary>
        /// Each round asks text clients to re-send their auto-refresh configs (code 9); binary
        /// clients get the rows of their auto-refresh configs again.
        /// </summary>
        void AutoRefresh()
        {
            List<Conn> conns;
            // Runs on the timer thread. Copies are taken so that Handle, which writes the same
            // entry back into AutoRefresh, never changes a dictionary being enumerated.
            lock (_conns) conns = _conns.ToList();
            foreach (Conn c in conns)
            {
                List<string> requests;
                lock (c.AutoRefresh) requests = c.AutoRefresh.Values.ToList();
                if (requests.Count == 0)
                    continue;
                // A text connection gets one code-9 message, however many forms it refreshes.
                if (c.Mode != Mode.Binary)
                    c.Write("Content:9!END!\r\n");
                else
                    requests.ForEach(r => Handle(c, r));
            }
        }

        #endregion

        #region News server

        /// <summary>
        /// A story of the news file: symbol|MM/dd/yyyy HH:mm:ss|types|source|storyCodes|headline|resourceID|text.
        /// </summary>
        void News(Conn c, string[] request)
        {
            // Read anew for each command; each line is split on "|" into the fields named above.
            List<string[]> stories = ReadLines("news").Select(l => l.Split('|')).ToList();
            switch (request[0])
            {
                case "Login":
                    // Streams the first seven fields of every story, so without the text, on its
                    // own thread, one line each.
                    Run(() => Stream(c, stories.Select(s => "News|" + string.Join("|", s.Take(7))).ToList(), l => l + "\r\n"));
                    break;
                case "QueryNews":
                    // Fields 3 and 4 bound the time range inclusively, and field 2 is the symbol,
                    // matched case-insensitively. A bad time throws and Serve logs it.
                    DateTime from = DateTime.ParseExact(request[3], "MM/dd/yyyy HH:mm:ss", Inv);
                    DateTime to = DateTime.ParseExact(request[4], "MM/dd/yyyy HH:mm:ss", Inv);
                    string lines = string.Concat(stories.Where(s => s[0].Equals(request[2], StringComparison.OrdinalIgnoreCase))
                        .Where(s => { DateTime t = DateTime.ParseExact(s[1], "MM/dd/yyyy HH:mm:ss", Inv); return t >= from && t <= to; })
                        .Select(s => "NewsResult|" + string.Join("|", s.Take(7)) + "\r\n"));
                    // When no story matches, nothing is sent.
                    if (lines.Length > 0)
                        c.Write(lines);
                    break;
                case "QueryStory":
                    // The client sends the resource ID with its non-word characters taken out.
                    string[] story = stories.FirstOrDefault(s => Regex.Replace(s[6], @"\W", "") == Regex.Replace(request[3], @"\W", ""));
                    // Only the first match is sent, as its symbol, resource ID and text.
                    if (story != null)
                        c.Write("StoryResult|" + story[0] + "|" + story[6] + "|" + story[7] + "\r\n");
                    break;
            }
        }

        #endregion
    }
}
