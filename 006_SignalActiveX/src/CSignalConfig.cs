/*
 * Holds shared settings and writes log lines to the console, prefixing errors and warnings and
 * stamping each line with the time and the managed thread id. The lock keeps a stamp and its text
 * together when threads log through these methods at once.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SignalActiveX
{
    class CSignalConfig
    {
        public static bool g_bDiagnoseSignal = true;
        public const int g_MinLogMsgThresholdSec = (10);

        public const int g_MaxCMDMsgQueueSz = 100;
        public const int g_MinCMDMsgQueuewaitMs = 5;

        public static void LogError(string sMsg)
        {
            Log("ERROR: " + sMsg);
        }

        public static void LogWarning(string sMsg)
        {
            Log("WARNING: " + sMsg);
        }

        public static void LogInfo(string sMsg)
        {
            Log(sMsg);
        }

        public static void LogExcptn(Exception ex)
        {
            Log(String.Format("ERROR: {0} \r\n {1}", ex.Message, ex.StackTrace));
        }

        private static string Log(string sText)
        {
            lock (Console.Out) // only one thread can write to console at a time..
            {
                // hh is the 12-hour clock with no AM/PM marker, so 1 am and 1 pm print alike.
                Console.Write("(" + DateTime.Now.ToString("hh:mm:ss") + " - " + Thread.CurrentThread.ManagedThreadId.ToString("00000") + ")" + "  ");
                Console.WriteLine(sText);
            }
            return sText;
        }

    }    
}
