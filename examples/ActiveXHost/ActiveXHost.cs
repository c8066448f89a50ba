// Example: plays the part of the outside host that loads SignalDemoCS.exe and drives the program
// through SignalDemoCS.ActiveX (no more than that host does).
//   ActiveXHost.exe [cobrand ID] [user name] [exchanges] [seconds to run]
using System;
using System.Threading;
using SignalDemoCS;

namespace ActiveXHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string cobrand = args.Length > 0 ? args[0] : "0";
            string userName = args.Length > 1 ? args[1] : "host";
            string exchanges = args.Length > 2 ? args[2] : "NYSE,NASDAQ";
            int seconds = args.Length > 3 ? int.Parse(args[3]) : 60;

            Console.WriteLine("new version needed: {0}", ActiveX.CheckVersion());
            ActiveX.StartZenronex(new[] { cobrand }, AppDomain.CurrentDomain.BaseDirectory, userName, exchanges, false);
            for (int i = 0; i < 100 && !ActiveX.IsProgramRunning(); i++)
                Thread.Sleep(100);
            Console.WriteLine("program running: {0}", ActiveX.IsProgramRunning());

            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (ActiveX.IsProgramRunning() && DateTime.Now < end)
                Thread.Sleep(500);
            ActiveX.ShutdownProgram();
            Thread.Sleep(2000);
            Console.WriteLine("program running: {0}", ActiveX.IsProgramRunning());
        }
    }
}
