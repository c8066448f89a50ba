/*
 * Rate-limits a repeated message: Signal returns true on its first call after construction or
 * Reset, then at most once per configured number of seconds, each true restarting the interval.
 */
using System;

namespace SignalActiveX
{
    class CMsgTimer
    {
        private DateTime m_DateTime = DateTime.Now;
        private int m_SignalEverySec = 5;
        private bool m_bReset = true;

        public CMsgTimer(int iSignalEverySec)
        {
            m_SignalEverySec = iSignalEverySec;
            return;
        }

        public void Reset()
        {
            m_DateTime = DateTime.Now;
            m_bReset = true;
            return;
        }

        public bool Signal()
        {
            if (m_bReset == true)
            {
                m_DateTime = DateTime.Now;
                m_bReset = false;
                return true;
            }

            // The comparison is strict, so with 5 seconds a call exactly 5.0 s after the last true
            // still returns false.
            if (m_SignalEverySec < (DateTime.Now.Subtract(m_DateTime)).TotalSeconds )
            {
                m_DateTime = DateTime.Now;
                return true;
            }
            return false;
        }
    }
}
