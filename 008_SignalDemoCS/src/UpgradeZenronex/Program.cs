/*
 * Starts the upgrade form and passes it command-line flags that choose which installer is
 * downloaded. When the application exits after a successful download, the downloaded installer is
 * run.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Linq;

namespace UpgradeZenronex
{
    static class Program
    {
        public static bool DownloadPaidVersion = false;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ApplicationExit += new EventHandler(App_ApplicationExit);

            bool dlIsDll = false;
            // A flag must match a whole argument exactly, case included, and ACTIVEX and PAID may
            // both be given.
            if ( args.Length > 0 )
            {
                if (args.Contains("ACTIVEX") == true )
                {
                    dlIsDll = true;
                }
                if ( args.Contains("PAID") == true )
                {
                    DownloadPaidVersion = true;
                }
            }

            Application.Run(new FrmUpgrade(dlIsDll));
        }

        /// <summary>
        /// Runs at exit; the installer starts only if a successful download set FrmUpgrade.Upgrade,
        /// so a failed download launches nothing.
        /// </summary>
        private static void App_ApplicationExit(object sender, EventArgs e)
        {
            string path = "";
            if (FrmUpgrade.Upgrade == true)
            {
                path = AutoUpdate.DownloadedFile;
                Process.Start(path);
            }
        }
    }
}
