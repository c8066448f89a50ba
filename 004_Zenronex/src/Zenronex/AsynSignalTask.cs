using System;
using System.Data.SqlClient;
using System.Threading;
using Zenronex.Data;


namespace Zenronex
{
    /// <summary>
    /// Provides an asynchronous one-way task execution on an interval
    /// </summary>
    public abstract class AsynSignalTask : IDisposable
    {
        private string newfilter = String.Empty;
        protected const int ONE_SECOND = 1000;

        //Device Login Management Variables 

        private static int _test = 0;
        private readonly object _syncLock = new object();
        private Timer _timer;
        private readonly double _interval;
        private readonly int _timeOut;
        private DateTime? _lastUpdated = null;
        private bool _stateProcessing;

        private delegate object RecurringTaskHandler();
        private delegate void RecurringTaskCompletedHandler(object state, DateTime timeStamp);

        //Device Login Management Variables 

        #region Events
        /// <summary>
        /// Sends the Kill, All Device Memory Freed signal to Device Manager
        /// </summary>
        public event AsynSignalTaskCompletedEventHandler Completed;
        
        /// <summary>
        /// Signals that all device information has successfully obtained for receipt by Device Manager
        /// </summary>
        public event OnLoginReceivedHandler OnLoginReceivedHandle;
        #endregion Events

        #region Constructors
        private AsynSignalTask()
        {
        }

        public AsynSignalTask(double interval)
        {
            _interval = interval;
        }

        public AsynSignalTask(double interval, int timeout)
        {
            _interval = interval;
            _timeOut = timeout;
        }
        #endregion Constructors
        
        #region Properties
        public double Interval
        {
            get { return _interval; }
        }

        public string UpdateFilter
        {
            get { return newfilter; }
            set { newfilter = value; }
        }

        public int Timeout
        {
            get { return _timeOut; }
        }

        public DateTime? LastUpdated
        {
            get { return _lastUpdated; }
            internal set { _lastUpdated = value; }
        }
        #endregion Properties
        
        #region Public Methods
        internal void StopTimer()
        {
            // The field is not cleared after disposal, so a later call to Kill or Dispose may
            // dispose the same timer again.
            if (_timer != null)
                _timer.Dispose();
        }

        /// <summary>
        /// Starts the Device Login Management process
        /// </summary>
        public void Start()
        {
            // Interval is in seconds, so it is scaled to milliseconds here; for example 2.5
            // becomes 2500. Convert.ToInt32 rounds a fractional millisecond value and throws
            // OverflowException once the product exceeds Int32.MaxValue.
            double dblIntervalInMilliseconds = Interval * ONE_SECOND; //Convert the seconds into milliseconds for our interval
            // A due time of 0 fires the first tick at once, on a thread-pool thread; the remaining
            // ticks follow every period.
            _timer = new Timer(OnTimer, null, 0, Convert.ToInt32(dblIntervalInMilliseconds));
        }

        public void Pause()
        {
        }

        /// <summary>
        /// Stops Timer and marks the Completed event to None
        /// </summary>
        public virtual void Kill()
        {
            // The timer is always disposed. During a run, the Completed subscribers are also
            // cleared.
            if (_timer != null)
            {
                _timer.Dispose();
            }
            if (_stateProcessing == true || _timer == null)
            {
                Completed = null;
            }
        }

        public void NewFilter(Object obj)
        {
            // A filter change made during a run is ignored, so the running task never sees the
            // filter change under it.
            if (!(_stateProcessing == true))
            {
                this.newfilter = (string) obj;
            }
        }
        #endregion Public Methods
        
        #region Private Methods
        private void OnTimer(Object state)
        {
            bool ownsRun = false;
            try
            {
                int id = Thread.CurrentThread.ManagedThreadId;
                // This is a quick check made before taking the lock, so overlapping ticks return
                // without waiting. The same check is repeated inside the lock because another tick
                // may have set the flag in the meantime.
                if (_stateProcessing == true)
                {
                    return;
                }
                lock (_syncLock)
                {
                    // Once the application reports it is no longer running, the timer is stopped
                    // from inside its own callback.
                    if (UserInfo.ProgramRunning == false)
                    {
                        Kill();
                        return;
                    }
                    if (!(_stateProcessing == true))
                    {
                        _stateProcessing = true;
                        ownsRun = true;
                        RecurringTaskHandler recurringTaskDelegate = OnRecurringTask;
                        IAsyncResult recurringTaskResult = recurringTaskDelegate.BeginInvoke(null, null);
                        // Timeout is also in seconds; for example 30 gives a 30000 ms wait. If the
                        // two-argument constructor was not used, the value is 0, and the wait
                        // lasts until the task has finished.
                        int iAsyncWaitInMilliseconds = Timeout > 0 ? Timeout * ONE_SECOND : System.Threading.Timeout.Infinite;

                        // The wait blocks this tick while holding _syncLock. If it returns false,
                        // EndInvoke is never called and the delegate keeps running in the
                        // background, so its result is dropped and LastUpdated stays unchanged.
                        if (recurringTaskResult.AsyncWaitHandle.WaitOne(iAsyncWaitInMilliseconds, false)) //Timeout is in seconds - conver to milliseconds
                        {
                            LastUpdated = DateTime.Now;
                            object result = recurringTaskDelegate.EndInvoke(recurringTaskResult);
                            // The cast assumes RecurringTask returns an object array. A null or
                            // any other type throws here and is logged by the catch below.
                            if (((object[]) result).Length > 0)
                            {
                                RecurringTaskCompletedHandler recurringTaskCompletedDelegate = OnRecurringTaskCompleted;
                                // The completion handler runs asynchronously, so the finally block
                                // may clear _stateProcessing while subscribers are still being
                                // notified.
                                recurringTaskCompletedDelegate.BeginInvoke(result, LastUpdated.Value, null, null);
                            }
                        }
                    }
                    else
                        return;
                }
            }
            catch (Exception e)
            {
                Loggers.ExceptionLogger.WriteLog(e.Message + " -- " + e.StackTrace + " -- " + e.Source);
            }
            finally
            {
                // The flag is cleared only by the tick that set it, so a tick that returned
                // because another run was in progress leaves it alone.
                if (ownsRun)
                    _stateProcessing = false;
            }
        }
        #endregion Private Methods
        #region Protected Methods
        /// <summary>
        /// Recurring device login information based on the Interval value
        /// </summary>
        protected virtual object OnRecurringTask()
        {
            object result = null;
            try
            {
                result = RecurringTask();
            }
            catch (SystemException systemException)
            {
                // Rethrowing with "throw systemException" resets the stack trace. Exceptions that
                // do not derive from SystemException are swallowed, and null is returned.
                throw systemException;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Marshal back to the UI thread to handle the new device login information (callback)
        /// </summary>
        protected virtual void OnRecurringTaskCompleted(object state, DateTime timeStamp) //Original
        {
            try
            {
                RecurringTaskCompleted(state);
                DateTime lastUpdated = LastUpdated ?? DateTime.MinValue;
                // Subscribers are notified only when this completion's timestamp is not older than
                // the latest update, which suppresses results from older runs that finish late.
                if ((timeStamp >= lastUpdated) && (Completed != null))
                {
                    AsynSignalTaskCompletedEventHandler handler = Completed;
                    // The handler is copied to a local before invocation, so a concurrent Kill
                    // that sets Completed to null does not cause a null call.
                    SignalThreadSync.InvokeDelegate(handler, this,
                                                    new AsynSignalTaskCompletedEventArgs(state, lastUpdated));
                }
            }
            catch (SystemException systemException)
            {
                throw systemException;
            }
            catch (Exception)
            {
            }
        }
        #endregion Protected Methods

        #region System Domain Methods/Events
        public void Dispose()
        { Kill(); }
        #endregion

        #region Overridden Methods
        public abstract object RecurringTask();
        public abstract void RecurringTaskCompleted(object state);
        #endregion Overridden Methods
        
        public void OnLoginReceived(ConnectionEventArgs e)
        {
            if (OnLoginReceivedHandle != null)
            {
                OnLoginReceivedHandle(e);
            }
        }
    }


    /// <summary>
    /// Contains information about Task Signal completed calls
    /// </summary>
    public class AsynSignalTaskCompletedEventArgs : EventArgs
    {
        private readonly object _result;
        private readonly DateTime _lastUpdated;

        private AsynSignalTaskCompletedEventArgs()
        {
        }

        /// <summary>
        /// Initializes an instance of the AsynSignalTaskCompletedEventArgs class
        /// </summary>
        /// <param name="result">Resulting data</param>
        /// <param name="lastUpdated">Timestamp of the data</param>
        public AsynSignalTaskCompletedEventArgs(object result, DateTime lastUpdated) : this()
        {
            _result = result;
            _lastUpdated = lastUpdated;
        }

        /// <summary>
        /// Resulting data
        /// </summary>
        public object Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Timestamp of Resulting Data
        /// </summary>
        public DateTime LastUpdated
        {
            get { return _lastUpdated; }
        }
    }
}
