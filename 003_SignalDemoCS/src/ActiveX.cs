/*
 * Lets an embedding host start, version-check, query and shut down the program. StartZenronex
 * records the run directory, builds and registers the user, then runs Program.StartZenronex with
 * the given args on a new background STA thread. The static ActiveXUser and ActiveXPassword fields
 * keep the credentials that LoginUser later passes to SignalsManager. ShutdownProgram re-enters
 * itself on the program's thread before saving and exiting.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Zenronex;
using SignalActiveX;
using System.Runtime.InteropServices;

namespace SignalDemoCS
{
    public class ActiveX
    {
        /// <summary>
        /// Main entry point from ZenronexActiveX
        /// </summary>
        
        internal static string ActiveXUser = "";
        internal static string ActiveXPassword = "";

        private static Int32 dllthreadid = 0;

        public static void StartZenronex(string[] args, string startupPath, string userName, string exchanges, bool paidUser)
        {
            Zenronex.Data.UserInfo.RunDirectory = startupPath;
            ActiveX activeX = new ActiveX();
            activeX.StartZenronex1(args, userName, exchanges, paidUser);
        }

        public void StartZenronex1(string[] args, string userName, string permissions, bool paidUser)
        {
            // args[0] must parse as an integer; the name looked up from it is joined to the user
            // name with an underscore.
            userName = NewZenronexDB.NewZenronexDBDAL.GetCobrandName(Convert.ToInt32(args[0])) + "_" + userName;
            NewZenronexDB.NewZenronexDBDAL.AddNewActiveXUser(userName,"ZENRONEX",permissions.Contains("NYSE"),permissions.Contains("NASDAQ"),permissions.Contains("AMEX"));
            Zenronex.ZenronexUser.Instance.UserName = userName;
            Zenronex.ZenronexUser.Instance.Password = "ZENRONEX";
            int daysJoined = NewZenronexDB.NewZenronexDBDAL.GetDaysSinceJoinedZenronex(userName);
            // This reduces to paidUser or daysJoined <= 30.
            if (paidUser || !paidUser && daysJoined <= 30)
            {
                Zenronex.ZenronexUser.Instance.ActiveXUser = true;
            }
            else
            {
                // args[0] is incremented before it reaches the new thread, so "3" becomes "4".
                args[0] = ((int.Parse(args[0])) + 1).ToString();
            }

            ActiveXUser = userName;
            ActiveXPassword = "ZENRONEX";
            Program.DLLThread = new Thread(Program.StartZenronex);
            // The counter keeps thread names distinct across starts: MAINDLLTHREAD0, then
            // MAINDLLTHREAD1.
            Program.DLLThread.Name = "MAINDLLTHREAD" + dllthreadid.ToString();
            dllthreadid++;
            // A background thread does not keep the process alive; STA is required for the Windows
            // Forms windows it creates.
            Program.DLLThread.IsBackground = true;
            Program.DLLThread.SetApartmentState(ApartmentState.STA);
            Program.DLLThread.Start(args);            
        }

        public static bool CheckVersion()
        {
            bool forceUpdate = false;
            // The result is whether NeedNewVersion reports a newer version than this assembly's.
            if (NewZenronexDB.NewZenronexDBDAL.NeedNewVersion(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), ref forceUpdate))
            {               
                return true;
            }
            return false;
        }

        public static bool IsProgramRunning()
        {
            return Zenronex.Data.UserInfo.ProgramRunning;
        }

        public static void ShutdownProgram() 
        {
            if (Zenronex.Data.UserInfo.ProgramRunning)
            {
                // The host calls from its own thread. The windows are saved and closed on the
                // program's thread, reached through whichever of its windows is open (a start-up
                // dialog or the main windows): Application.Exit ends the message loop of the thread
                // that calls it, and under Mono it closes every window on that thread.
                Form owner = MessageForm.ProgramWindow();
                if (owner != null && owner.InvokeRequired)
                {
                    // Invoke blocks until the re-entered call finishes, where InvokeRequired is
                    // false and the save and exit run.
                    owner.Invoke(new ThreadStart(ShutdownProgram));
                    return;
                }
                SignalActiveX.SignalsManager.Instance.SaveAllForms("");
                Program.ExitApplication(null);
            }
        }

        internal static void LoginUser()
        {
            // These credentials stay empty until StartZenronex1 has set them.
            SignalActiveX.SignalsManager.Instance.LoginUser(ActiveXUser, ActiveXPassword, true);
        }
    }
}
