using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SignalActiveX;
using Xunit;
using Zenronex;

namespace Tests.MainProgram
{
    /// <summary>
    /// The start of SignalDemoCS.exe, run by its own entry point in an application domain of its
    /// own. With no database the ID is 0, so the licence agreement is shown.
    /// </summary>
    public class StartTests
    {
        static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        // The default scan's rows of the signals file, newest first.
        const string DefaultRows = "PLUG,GE,AAPL,F,XOM,IBM,MSFT,AAPL", NewHighs = "New Highs / New Lows: " + DefaultRows;

        /// <summary>
        /// Starts Main in a new domain whose helper thread answers the agreement (agree or cancel),
        /// leaves the program's windows open, closes every other dialog and lists the windows seen
        /// in "windows".
        /// </summary>
        static AppDomain Start(bool agree, out Thread main, params string[] args)
        {
            AppDomain domain = NewDomain(agree);
            main = new Thread(() => domain.ExecuteAssembly(Path.Combine(bin, "SignalDemoCS.exe"), args));
            main.IsBackground = true;
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            return domain;
        }

        static AppDomain NewDomain(bool agree)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = bin;
            setup.ConfigurationFile = Path.Combine(bin, "SignalDemoCS.exe.config");
            AppDomain domain = AppDomain.CreateDomain("SignalDemoCS start", null, setup);
            domain.SetData("agree", agree);
            domain.DoCallBack(AnswerWindows);
            return domain;
        }

        [Fact]
        public void CancellingTheAgreementEndsTheStart()
        {
            // The start saves its settings, which go back to what they were.
            WithStandIn(server =>
            {
                Thread main;
                AppDomain domain = Start(false, out main);
                bool ended = main.Join(60000);
                Assert.True(ended, "the start did not end");
                Assert.Equal("EULA", domain.GetData("windows"));
                // The trial check after the agreement would have made a free full user (no database).
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("freeFull", ZenronexUser.Instance.FreeFullUser));
                Assert.Equal(false, domain.GetData("freeFull"));
                CloseMutex(domain);
            });
        }

        /// <summary>
        /// Agreed, the start goes on to the main window with the default window; the File menu
        /// opens every kind of window, with rows from the servers' stand-in; Exit saves them and
        /// the next start reopens them.
        /// </summary>
        [Fact]
        public void AgreedStartOpensTheWorkspaceWhoseWindowsExitSavesAndTheNextStartReopens()
        {
            WithStandIn(server =>
            {
                Thread main;
                AppDomain domain = Start(true, out main);
                Assert.True(StandInProcess.WaitFor(() => Windows(domain).Contains("StartupForm"), 60000), "no main window: " + Windows(domain));
                Assert.Contains("EULA", Windows(domain));
                Assert.True(StandInProcess.WaitFor(() => Open(domain).Contains("Form1"), 10000), "no default window");

                domain.DoCallBack(() => OnMainWindow(m => FileMenu(m).Where(i => (string)i.Tag != "EXIT").ToList().ForEach(i => i.PerformClick())));
                string[] kinds = { "Form1", "FilterScanForm", "NewsGridForm", "IOIForm", "MadPicksForm", "MOCImbalanceForm" };
                Assert.True(StandInProcess.WaitFor(() => kinds.All(k => Open(domain).Contains(k)), 20000), Open(domain));
                // Signals, list-scan rows and streaming news from the stand-in.
                Assert.True(StandInProcess.WaitFor(() => new[] { "Form1", "FilterScanForm", "NewsGridForm" }.All(k => Open(domain).Contains(k + " rows")), 15000), Open(domain));
                string first = Open(domain);

                Exit(domain, main);

                domain = Start(true, out main);
                Assert.True(StandInProcess.WaitFor(() => Windows(domain).Contains("StartupForm") && kinds.All(k => Open(domain).Contains(k)), 60000), Open(domain));
                Assert.Equal(Count(first, "FilterScanForm"), Count(Open(domain), "FilterScanForm"));
                Assert.Equal(Count(first, "Form1"), Count(Open(domain), "Form1"));
                // Each reopened signal window shows its records once.
                Func<bool> once = () => Scans(domain).OrderBy(t => t).SequenceEqual(new[] { NewHighs, "Scan: " + DefaultRows, "Stocks moving on Breaking News: IBM,AAPL" });
                Assert.True(StandInProcess.WaitFor(once, 15000) && !StandInProcess.WaitFor(() => !once(), 3000), string.Join("; ", Scans(domain)));
                Exit(domain, main);
            });
        }

        /// <summary>
        /// In the started program: the news window's query by symbol and dates and a story in its
        /// own tab; the Mad Picks window's sound switch and the e-mail alerts dialog; the program
        /// settings from the Tools menu; the gainers and losers window's minimum volume.
        /// </summary>
        [Fact]
        public void NewsQueryAndStoryMadPicksSoundAndEmailSettingsAndMinimumVolumeRunInTheirWindows()
        {
            WithStandIn(server =>
            {
                Thread main;
                AppDomain domain = Start(true, out main);
                domain.SetData("email", "trader@mail.example");
                Assert.True(StandInProcess.WaitFor(() => Windows(domain).Contains("StartupForm") && Open(domain).Contains("Form1"), 60000), "no main window");
                domain.DoCallBack(() => OnMainWindow(m => FileMenu(m).Where(i => (string)i.Tag == "NEWS" || (string)i.Tag == "MADPICKS").ToList().ForEach(i => i.PerformClick())));
                Assert.True(StandInProcess.WaitFor(() => Open(domain).Contains("NewsGridForm rows") && Open(domain).Contains("MadPicksForm"), 15000), Open(domain));

                domain.DoCallBack(() => OnMainWindow(m =>
                {
                    Form news = Forms().First(f => f.GetType().Name == "NewsGridForm");
                    // The empty symbol box is laid out at its designed width, so a click reaches it.
                    AppDomain.CurrentDomain.SetData("symbolWidth", ((ToolStripTextBox)Field(news, "txtSymbol1")).Width);
                    ((ToolStripTextBox)Field(news, "txtSymbol1")).Text = "AAPL";
                    ((DateTimePicker)Field(news, "dtpStart")).Value = new DateTime(2026, 12, 14);
                    ((DateTimePicker)Field(news, "dtpEnd")).Value = new DateTime(2026, 12, 14);
                    news.GetType().GetMethod("btnSend_Click", Flags).Invoke(news, new object[] { null, null });
                }));
                Assert.True((int)domain.GetData("symbolWidth") >= 100, "symbol box width " + domain.GetData("symbolWidth"));
                Assert.True(StandInProcess.WaitFor(() => Query(domain, "rows") == "2", 10000), "query rows: " + Query(domain, "rows"));
                domain.DoCallBack(() => OnMainWindow(m =>
                {
                    // A double-click on the query's first row asks for its story.
                    Form news = Forms().First(f => f.GetType().Name == "NewsGridForm");
                    object query = Field(news, "zNewsActiveX2");
                    query.GetType().GetMethod("lvSignal_CellDoubleClick", Flags).Invoke(query, new object[] { null, new DataGridViewCellEventArgs(0, 0) });
                }));
                Assert.True(StandInProcess.WaitFor(() => Query(domain, "story").Length > 0, 10000), "no story tab");
                // A story in two categories is one row of the query.
                domain.DoCallBack(() => OnMainWindow(m =>
                {
                    Form news = Forms().First(f => f.GetType().Name == "NewsGridForm");
                    ((ToolStripTextBox)Field(news, "txtSymbol1")).Text = "TSLA";
                    ((DateTimePicker)Field(news, "dtpStart")).Value = new DateTime(2026, 12, 13);
                    ((DateTimePicker)Field(news, "dtpEnd")).Value = new DateTime(2026, 12, 13);
                    news.GetType().GetMethod("btnSend_Click", Flags).Invoke(news, new object[] { null, null });
                }));
                Assert.True(StandInProcess.WaitFor(() => Query(domain, "rows") == "1", 10000), "query rows: " + Query(domain, "rows"));

                domain.DoCallBack(() => OnMainWindow(m =>
                {
                    Form picks = Forms().First(f => f.GetType().Name == "MadPicksForm");
                    ((ToolStripButton)Field(picks, "soundBTN")).PerformClick();
                    AppDomain.CurrentDomain.SetData("sound", ((ZMadPicksGrid)Field(picks, "zmpGrid1")).SoundOn);
                    ((ToolStripButton)Field(picks, "emailBTN")).PerformClick();
                    ((ToolStripMenuItem)m.MainMenuStrip.Items[1]).DropDownItems[0].PerformClick();
                }));
                Assert.Equal(0, Convert.ToInt32(domain.GetData("sound")));
                Assert.True(StandInProcess.WaitFor(() => File.ReadAllText(server.Requests).Contains("email=trader@mail.example"), 5000));
                Assert.Contains("frmMadPickEmail", Windows(domain));
                Assert.Contains("SettingsFrm", Windows(domain));

                // Gainers and losers: a letter or a decimal point in the minimum volume is refused,
                // also while the price box is empty; a number and Enter send the new minimum to
                // the server.
                domain.DoCallBack(() => OnMainWindow(m => FileMenu(m).Single(i => (string)i.Tag == "GAINERSLOSERS").PerformClick()));
                domain.DoCallBack(() => OnMainWindow(m =>
                {
                    Form gainers = Forms().Last(f => f.GetType().Name == "FilterScanForm");
                    System.Reflection.MethodInfo keyPress = gainers.GetType().GetMethod("txtMinVolume_KeyPress", Flags);
                    ToolStripTextBox volume = (ToolStripTextBox)Field(gainers, "txtMinVolume");
                    KeyPressEventArgs letter = new KeyPressEventArgs('x'), point = new KeyPressEventArgs('.'), noPrice = new KeyPressEventArgs('y');
                    keyPress.Invoke(gainers, new object[] { volume, letter });
                    keyPress.Invoke(gainers, new object[] { volume, point });
                    ((ToolStripTextBox)Field(gainers, "txtMinLastPrice")).Text = "";
                    keyPress.Invoke(gainers, new object[] { volume, noPrice });
                    AppDomain.CurrentDomain.SetData("refused", letter.Handled + " " + point.Handled + " " + noPrice.Handled);
                    volume.Text = "5000000";
                    keyPress.Invoke(gainers, new object[] { volume, new KeyPressEventArgs('\r') });
                }));
                Assert.Equal("True True True", domain.GetData("refused"));
                Assert.True(StandInProcess.WaitFor(() => server.Count("MINVOL=5000000") > 0, 10000), "the minimum volume did not reach the server");

                Exit(domain, main);
            });
        }

        /// <summary>
        /// Two Hot Scans items of the signal window open windows titled with the item's text,
        /// each sending its own scan and showing the rows that meet it.
        /// </summary>
        [Fact]
        public void HotScansItemsOpenWindowsWithTheirTitlesAndScans()
        {
            WithStandIn(server =>
            {
                Thread main;
                AppDomain domain = Start(true, out main);
                Assert.True(StandInProcess.WaitFor(() => Open(domain).Contains("Form1 rows"), 60000), "no signal window: " + Windows(domain));
                Assert.True(StandInProcess.WaitFor(() => Scans(domain).Contains(NewHighs)), string.Join("; ", Scans(domain)));
                Click(domain, "Form1", "CHEAP");
                Click(domain, "Form1", "VOLPRICE");
                string cheap = "Cheap Stocks on the Rise (Under 15$): F", spike = "Volume and Price Spike with News in Last 1 Minute: NIO";
                // Each window shows its records once, and the first keeps its rows.
                Func<bool> once = () => Scans(domain).OrderBy(t => t).SequenceEqual(new[] { cheap, NewHighs, spike });
                Assert.True(StandInProcess.WaitFor(once, 15000) && !StandInProcess.WaitFor(() => !once(), 3000), string.Join("; ", Scans(domain)));
                Assert.True(server.Count(":1004=15") > 0 && server.Count(":20000=1") > 0);
                Exit(domain, main);
            });
        }

        /// <summary>
        /// The limited free start (a cobrand ID as the argument) shows one window at a time: List
        /// Scan replaces the signal window and ends its signal session, and the program keeps
        /// running past a keep-alive period; Gainers &amp; Losers and breaking news replace it in
        /// turn, each with rows, and closing the last window ends the program.
        /// </summary>
        [Fact]
        public void TheLimitedFreeStartReplacesItsWindowFromTheFileMenuAndEndsWithTheLast()
        {
            WithStandIn(server =>
            {
                Thread main;
                AppDomain domain = Start(true, out main, "0");
                Assert.True(StandInProcess.WaitFor(() => Open(domain) == "Form1 rows", 60000), Open(domain) + " / " + Windows(domain));
                Click(domain, "Form1", "LISTSCAN");
                Assert.True(StandInProcess.WaitFor(() => Open(domain) == "FilterScanForm rows", 15000), Open(domain));
                Assert.False(main.Join(35000), "the program ended: " + Windows(domain));
                Click(domain, "FilterScanForm", "gainersLosersToolStripMenuItem");
                Assert.True(StandInProcess.WaitFor(() => server.Count("/TOPGAINERSLOSERS") > 0 && Open(domain) == "FilterScanForm rows", 15000), Open(domain));
                Click(domain, "FilterScanForm", "stockBreakingNewsToolStripMenuItem");
                Assert.True(StandInProcess.WaitFor(() => Open(domain) == "Form1 rows", 15000), Open(domain));
                Click(domain, "Form1", "btnCloseForm");
                Assert.True(main.Join(30000), "closing the last window did not end the program");
                CloseMutex(domain);
            });
        }

        /// <summary>Clicks the item (a field of the window, or a menu item with that tag) of the program's open window of that kind.</summary>
        static void Click(AppDomain domain, string window, string item)
        {
            domain.SetData("click", new[] { window, item });
            domain.DoCallBack(() => OnMainWindow(m =>
            {
                string[] click = (string[])AppDomain.CurrentDomain.GetData("click");
                Form form = Forms().First(f => f.GetType().Name == click[0] && f.Visible);
                System.Reflection.FieldInfo field = form.GetType().GetField(click[1], Flags);
                (field != null ? (ToolStripItem)field.GetValue(form) : Items(form).First(i => (i.Tag as string) == click[1])).PerformClick();
            }));
        }

        /// <summary>Every item of the window's tool strips and their drop-downs.</summary>
        static IEnumerable<ToolStripItem> Items(Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (c is ToolStrip)
                    foreach (ToolStripItem i in ((ToolStrip)c).Items)
                    {
                        yield return i;
                        if (i is ToolStripDropDownItem)
                            foreach (ToolStripItem d in ((ToolStripDropDownItem)i).DropDownItems)
                                yield return d;
                    }
                foreach (ToolStripItem i in Items(c)) yield return i;
            }
        }

        /// <summary>The signal windows, each as "title: its symbols".</summary>
        static string[] Scans(AppDomain domain)
        {
            domain.DoCallBack(() => OnMainWindow(m => AppDomain.CurrentDomain.SetData("scans", Forms().Where(f => f.GetType().Name == "Form1")
                .Select(f => f.Text + ": " + string.Join(",", Grids(f).SelectMany(g => g.Rows.Cast<DataGridViewRow>()).Select(r => r.Cells["Symbol"].Value))).ToArray())));
            return (string[])domain.GetData("scans");
        }

        /// <summary>
        /// An outside host starts the program as examples/ActiveXHost does: the host's user logs in
        /// with its own name and password, the signal scan fills, and ShutdownProgram ends it.
        /// </summary>
        [Fact]
        public void AnOutsideHostsStartLogsInTheHostsUserAndFillsTheSignalScan()
        {
            WithStandIn(server =>
            {
                AppDomain domain = NewDomain(true);
                domain.DoCallBack(() => HostCall("StartZenronex", new[] { "0" }, AppDomain.CurrentDomain.BaseDirectory, "host", "NYSE,NASDAQ", false));
                Assert.True(StandInProcess.WaitFor(() => Open(domain).Contains("Form1 rows"), 60000), "no signals: " + Windows(domain));
                Assert.Equal(1, server.Count("/start?version=17&userName=Zenronex_host&password=ZENRONEX&"));
                Assert.Equal(0, server.Count("userName=&") + server.Count("uid=&"));

                domain.DoCallBack(() => HostCall("ShutdownProgram"));
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("running", HostCall("IsProgramRunning")));
                Assert.Equal(false, domain.GetData("running"));
                EndHost(domain);
            });
        }

        /// <summary>
        /// The host's ShutdownProgram while the video dialog is still open closes it on the
        /// program's thread, and the start ends there without logging in.
        /// </summary>
        [Fact]
        public void AnOutsideHostsShutdownDuringTheVideoDialogEndsTheStartWithoutLoggingIn()
        {
            WithStandIn(server =>
            {
                AppDomain domain = NewDomain(true);
                domain.SetData("leave", "VideoStartup");
                domain.DoCallBack(() => HostCall("StartZenronex", new[] { "0" }, AppDomain.CurrentDomain.BaseDirectory, "host", "NYSE,NASDAQ", false));
                Assert.True(StandInProcess.WaitFor(() => Windows(domain).Contains("VideoStartup"), 60000), "no video dialog: " + Windows(domain));

                domain.DoCallBack(() => HostCall("ShutdownProgram"));
                EndHost(domain);
                Assert.Equal(0, server.Count("/start?"));
            });
        }

        /// <summary>
        /// Waits for the program's thread that the host started to end after ShutdownProgram, and
        /// closes the mutex.
        /// </summary>
        static void EndHost(AppDomain domain)
        {
            domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("ended", ((Thread)ProgramField("DLLThread")).Join(30000)));
            Assert.Equal(true, domain.GetData("ended"));
            CloseMutex(domain);
        }

        /// <summary>Calls a static method of SignalDemoCS.ActiveX in the program's domain.</summary>
        static object HostCall(string method, params object[] args)
        {
            return System.Reflection.Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SignalDemoCS.exe"))
                .GetType("SignalDemoCS.ActiveX").GetMethod(method).Invoke(null, args);
        }

        const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;

        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Flags).GetValue(target);
        }

        /// <summary>The news window's query rows ("rows") or the text of its story tabs ("story").</summary>
        static string Query(AppDomain domain, string what)
        {
            domain.SetData("what", what);
            domain.DoCallBack(() => OnMainWindow(m =>
            {
                Form news = Forms().First(f => f.GetType().Name == "NewsGridForm");
                string answer = (string)AppDomain.CurrentDomain.GetData("what") == "rows"
                    ? Grids((Control)Field(news, "zNewsActiveX2")).First().Rows.Count.ToString()
                    : string.Concat(((System.Collections.IDictionary)Field(news, "m_Tabs")).Values.Cast<Control>().SelectMany(t => t.Controls.Cast<Control>()).Select(c => c.Text));
                AppDomain.CurrentDomain.SetData("answer", answer);
            }));
            return (string)domain.GetData("answer");
        }

        /// <summary>
        /// Runs test with the servers' stand-in, the settings file pointing at it and no saved
        /// windows in the program's data folder, whose files are put back afterwards.
        /// </summary>
        static void WithStandIn(Action<StandInProcess> test)
        {
            using (StandInProcess server = new StandInProcess())
            using (new DataFolderFiles())
            {
                foreach (string file in Directory.GetFiles(SignalsManager.Instance.CommAppData.ToString(), "*.xml"))
                    File.Delete(file);
                StandInProcess.UseSettings(server.Port);
                test(server);
            }
        }

        /// <summary>File, Exit in the program's main window: the program ends.</summary>
        static void Exit(AppDomain domain, Thread main)
        {
            domain.DoCallBack(() => OnMainWindow(m => FileMenu(m).Single(i => (string)i.Tag == "EXIT").PerformClick()));
            Assert.True(main.Join(30000), "Exit did not end the program");
            CloseMutex(domain);
        }

        /// <summary>
        /// Closes the named mutex of a program that has ended, as its process's end would, so that
        /// the next start is not taken for a second copy. The domain is not unloaded: Mono's GDI+
        /// kept calling into the images that the unloaded domain had read from streams.
        /// </summary>
        static void CloseMutex(AppDomain domain)
        {
            domain.DoCallBack(() => ((Mutex)ProgramField("m")).Close());
        }

        /// <summary>A static field of SignalDemoCS.Program, read in the program's domain.</summary>
        static object ProgramField(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == "SignalDemoCS")
                .GetType("SignalDemoCS.Program").GetField(name, Flags | System.Reflection.BindingFlags.Static).GetValue(null);
        }

        static string Windows(AppDomain domain)
        {
            return (string)domain.GetData("windows");
        }

        static int Count(string windows, string kind)
        {
            return windows.Split(',').Count(w => w.StartsWith(kind + " ") || w == kind);
        }

        /// <summary>The program's open windows, each with " rows" when one of its grids has rows.</summary>
        static string Open(AppDomain domain)
        {
            domain.DoCallBack(() =>
            {
                string open = "";
                OnMainWindow(m => open = string.Join(",", Forms().Where(f => f.Visible)
                    .Select(f => f.GetType().Name + (Grids(f).Any(g => g.Rows.Count > 0) ? " rows" : ""))));
                AppDomain.CurrentDomain.SetData("open", open);
            });
            return (string)domain.GetData("open");
        }

        static IEnumerable<DataGridView> Grids(Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (c is DataGridView) yield return (DataGridView)c;
                foreach (DataGridView g in Grids(c)) yield return g;
            }
        }

        static IEnumerable<ToolStripMenuItem> FileMenu(Form main)
        {
            return ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems.OfType<ToolStripMenuItem>();
        }

        /// <summary>
        /// The program's open windows. Windows Forms changes the list on the thread that opens or
        /// closes a window, inside a lock on the list, so it is copied inside that lock.
        /// </summary>
        static Form[] Forms()
        {
            lock (Application.OpenForms)
                return Application.OpenForms.Cast<Form>().ToArray();
        }

        /// <summary>Runs in the program's domain, on the main window's thread; nothing when there is none.</summary>
        static void OnMainWindow(Action<Form> action)
        {
            // Without the workspace (a limited free start), a signal window stands in for it.
            Form[] forms = Forms();
            Form main = forms.FirstOrDefault(f => f.GetType().Name == "StartupForm")
                ?? forms.FirstOrDefault(f => (f.GetType().Name == "Form1" || f.GetType().Name == "FilterScanForm") && f.Visible);
            if (main != null)
                main.Invoke(action, main);
        }

        /// <summary>
        /// Runs in the program's domain: answers the agreement as "agree" says, leaves the
        /// program's windows and the one named by "leave" open, closes any other window, and lists
        /// the windows seen in "windows".
        /// </summary>
        private static void AnswerWindows()
        {
            // SignalTask's LoadOther ends in Console.Read(), which must not wait for a terminal.
            Console.SetIn(new StringReader(""));
            bool agree = (bool)AppDomain.CurrentDomain.GetData("agree");
            string[] program = { "StartupForm", "TestForm", "Form1", "FilterScanForm", "NewsGridForm", "IOIForm", "MadPicksForm", "MOCImbalanceForm" };
            AppDomain.CurrentDomain.SetData("windows", "");
            List<Form> seen = new List<Form>();
            Thread answer = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(200);
                    Form f = Forms().FirstOrDefault(o => o.IsHandleCreated && !seen.Contains(o));
                    if (f == null) continue;
                    seen.Add(f);
                    string names = (string)AppDomain.CurrentDomain.GetData("windows");
                    AppDomain.CurrentDomain.SetData("windows", (names == "" ? "" : names + ",") + f.GetType().Name);
                    if (program.Contains(f.GetType().Name) || f.GetType().Name == (string)AppDomain.CurrentDomain.GetData("leave")) continue;
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        if (f.GetType().Name == "EULA" && agree) ((Button)f.AcceptButton).PerformClick();
                        else if (f.GetType().Name == "frmMadPickEmail" && AppDomain.CurrentDomain.GetData("email") != null)
                        {
                            f.Controls.OfType<TextBox>().First().Text = (string)AppDomain.CurrentDomain.GetData("email");
                            ((Button)f.AcceptButton).PerformClick();
                        }
                        else if (f.CancelButton != null) f.CancelButton.PerformClick();
                        else f.Close();
                    });
                }
            });
            answer.IsBackground = true;
            answer.Start();
        }
    }
}
