/*
 * A Logger whose file begins with a "Symbol, Time, Tick" header line; WriteLog passes messages
 * straight to the base.
 */
using Zenronex;

namespace Zenronex
{
    class TickLogger : Logger
    {
        public TickLogger(string logFile)
            : base(logFile)
        {
            base.WriteLog("Symbol, Time, Tick");
        }

        public override void WriteLog(string msg)
        {
            base.WriteLog(msg);
        }
    }
}
