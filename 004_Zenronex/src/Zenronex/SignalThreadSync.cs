using System;
using System.ComponentModel;

namespace Zenronex
{
    /// <summary>
    /// Raises a delegate from a worker thread: each target that is a control (ISynchronizeInvoke)
    /// needing it is called on its own thread, the others directly.
    /// </summary>
    public static class SignalThreadSync
    {
        public static void InvokeDelegate(Delegate d, params object[] args)
        {
            if (d == null)
                return;
            foreach (Delegate target in d.GetInvocationList())
            {
                ISynchronizeInvoke sync = target.Target as ISynchronizeInvoke;
                if (sync != null && sync.InvokeRequired)
                    sync.BeginInvoke(target, args);
                else
                    target.DynamicInvoke(args);
            }
        }
    }
}
