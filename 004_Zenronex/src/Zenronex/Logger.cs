/*
 * Buffers log messages in memory and writes them to a file only when WriteLogtoFile is called. The
 * buffer and the file writer are both used under a lock on the StringBuilder, so WriteLog can be
 * called from several threads. The file stream is opened on the first flush that has content and
 * then kept open, with AutoFlush on, for later flushes.
 */
namespace Zenronex
{
    using ZenroNex.Data;
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Web.Hosting;

    public class Logger : ILogger
    {
        private string _logFile;
        private FileStream _fs;
        private StreamWriter _sw;
        private StringBuilder _logMessage = new StringBuilder();

        public Logger(string logFile)
        {
            this._logFile = logFile;
        }

        private void DeleteOldLogDirectories()
        {
        }

        /// <summary>
        /// Opens the stream only once; if opening throws, the error is swallowed and _sw stays
        /// null, which WriteLogtoFile checks before writing.
        /// </summary>
        private void Ready4Log()
        {
            try
            {
                if (this._sw == null)
                {
                  
                    this._fs = new FileStream(this._logFile, FileMode.OpenOrCreate);
                    this._sw = new StreamWriter(this._fs);
                    this._sw.AutoFlush = true;
                }
            }
            catch (Exception)
            {
            }
        }

        public virtual void WriteLog(string msg)
        {
            lock (this._logMessage)
            {   
                // Each message ends with CRLF, so the buffer holds one line per call.
                this._logMessage.Append(msg + "\r\n");
            }
        }

        public void WriteLogWithTime(string msg)
        {
            // The prefix is the local time of day with milliseconds, for example 14:03:07.125.
            this.WriteLog(DateTime.Now.ToString("HH:mm:ss.fff") + " " + msg);
        }

        public void WriteLogWithTime(Exception ex)
        {
            // Joins the time, message, source and stack trace with " -- " between them.
            this.WriteLog(string.Format("{0} {1} -- {2} -- {3}", new object[] { DateTime.Now.ToString("HH:mm:ss.fff"), ex.Message, ex.Source, ex.StackTrace }));
        }

        public void WriteLogtoFile()
        {
            lock (this._logMessage)
            {   
                if (this._logMessage.Length > 0)
                {
                    this.Ready4Log();
                    if (this._sw == null)
                    {
                        // When the file cannot be opened, the buffered text is kept for a later
                        // flush.
                        return;
                    }
                    // WriteLine adds one more line break after the buffered text, which already
                    // ends in CRLF.
                    this._sw.WriteLine(this._logMessage.ToString());
                    // The buffer is cleared only after the write has returned, so text is dropped
                    // only once it has been written.
                    this._logMessage.Remove(0, this._logMessage.Length);
                }
            }
        }
    }
}
