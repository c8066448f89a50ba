using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SignalActiveX;

namespace Tests
{
    /// <summary>ServerStandIn.exe run as a process on a free port with the shipped data; its log is kept.</summary>
    public sealed class StandInProcess : IDisposable
    {
        /// <summary>
        /// Two levels up from the base directory, the folder that holds stubs.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        public readonly int Port;
        public readonly string Requests = Path.GetTempFileName();
        readonly Process process;
        readonly List<string> log = new List<string>();

        public StandInProcess()
        {
            // Three ports in a row, because the constructor waits for three "listening on" lines;
            // Port is the first of them.
            Port = FreePort(3);
            string data = Path.Combine(Root, "stubs", "ServerStandIn", "data");
            string args = string.Format("\"{0}\" {1} --signals \"{2}/signals.txt\" --quotes \"{2}/quotes.csv\" --news \"{2}/news.txt\" --imbalances \"{2}/imbalances.txt\" --requests \"{3}\" --interval 20 --refresh 400",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerStandIn.exe"), Port, data, Requests);
            process = new Process { StartInfo = new ProcessStartInfo("mono", args) { UseShellExecute = false, RedirectStandardOutput = true } };
            // The handler runs off the UI thread, hence the lock; a null Data marks the end of the
            // output.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (log) log.Add(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            // Waits at most 15 s for all three listeners before the tests connect.
            WaitFor(() => Count("listening on") == 3, 15000);
        }

        /// <summary>The requests that the stand-in has logged and that hold the text.</summary>
        public int Count(string text)
        {
            // Counts every logged line that holds the text, not only request lines; the lock
            // matches the one in the output handler.
            lock (log) return log.Count(l => l.Contains(text));
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit(5000);
            File.Delete(Requests);
        }

        /// <summary>A port that is free, with the next count - 1 ports free too.</summary>
        public static int FreePort(int count)
        {
            // Port 0 lets the system pick a free port, which is then released; its followers are
            // bound and released in turn. For example, a probe of 41000 with count 3 checks 41001
            // and 41002, and if either throws, a new probe starts. With count 1 the inner loop
            // does nothing.
            while (true)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                try
                {
                    for (int i = 1; i < count; i++)
                    {
                        TcpListener l = new TcpListener(IPAddress.Loopback, port + i);
                        l.Start();
                        l.Stop();
                    }
                    return port;
                }
                catch (SocketException) { }
            }
        }

        /// <summary>Waits, running the UI's messages, until done or the time is up.</summary>
        public static bool WaitFor(Func<bool> done, int ms = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // The condition is checked before the clock, so one already true returns true at once;
            // WaitFor(() => false, 500) only pumps messages for 500 ms.
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Gives SignalsManager the settings file of this machine (stubs/settings) with the port
        /// 5010 there made port, and the named settings changed; it is saved in the data folder
        /// and read as the program reads it.
        /// </summary>
        public static void UseSettings(int port, params string[] nameValues)
        {
            // Every element whose text is exactly 5010 gets the port; then each name and value
            // pair replaces the text of every element with that name, so nameValues needs an even
            // count.
            string xml = File.ReadAllText(Path.Combine(Root, "stubs", "settings", "ZenronexSettings.xml")).Replace(">5010<", ">" + port + "<");
            for (int i = 0; i < nameValues.Length; i += 2)
                xml = System.Text.RegularExpressions.Regex.Replace(xml, "<" + nameValues[i] + ">[^<]*<", "<" + nameValues[i] + ">" + nameValues[i + 1] + "<");
            string data = SignalsManager.Instance.CommAppData.ToString();
            File.WriteAllText(Path.Combine(data, SettingsFrm.SettingsFileName), xml);
            // Parsed back from the file just written, so the config is what the program would
            // read.
            Set(SignalsManager.Instance, "ZenronexConfig", SettingsFrm.ReadSettingsFromConfig(data));
        }

        public static object Config(string property)
        {
            object config = Get(SignalsManager.Instance, "ZenronexConfig");
            return config.GetType().GetProperty(property).GetValue(config);
        }

        public static object Get(object target, string field)
        {
            // Looks up fields declared on or visible through the runtime type; a missing name
            // gives GetField null and so a NullReferenceException.
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>Runs call; the message box that it opens is read and closed.</summary>
        public static List<string> Messages(Action call)
        {
            List<string> shown = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so it fires while call pumps messages,
            // such as inside a modal dialog's loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy, since closing a form changes OpenForms; setting
                // DialogResult ends a modal dialog.
                foreach (MessageForm form in Application.OpenForms.OfType<MessageForm>().Where(f => f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    shown.Add(form.Controls.OfType<TextBox>().First().Text);
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try { call(); }
            finally { timer.Dispose(); }
            return shown;
        }
    }

    /// <summary>The settings and workspace files in SignalsManager's data folder, put back as they were on Dispose.</summary>
    public sealed class DataFolderFiles : IDisposable
    {
        readonly string data = SignalsManager.Instance.CommAppData.ToString();
        readonly Dictionary<string, string> saved;

        public DataFolderFiles()
        {
            // Keyed by full path; only top-level xml files are saved.
            saved = Directory.GetFiles(data, "*.xml").ToDictionary(f => f, File.ReadAllText);
        }

        public void Dispose()
        {
            // Files that appeared after construction are deleted, then each saved file is
            // rewritten, which also recreates one that was deleted.
            foreach (string file in Directory.GetFiles(data, "*.xml").Where(f => !saved.ContainsKey(f)))
                File.Delete(file);
            foreach (var file in saved)
                File.WriteAllText(file.Key, file.Value);
        }
    }
}
