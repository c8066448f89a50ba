/*
 * Starts the Windows Forms program. Main refuses to run twice in one process while
 * UserInfo.ProgramRunning is set, and a named mutex keeps a second process from starting. It then
 * checks the internet connection and runs the startup checks: agreement, user type, cobrand,
 * trading hours, email and upgrade. After that it runs TestForm inside the shared AppContext.
 * ExitApplication clears ProgramRunning, so Main checks that flag again after several steps and
 * returns early. When the application exits, App_ApplicationExit either launches a silent setup
 * program or logs the user out.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using SignalActiveX;
using Zenronex.Data;
using static Zenronex.Loggers;
using Zenronex;
using SignalDemoCS.Utils;
using SignalDemoCS.Data;
using System.Data.Linq;
using System.Diagnostics;
using System.IO;
using static Zenronex.Loggers;

using NewZenronexDB;
using System.Reflection;
using System.Net.NetworkInformation;
namespace SignalDemoCS
{
    static class Program
    {
        [DllImport("KERNEL32.DLL", EntryPoint = "SetProcessWorkingSetSize", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool SetProcessWorkingSetSize(IntPtr pProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);


        [DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentProcess", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetCurrentProcess();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [System.Runtime.InteropServices.DllImport("user32.dll")]

        static extern int SetForegroundWindow(IntPtr hWnd);


        [DllImport("user32.dll")]
        static extern int IsIconic(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern int ShowWindowAsync(IntPtr hWnd, int swCommand);

        /// <summary>
        /// Created by Main with initial ownership requested and released by ReleaseThread.
        /// ReleaseMutex throws unless the calling thread owns the mutex.
        /// </summary>
        internal static Mutex m = null;

        /// <summary>
        /// Shared across runs of Main: an existing context is exited and disposed before a new one
        /// is built.
        /// </summary>
        internal static ApplicationContext AppContext;

        internal static bool IsConnected()
        {
            int Desc; ;
            // Converts the wininet result to a bool and ignores the flags written to Desc.
            return Convert.ToBoolean(InternetGetConnectedState(out Desc, 0));
        }

        [STAThread]
        static void Main(string[] args)
        {

            // Must run before the first window is created in the process, or it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            // Main can be re-entered through StartZenronex. This flag stops a second start until
            // ExitApplication clears it.
            if (
                UserInfo.ProgramRunning
                )
            {
                return;
            }
            // Filled only when blank, so a directory set earlier is kept. App_ApplicationExit
            // later combines it with the setup file name.
            if (UserInfo.RunDirectory == "")
            {
                UserInfo.RunDirectory = Application.StartupPath;
            }
            UserInfo.ProgramRunning = true;
            SignalsManager.Instance.AppClosing = false;
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;


            bool isNew;
            // isNew is false when the name already exists, and in that case this process does not
            // get ownership.
            m = new Mutex(true, "ABC123ZYX654", out isNew);

            if (!isNew)
            {
                // bring up old if there
                bool running = false;
                // Only processes whose name is "Zenronex" are found. If no other match exists, a
                // message is shown and this copy quits anyway.
                foreach (Process proc in Process.GetProcessesByName("Zenronex"))
                {
                    // The current process is skipped by Id, and the first other match is brought
                    // forward.
                    if (proc.Id != Process.GetCurrentProcess().Id)
                    {
                        IntPtr pBefore = IntPtr.Zero;
                        pBefore = proc.MainWindowHandle;
                        // IsIconic returns nonzero for a minimized window, and only then is
                        // ShowWindow called before the window is brought to the foreground.
                        if (IsIconic(pBefore) != 0)
                        {
                            ShowWindow(pBefore, 9);
                        }

                        SetForegroundWindow(pBefore);
                        running = true;
                        break;
                    }
                }

                if (!running)
                {
                    MessageBox.Show("There is already an instance of this program running");
                }

                return;
            }


            if (!IsConnected())
            {
                MessageForm.Show("Your internet seems to be disconnected.  Please reconnect, then try restarting Zenronex.  Thank you.", "Zenronex");
                ExitApplication(null);
                return;
            }

            // Registered only after the connection check, so an exit caused by a missing
            // connection does not log out or launch setup.
            Application.ApplicationExit += new EventHandler(App_ApplicationExit);

            Application.EnableVisualStyles();


            StartUpItems.CheckEULAAndIDs();
            // A cancelled agreement has called ExitApplication, which clears ProgramRunning.
            if (!UserInfo.ProgramRunning)
                return;

            SignalsManager.Instance.Init();

            // check cobrand    
            int cbID;
            // The first argument is read as a cobrand ID. If it differs from the stored ID, the
            // database is updated before the ID is stored locally. Every argument is also scanned
            // for "TRIAL". For example, args {"5","TRIAL"} set cobrand 5 and then process a trial
            // user. A non-numeric first argument skips the cobrand step but is still scanned.
            if (args.Length > 0)
            {
                Console.WriteLine("Cobrand: {0}", args[0]);
                cbID = 0;
                if (int.TryParse(args[0], out cbID))
                {
                    if (cbID != SignalsManager.Instance.GetCobrandID())
                    {
                        NewZenronexDBDAL.UpdateCobrand(ZenronexUser.Instance.NewZenronexID, cbID);
                    }
                    SignalsManager.Instance.SetCobrandID(cbID);
                }


                foreach (string arg in args)
                {
                    if (arg == "TRIAL")
                    {
                        ZenronexUser.Instance.TrialUser = true;
                        StartUpItems.ProcessTrialUser();
                    }
                }
            }
            else
            {
                // Without arguments, free users are tracked as demo mode. If CheckFreeFullUser
                // fails, the program ends unless the cobrand ID is 3. Otherwise the cobrand data
                // is loaded and the current ID is written back to the database.
                if (SignalsManager.Instance.FreeUser)
                {
                    NewZenronexDBDAL.TrackUser(SignalsManager.Instance.NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.DemoMode, "");
                }
     
                if (!StartUpItems.CheckFreeFullUser())
                {
                    ZenronexUser.Instance.FreeFullUser = false;
                    if (SignalsManager.Instance.GetCobrandID() != 3)
                    {
                        ExitApplication(null);
                        return;
                    }
                }
                else
                {
                    ZenronexUser.Instance.FreeFullUser = true;
                }

                SignalActiveX.Data.CobrandData.LoadCobrandData(SignalsManager.Instance.GetCobrandID(), SignalsManager.Instance.CommAppData.ToString());
                // update cobrand
                NewZenronexDBDAL.UpdateCobrand(ZenronexUser.Instance.NewZenronexID, SignalsManager.Instance.GetCobrandID());
            }

            // The UTC time is converted to Eastern time. Outside 07:00–20:00 only a message is
            // shown, startup continues, and the email check is skipped. For example, 21:30 shows
            // the message, while 07:00 and 20:00 themselves count as inside the window.
            DateTime currentTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time");
            TimeSpan cTimeEST = currentTime.TimeOfDay;
            if (cTimeEST < new TimeSpan(07, 00, 0) || cTimeEST > new TimeSpan(20, 00, 0))
            {
                MessageForm.Show("The U.S. stock market is currently closed. Please log back in between 7am and 8pm EST. Thank You.", SignalActiveX.Data.CobrandData.ProgramName);
            }
            else
            {
                if (!StartUpItems.CheckValidatedEmail())
                {
                    ExitApplication(null);
                    return;
                }
            }

            StartUpItems.CheckUpgrade();
            // "Upgrade Now" has ended the program so that the installer runs.
            if (!UserInfo.ProgramRunning)
                return;
            StartUpItems.LoadSampleScanTypes();
            StartUpItems.LoadESignalTYpes();

            {
                #region orig
                // Exits the previous context's message loop before replacing it, so a re-entered
                // Main starts from a fresh context.
                if (AppContext != null)
                {
                    AppContext.ExitThread();
                    AppContext.Dispose();
                    AppContext = null;
                }

                AppContext = new ApplicationContext(new LoginFrm());

               if(SignalsManager.Instance.GetConfigShowVideo()) {
                    VideoStartup vStartup = new VideoStartup();
                    vStartup.ShowDialog();
               }
                // The host's ShutdownProgram has closed the dialog and ended the program.
                if (!UserInfo.ProgramRunning)
                    return;

                Console.WriteLine("Time: " + currentTime.ToString());
                // When bForceUpgrade is set, no message loop runs and Main simply returns.
                if (!GlobalValues.bForceUpgrade)
                {
                    SignalsManager.Instance.FreeUser = true;
                    // An outside host's user (StartZenronex) logs in with the host's credentials.
                    if (ZenronexUser.Instance.ActiveXUser)
                        ActiveX.LoginUser();
                    // Replaces the context's main form. Closing TestForm ends the context's
                    // message loop and Application.Run returns.
                    AppContext.MainForm =new TestForm();
                    Application.Run(AppContext);
                }

                GC.KeepAlive(m);
                #endregion
            }
        }


        /// <summary>
        /// Logs the exception with a timestamp. Handling this event does not stop the runtime from
        /// ending the process.
        /// </summary>
        static void UnhandledExceptionHandler(
                  object sender,
                  UnhandledExceptionEventArgs e)
        {
            //First log it
            Exception ex = (Exception)e.ExceptionObject;
            ExceptionLogger.WriteLogWithTime(ex);
        }

        /// <summary>
        /// In the upgrade case, this launches the setup program from the run directory and returns,
        /// so neither logout nor logout tracking happens.
        /// </summary>
        private static void App_ApplicationExit(object sender, EventArgs e)
        {
            // upgrade
            if (GlobalValues.Upgrade)
            {
                string fileName = Path.Combine(UserInfo.RunDirectory, "NewZenronexSetup_Silent.exe");
                Process.Start(fileName);
                return;
            }

            // Logs the user out through the manager and then records a Logout action for the same
            // ID and user name.
            SignalsManager.Instance.LogoutUser();
            {
                NewZenronexDBDAL.TrackUser(SignalsManager.Instance.NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.Logout, "");
            }
        }

        /// <summary>
        /// Takes object so it can serve as a ParameterizedThreadStart target. The argument must be
        /// a string[], or the cast throws. While ProgramRunning is still true, Main returns at
        /// once.
        /// </summary>
        internal static void StartZenronex(object args)
        {
            Main((string[])args);
        }

        /// <summary>
        /// Closes the given form, if any, and clears ProgramRunning so that Main's later checks
        /// return and a new start is allowed. It then calls Application.Exit, which raises
        /// ApplicationExit once the handler has been registered.
        /// </summary>
        internal static void ExitApplication(Form frm)
        {
            if (frm != null)
                frm.Close();
            UserInfo.ProgramRunning = false;
            Application.Exit();
        }

        internal static void ReleaseThread()
        {
            // Finds every process with this assembly's name, kills each one except the current
            // process, and then releases the mutex if it was created.
            Process[] prcesses =
            Process.GetProcessesByName(
            System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            foreach (var p in prcesses)
            {
                if (p.Id != Process.GetCurrentProcess().Id)
                    p.Kill();
            }
            if (m != null)
                m.ReleaseMutex();
        }


        [System.Runtime.InteropServices.DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        static internal Thread DLLThread = null;
    }
}
