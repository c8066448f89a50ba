// Stand-in for the Retlang messaging library (not served): only the members that
// 004_Zenronex and 006_SignalActiveX call. Channels publish to their subscriptions on the
// publishing thread; a subscription's filter runs there, and its callback runs on its fiber
// (FormFiber: the UI thread of the control it was given).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Retlang.Core;
using Retlang.Fibers;

namespace Retlang.Core
{
    public delegate bool Filter<T>(T msg);

    public interface IExecutor
    {
        void Execute(Action action);
    }

    public class DefaultExecutor : IExecutor
    {
        public void Execute(Action action) { action(); }
    }
}

namespace Retlang.Fibers
{
    public interface IFiber : IDisposable
    {
        void Start();
        void Enqueue(Action action);
    }

    /// <summary>Runs its actions on the thread of the control it was given.</summary>
    public class FormFiber : IFiber
    {
        private readonly ISynchronizeInvoke _invoker;
        private readonly IExecutor _executor;
        private bool _started, _disposed;
        private readonly List<Action> _pending = new List<Action>();

        public FormFiber(ISynchronizeInvoke invoker, IExecutor executor)
        {
            _invoker = invoker;
            _executor = executor;
        }

        public void Start()
        {
            Action[] pending;
            lock (_pending) { _started = true; pending = _pending.ToArray(); _pending.Clear(); }
            foreach (Action a in pending) Enqueue(a);
        }

        public void Enqueue(Action action)
        {
            lock (_pending)
            {
                if (_disposed) return;
                if (!_started) { _pending.Add(action); return; }
            }
            Action run = () => _executor.Execute(action);
            if (_invoker.InvokeRequired) _invoker.BeginInvoke(run, null);
            else run();
        }

        public void Dispose() { lock (_pending) { _disposed = true; _pending.Clear(); } }
    }
}

namespace Retlang.Channels
{
    public interface ISubscribable<T>
    {
        /// <summary>Receives a message on the publishing thread.</summary>
        void ReceiveOnProducerThread(T msg);
    }

    public interface IChannel<T>
    {
        bool Publish(T msg);
        IDisposable SubscribeOnProducerThreads(ISubscribable<T> subscriber);
    }

    public class Channel<T> : IChannel<T>
    {
        private readonly List<ISubscribable<T>> _subscribers = new List<ISubscribable<T>>();

        /// <summary>Hands the message to every subscriber; false when there is none.</summary>
        public bool Publish(T msg)
        {
            ISubscribable<T>[] subs;
            lock (_subscribers) subs = _subscribers.ToArray();
            foreach (ISubscribable<T> s in subs) s.ReceiveOnProducerThread(msg);
            return subs.Length > 0;
        }

        public IDisposable SubscribeOnProducerThreads(ISubscribable<T> subscriber)
        {
            lock (_subscribers) _subscribers.Add(subscriber);
            return new Unsubscriber(() => { lock (_subscribers) _subscribers.Remove(subscriber); });
        }

        private class Unsubscriber : IDisposable
        {
            private readonly Action _remove;
            public Unsubscriber(Action remove) { _remove = remove; }
            public void Dispose() { _remove(); }
        }
    }

    public class ChannelSubscription<T> : ISubscribable<T>
    {
        private readonly IFiber _fiber;
        private readonly Action<T> _receive;

        public ChannelSubscription(IFiber fiber, Action<T> receive)
        {
            _fiber = fiber;
            _receive = receive;
        }

        /// <summary>Runs on the publishing thread; a message it refuses never reaches the fiber.</summary>
        public Filter<T> FilterOnProducerThread { get; set; }

        public void ReceiveOnProducerThread(T msg)
        {
            if (FilterOnProducerThread == null || FilterOnProducerThread(msg))
                _fiber.Enqueue(() => _receive(msg));
        }
    }
}
