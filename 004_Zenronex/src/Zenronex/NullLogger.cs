/*
 * Logger whose WriteLog discards messages, so nothing is ever buffered or written to the file.
 */
namespace Zenronex
{
    internal class NullLogger : Logger
    {
        public NullLogger(string logFile) : base(logFile)
        {
        }

        public override void WriteLog(string msg)
        {
        }
    }
}
