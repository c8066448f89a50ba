/*
 * Gives the application named log files under a dated folder and flushes them periodically.
 * InitLog must run first: it picks the base directory, creates TST_LOG and today's "_yyMMdd"
 * subfolder, deletes subfolders older than 14 days and starts the flush thread. Each logger
 * property creates its Logger on first use and registers it in LogWriterList, so the thread writes
 * it out every 20 seconds. Kinds switched off by the constants get one shared NullLogger instead.
 */
using System;
using System.Threading;
using System.Web.Hosting;
using System.Collections;
using Zenronex.Data;

namespace Zenronex
{
    public class Loggers
    {
        /// <summary>
        /// Switches read by GetLogger; a false flag makes that property return the shared
        /// NullLogger, so Profit and Loss messages are dropped.
        /// </summary>
        const bool EnabledOrderMsgLog = true;
        const bool EnabledQuoteMsgLog = true;
        const bool EnabledNewsEventsLog = true;
        const bool EnabledPELog = true;

        const bool EnabledFlipMsgLog = true;
        const bool EnabledProfitMsgLog = false;
        const bool EnabledLossMsgLog = false;

        const bool EnabledTickMsgLog = true;
        const bool EnabledExposureLog = true;
        const bool EnabledReplaceMsgLog = true;
        const bool EnabledMMDataLog = true;

        /// <summary>
        /// Today's log folder, set by InitLog; every logger file name is built from it, so a logger
        /// created before InitLog gets a path without this folder.
        /// </summary>
        private static string _logDir;

        private static Logger _orderLogger;
        private static Logger _quoteLogger;
        private static Logger _eventsLogger;
        private static Logger _mmDataLogger;

        private static Logger _flipLogger;
        private static Logger _lossLogger;
        private static Logger _profitLogger;
        private static Logger _peLogger;

        private static Logger _replaceLogger;
        private static Logger _exceptionLogger;

        private static Logger _exposureLogger;
        private static TickLogger _tickLogger;
        /// <summary>
        /// Returned for every disabled kind and never added to LogWriterList, so the flush thread
        /// never touches it.
        /// </summary>
        private static NullLogger _nullLogger = new NullLogger("");

        /// <summary>
        /// Every logger the properties create; each change in this class locks the list, which the
        /// flush thread also holds while writing.
        /// </summary>
        public static ArrayList LogWriterList = new ArrayList();

        /// <summary>
        /// Uses the host application's bin folder when an app.ini file exists there, otherwise
        /// UserInfo.RunDirectory; callers append folder names to the result directly.
        /// </summary>
        public static string GetRealAppPath()
        {
            string logDir = HostingEnvironment.ApplicationPhysicalPath + "bin\\";
            System.IO.FileInfo file = new System.IO.FileInfo(logDir + "app.ini");
            if (!file.Exists)
            {
                logDir = Zenronex.Data.UserInfo.RunDirectory;
            }
            return logDir;
        }

        public static void InitLog(string commonPath)
        {
            string logDir = GetRealAppPath();
            if (commonPath != "")
            {
                // A non-empty commonPath replaces the application path and gets a trailing
                // backslash, because the folder names are joined by plain concatenation.
                logDir = commonPath + "\\";
            }
            if (!System.IO.Directory.Exists(logDir + "TST_LOG"))
            {
                System.IO.Directory.CreateDirectory(logDir + "TST_LOG");
            }
            _logDir = logDir + "TST_LOG\\_" + DateTime.Now.ToString("yyMMdd");
            if (!System.IO.Directory.Exists(_logDir))
            {
                System.IO.Directory.CreateDirectory(_logDir);
            }
            string[] dirs = System.IO.Directory.GetDirectories(logDir + "TST_LOG\\");
            if (dirs.Length > 0)
            {
                foreach (string dir in dirs)
                {
                    string name = System.IO.Path.GetFileName(dir);
                    // Each subfolder name is read as '_' followed by a two-digit year, month and
                    // day, with 2000 added to the year. Every subfolder of TST_LOG must follow
                    // this pattern, because otherwise Substring, int.Parse or the DateTime
                    // constructor throws and InitLog stops before the thread starts.
                    string year = name.Substring(1, 2);
                    string month = name.Substring(3, 2);
                    string day = name.Substring(5, 2);
                    DateTime dirTime = new DateTime(int.Parse(year) + 2000, int.Parse(month), int.Parse(day));
                    // Age is measured from midnight of the folder's date, so a folder is removed
                    // once more than 14 days have passed since then; today's folder is never old
                    // enough.
                    if ((DateTime.Now - dirTime) > new TimeSpan(14, 0, 0, 0))
                    {
                        System.IO.Directory.Delete(dir, true);
                    }
                }
            }
            // Each InitLog call starts another flush thread, so calling it twice leaves two
            // threads flushing the same list.
            StartThread();
        }

        private static void StartThread()
        {
            Thread thread = new Thread(WriteLog);
            thread.Name = "LogThread";
            thread.IsBackground = true;
            thread.Start();
        }

        private static void WriteLog()
        {
            while (true)
            {
                // Flushes every registered logger while holding the list lock, so a property that
                // is creating a new logger waits for the pass to finish; the 20-second sleep runs
                // outside the lock, and the loop never ends.
                lock (Loggers.LogWriterList)
                {
                    for (int i = 0; i < Loggers.LogWriterList.Count; i++)
                    {
                        Logger logger = (Logger)Loggers.LogWriterList[i];
                        logger.WriteLogtoFile();
                    }
                }
                Thread.Sleep(1000 * 20);
            }
        }

        public static Logger TickLogger
        {
            get
            {
                if (_tickLogger == null)
                {
                    // The TickLogger subclass writes its own column header, and this logger is
                    // created regardless of the Enabled flags.
                    _tickLogger = new TickLogger(_logDir + "\\" + DateTime.Now.ToString("HHmmss") + "_Tick.txt");
                    lock (Loggers.LogWriterList)
                    {
                        Loggers.LogWriterList.Add(_tickLogger);
                    }
                }
                return _tickLogger;
            }
        }

        public static Logger ExposureLogger
        {
            get
            {
                if (_exposureLogger == null)
                {
                    _exposureLogger = new Logger(_logDir + "\\" + DateTime.Now.ToString("HHmmss") + "_Exposure.txt");
                    lock (Loggers.LogWriterList)
                    {
                        Loggers.LogWriterList.Add(_exposureLogger);
                    }
                    // The CSV header is written once, when the logger is first created.
                    _exposureLogger.WriteLog("Symbol, Side, Position, AvgPrice, Exposure");
                }
                return _exposureLogger;
            }
        }

        /// <summary>
        /// Shared lazy factory; the ref parameter lets one method fill whichever static field the
        /// caller passes. When a kind is disabled it returns _nullLogger and leaves the field null.
        /// Otherwise it creates the logger once, with a file named HHmmss_prefix.txt from the
        /// current time (e.g. 093105_Order.txt), and registers it for flushing.
        /// </summary>
        private static Logger GetLogger(bool enableLog, ref Logger logger, string prefix)
        {
            if (!enableLog)
            {
                return _nullLogger;
            }

            if (logger == null)
            {
                logger = new Logger(_logDir + "\\" + DateTime.Now.ToString("HHmmss") + "_" + prefix + ".txt");
                lock (Loggers.LogWriterList)
                {
                    Loggers.LogWriterList.Add(logger);
                }
            }

            return logger;
        }

        public static Logger OrderLogger
        {
            get
            {
                return GetLogger(EnabledOrderMsgLog, ref _orderLogger, "Order");
            }
        }

        public static Logger QuoteLogger
        {
            get
            {
                return GetLogger(EnabledQuoteMsgLog, ref _quoteLogger, "Quote");
            }
        }

        public static Logger NewsEventsLogger
        {
            get
            {
                return GetLogger(EnabledNewsEventsLog, ref _eventsLogger, "Events");
            }
        }


        public static Logger FlipLogger
        {
            get
            {
                return GetLogger(EnabledFlipMsgLog, ref _flipLogger, "Flip");
            }
        }

        public static Logger ProfitLogger
        {
            get
            {
                return GetLogger(EnabledProfitMsgLog, ref _profitLogger, "Profit");
            }
        }

        public static Logger LossLogger
        {
            get
            {
                return GetLogger(EnabledLossMsgLog, ref _lossLogger, "Loss");
            }
        }

        public static Logger PELogger
        {
            get
            {
                return GetLogger(EnabledPELog, ref _peLogger, "PE");
            }
        }

        public static Logger ReplaceLogger
        {
            get
            {
                return GetLogger(EnabledReplaceMsgLog, ref _replaceLogger, "Replace");
            }
        }

        public static Logger ExceptionLogger
        {
            get
            {
                // Exception logging cannot be switched off; it passes true instead of a flag.
                return GetLogger(true, ref _exceptionLogger, "Exception");
            }
        }

        public static Logger MMDataLogger(string symbol)
        {
            // All symbols share the one _mmDataLogger field, so only the first call's symbol names
            // the file (e.g. MMDataXYZ), and later calls with other symbols return that same
            // logger.
            return GetLogger(EnabledMMDataLog, ref _mmDataLogger, "MMData" + symbol);
        }
    }
}
