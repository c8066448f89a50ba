/*
 * Keeps one blocking TCP connection and passes what arrives, in order, to a subclass.
 * ConnectServer opens the socket and starts the subclass's StartRecieve on a background thread.
 * Packets given to StoreDataInList are queued and drained through ProcessPacket by one pool thread
 * at a time. CloseSocket clears startReceiveFlag and shuts the socket down, and Dispose simply
 * calls it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Zenronex
{
    /// <summary>
    /// Blocking TCP connection of the pull client: ConnectServer connects to RemoteServer and runs
    /// StartRecieve on a thread; the packets it stores are handed to ProcessPacket one at a time,
    /// in order, on a worker thread.
    /// </summary>
    abstract class Communication : IDisposable
    {
        protected Socket s;
        protected bool startReceiveFlag;
        private readonly Queue<string> _packets = new Queue<string>();
        private bool _processing;

        internal IPEndPoint RemoteServer { get; set; }

        internal abstract void ProcessPacket(string data);
        internal abstract void StartRecieve();

        protected void ConnectServer()
        {
            // A socket that is still connected is reused, so a repeated call starts no second
            // receiver thread. A closed socket is replaced.
            if (s != null && s.Connected)
                return;
            s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Connect blocks until the connection is made and throws a SocketException on failure,
            // in which case no receiver thread is started.
            s.Connect(RemoteServer);
            startReceiveFlag = true;
            Thread receiver = new Thread(StartRecieve);
            receiver.IsBackground = true;
            receiver.Start();
        }

        protected void CloseSocket()
        {
            startReceiveFlag = false;
            Socket socket = s;
            if (socket == null)
                return;
            try
            {
                if (socket.Connected)
                    socket.Shutdown(SocketShutdown.Both);
                socket.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// At most one worker drains the queue, because _processing is set and cleared only under
        /// the lock. A packet queued while the worker is finishing is either picked up by that
        /// worker or starts a new one. As a result, ProcessPacket calls never overlap and keep
        /// arrival order.
        /// </summary>
        protected void StoreDataInList(string packet)
        {
            lock (_packets)
            {
                _packets.Enqueue(packet);
                if (_processing)
                    return;
                _processing = true;
            }
            ThreadPool.QueueUserWorkItem(delegate
            {
                while (true)
                {
                    string next;
                    lock (_packets)
                    {
                        if (_packets.Count == 0)
                        {
                            _processing = false;
                            return;
                        }
                        next = _packets.Dequeue();
                    }
                    // Called outside the lock so that new packets can still be queued while one is
                    // being processed.
                    ProcessPacket(next);
                }
            });
        }

        public void Dispose()
        {
            CloseSocket();
        }
    }
}
