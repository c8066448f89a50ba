using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using UpgradeZenronex;
using Xunit;

namespace Tests.Upgrader
{
    // The upgrader against the download site's stand-in (stubs/DownloadSite) on 127.0.0.1, serving
    // the setup's stand-in (stubs/NewSetup), which leaves a mark "<file>.ran" when started.
    public class UpgraderTests : IDisposable
    {
        /// <summary>
        /// The Program type is fetched by name from the upgrader's assembly; its static fields and
        /// methods are then used through reflection.
        /// </summary>
        static readonly Type Program = typeof(FrmUpgrade).Assembly.GetType("UpgradeZenronex.Program");
        /// <summary>
        /// The Guid makes the site folder unique to each test instance.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "UpgraderSite" + Guid.NewGuid().ToString("N"));
        HttpListener site;

        public UpgraderTests()
        {
            // Downloads are saved in the temp folder under the NewZenronexSetup_ prefix; clearing
            // them first keeps a file from an earlier run from passing a check.
            DeleteDownloads();
            Directory.CreateDirectory(Path.Combine(folder, "download"));
            // Binding to port 0 lets the system pick a free port. The listener is stopped at once,
            // so the site can take that port later.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            AutoUpdate.DownloadSite = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/download/";
            free.Stop();
            // The statics as a new process has them.
            AutoUpdate.DownloadMessage = "";
            AutoUpdate.DownloadedFile = "";
            AutoUpdate.DownloadComplete = false;
            FrmUpgrade.DownloadDLL = false;
            FrmUpgrade.Upgrade = false;
            // DownloadPaidVersion is a static field of Program, reset here by reflection.
            Program.GetField("DownloadPaidVersion").SetValue(null, false);
        }

        public void Dispose()
        {
            // site is null in tests that never call Serve.
            if (site != null)
                site.Close();
            Directory.Delete(folder, true);
            DeleteDownloads();
        }

        static void DeleteDownloads()
        {
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), "NewZenronexSetup_*"))
                File.Delete(file);
        }

        /// <summary>
        /// The same NewSetup.exe is copied under whatever name the test asks for; the returned path
        /// is used to compare bytes with the download.
        /// </summary>
        string Serve(string name)
        {
            string file = Path.Combine(folder, "download", name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewSetup.exe"), file);
            site = DownloadSite.Site.Serve(folder, new Uri(AutoUpdate.DownloadSite).Port);
            return file;
        }

        // Runs `run` with the message loop; `closeWhen` is asked every 50 ms about the upgrader's window,
        // which is closed after 30 s in any case.
        static void WithWindow(Action run, Func<FrmUpgrade, bool> closeWhen)
        {
            // The 30 s limit is counted from when WithWindow is called.
            DateTime end = DateTime.Now.AddSeconds(30);
            // A Windows Forms timer ticks on the UI thread, inside the message loop that run
            // starts.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    FrmUpgrade form = Application.OpenForms.OfType<FrmUpgrade>().FirstOrDefault();
                    // Ticks that find no upgrader window do nothing, so the timer keeps waiting
                    // until one opens.
                    if (form != null && (closeWhen(form) || DateTime.Now > end))
                        form.Close();
                };
                timer.Start();
                run();
            }
        }

        static void RunMain(Func<FrmUpgrade, bool> closeWhen, params string[] args)
        {
            try
            {
                // The assembly's entry point is Main; it gets args just as if they were typed on
                // the command line.
                WithWindow(() => typeof(FrmUpgrade).Assembly.EntryPoint.Invoke(null, new object[] { args }), closeWhen);
            }
            finally
            {
                // Main's exit handler ends with its process; Mono would run it after every later Application.Run here.
                Application.ApplicationExit -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler),
                    Program.GetMethod("App_ApplicationExit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static));
            }
        }

        static string Status(Form form)
        {
            return form.Controls.Find("lblStatus", true)[0].Text;
        }

        /// <summary>
        /// Each case pairs the activeX and paid flags with the file name the site must serve and
        /// the name it is saved under.
        /// </summary>
        [Theory]
        [InlineData(false, false, "NewSetup_Silent.exe", "NewZenronexSetup_Silent.exe")]
        [InlineData(true, false, "NewSetup_Activex.exe", "NewZenronexSetup_Activex.exe")]
        [InlineData(false, true, "NewSetup_Silent_Paid.exe", "NewZenronexSetup_Silent_Paid.exe")]
        public void DownloadsTheSetupWithProgress(bool activeX, bool paid, string served, string saved)
        {
            string file = Serve(served);
            // What Main does for the ACTIVEX and PAID arguments.
            Program.GetField("DownloadPaidVersion").SetValue(null, paid);
            FrmUpgrade form = new FrmUpgrade(activeX);
            ProgressBar bar = (ProgressBar)form.Controls.Find("progressBar1", true)[0];

            // closeWhen never asks to close, so the window ends by itself or at the 30 s limit.
            WithWindow(() => Application.Run(form), f => false);

            // DownloadMessage is passed as the failure message, so a failed download shows its
            // reason.
            Assert.True(AutoUpdate.DownloadComplete, AutoUpdate.DownloadMessage);
            Assert.True(FrmUpgrade.Upgrade);
            // A bar at 100 shows that progress was reported until the download finished.
            Assert.Equal(100, bar.Value);
            // Backslashes are turned into slashes, so GetFileName can find the name on systems
            // where only "/" separates paths.
            Assert.Equal(saved, Path.GetFileName(AutoUpdate.DownloadedFile.Replace('\\', '/')));
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(AutoUpdate.DownloadedFile));
        }

        [Fact]
        public void StartsTheDownloadedSetupOnExit()
        {
            Serve("NewSetup_Silent_Paid.exe");

            // The PAID argument makes Main choose the paid setup, which is the only file served
            // here.
            RunMain(form => false, "PAID");

            Assert.True(FrmUpgrade.Upgrade, AutoUpdate.DownloadMessage);
            string mark = AutoUpdate.DownloadedFile + ".ran";
            // The setup starts in a separate process, so the test polls for its mark up to 100
            // times at 100 ms, about 10 s in all.
            for (int i = 0; i < 100 && !File.Exists(mark); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(mark), "the downloaded setup was not started");
        }

        [Fact]
        public void ASiteThatIsDownShowsTheFailureAndStartsNothing()
        {
            string shown = null;

            // Nothing listens on the site's port; the window stays open with the message until it is closed.
            RunMain(form =>
            {
                shown = Status(form);
                // The window is closed as soon as the status shows the failure message; until then
                // the 30 s limit applies.
                return shown.StartsWith("There was a problem running the download.");
            });

            Assert.False(AutoUpdate.DownloadComplete);
            Assert.False(FrmUpgrade.Upgrade);
            // The text shown in the window is the same as the message AutoUpdate keeps.
            Assert.Equal(AutoUpdate.DownloadMessage, shown);
            // Neither a partial download nor a mark from a started setup may be left behind.
            Assert.False(File.Exists(AutoUpdate.DownloadedFile));
            Assert.False(File.Exists(AutoUpdate.DownloadedFile + ".ran"));
        }
    }
}
