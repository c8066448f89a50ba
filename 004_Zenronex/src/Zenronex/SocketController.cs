/*
 * Runs a TCP client that connects on demand, sends ASCII text and receives data asynchronously,
 * reporting events through a StateObject's StateObjectChanged callback. Send calls Connect, which
 * resolves the host, starts BeginConnect and blocks on _connectDone until Connected signals it.
 * Connected posts the first receive, and ReadCallback keeps one receive outstanding, dispatching
 * each chunk by the state's mode. Failures clear bConnected and invoke the callback so listeners
 * learn of the disconnect. The StateObject passed to Send carries the socket, buffer and flags
 * through every callback.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
#endregion
namespace Zenronex
{
    public class SocketController
    {
        /// <summary>
        /// Static, so it is shared by every instance; the last connect that completes its wait
        /// overwrites it with its local endpoint text.
        /// </summary>
        public static string zhost_ = string.Empty;
        private string _serverIP;
        private int _serverPort;
        private System.Threading.ManualResetEvent _connectDone = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Holds the latest BeginConnect result so that Connected can tell whether a callback
        /// belongs to an earlier attempt.
        /// </summary>
        private IAsyncResult currentAsyncResult;


        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// Only the boolean result is returned and the description flags are discarded; when it is
        /// false, Connect skips the attempt.
        /// </summary>
        public static bool IsConnected()
        {
            int nDescription;
            bool result = InternetGetConnectedState(out nDescription, 0);
            return result;
        }

        /// <summary>
        /// The stored value is read only when Connect builds a new socket, so a change affects the
        /// next connection; unlike the constructor, this setter leaves any "BIN-" prefix in place.
        /// </summary>
        public string ServerIP
        {
            set { _serverIP = value; }
        }

        public int ServerPort
        {
            set { _serverPort = value; }
        }
        /// <summary>
        /// A case-insensitive "BIN-" prefix upper-cases the whole host and then removes every
        /// "BIN-", not just the first; for example "bin-a-bin-b" becomes "BIN-A-BIN-B" and then
        /// "A-B".
        /// </summary>
        public SocketController(string serverIP, int port)
        {
            _serverIP = serverIP;
            if (serverIP.StartsWith("BIN-", StringComparison.InvariantCultureIgnoreCase))
            {
                _serverIP = _serverIP.ToUpper();
                _serverIP = _serverIP.Replace("BIN-", "");
            }
            _serverPort = port;
        }

        /// <summary>
        /// Does nothing while the existing socket reports Connected, and otherwise builds a fresh
        /// socket; if there is no internet and no socket yet, it returns without any callback.
        /// </summary>
        private void Connect(StateObject stateObj)
        {
            try
            {
                if (!IsConnected())
                {
                    if (stateObj.workSocket != null)
                    {
                        Console.WriteLine("Not connected to internet");
                        stateObj.bConnected = false;
                        // Passing true lets the socket be reused after the disconnect.
                        stateObj.workSocket.Disconnect(true);
                    }
                    return;
                }

                // Errors inside this block are swallowed, so bConnected keeps its earlier value
                // and the check at the end decides whether listeners are notified.
                if (stateObj.workSocket == null || (!stateObj.workSocket.Connected))
                {
                    try
                    {
                        Socket clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        // Disabling linger makes Close return at once instead of waiting for
                        // unsent data.
                        LingerOption lingerOption = new LingerOption(false, 0);
                        clientSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, lingerOption);
                        clientSocket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, true);
                        // Only the first resolved address is used; an empty result throws here and
                        // is swallowed by the inner catch.
                        IPAddress[] hostIP = Dns.GetHostAddresses(_serverIP);
                        IPEndPoint remoteEP = new IPEndPoint(hostIP[0], _serverPort);

                        stateObj.workSocket = clientSocket;
                        currentAsyncResult = null;
                        _connectDone.Reset();
                        currentAsyncResult = clientSocket.BeginConnect(
                            remoteEP, new AsyncCallback(Connected), stateObj);
                        // Blocks the calling thread until Connected signals the event; it is reset
                        // before each attempt, so a reconnect waits for its own callback.
                        _connectDone.WaitOne();
                        zhost_ = clientSocket.LocalEndPoint.ToString();
                        stateObj.bConnected = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                stateObj.bConnected = false;
            }
            // Listeners are notified only when the attempt left the state disconnected.
            if (!stateObj.bConnected)
            {
                if (stateObj.StateObjectChanged != null)
                {
                    stateObj.StateObjectChanged(stateObj);
                }
            }
        }
        public static System.Threading.ManualResetEvent PacketReceived = new System.Threading.ManualResetEvent(false);
        public static List<Packet> PacketList = new List<Packet>();
        /// <summary>
        /// Copies the first size bytes into its own array, so later reuse of the source buffer
        /// cannot change a stored packet; size must not exceed the source length.
        /// </summary>
        public class Packet
        {
            public readonly byte[] Buffer;
            public readonly DateTime Timestamp;
            public Packet(DateTime timestamp, byte[] buffer, int size)
            {
                Timestamp = timestamp;
                Buffer = new byte[size];
                System.Buffer.BlockCopy(buffer, 0, Buffer, 0, size);
            }
        }
        public static object SyncRoot = new object();
        /// <summary>
        /// The finally block always sets _connectDone for a callback that gets past the
        /// stale-attempt check, so Connect is not left waiting after the caught connect errors.
        /// </summary>
        private void Connected(IAsyncResult iar)
        {
            // Callbacks from an earlier BeginConnect are ignored, so only the latest attempt
            // updates state and signals the wait in Connect; the latest one may arrive before
            // BeginConnect has returned its result.
            if (currentAsyncResult != null && iar != currentAsyncResult)
            {
                return;
            }

            StateObject state = (StateObject)iar.AsyncState;
            try
            {
                // EndConnect runs only when the socket reports Connected; otherwise bConnected is
                // left as it was.
                if (state.workSocket.Connected)
                {
                    state.workSocket.EndConnect(iar);
                    state.bConnected = true;
                    // Receives up to 65535 bytes into state.buffer, which must be at least that
                    // long.
                    state.workSocket.BeginReceive(state.buffer, 0, 65535, 0, new AsyncCallback(ReadCallback), state);
                }
            }
            catch (ArgumentException)
            {
                Console.WriteLine("connection messed argument exception");
                state.bConnected = false;
            }
            catch (SocketException)
            {
                Console.WriteLine("connection messed");
                state.bConnected = false;
            }
            finally
            {
                _connectDone.Set();
            }
            if (!state.bConnected)
            {
                if (state.StateObjectChanged != null)
                {
                    state.StateObjectChanged(state);
                }
            }
        }

        /// <summary>
        /// Shutdown is called only on a connected socket, and any error while closing is ignored.
        /// </summary>
        public void CloseSocket(Socket socket)
        {
            try
            {
                if (socket != null)
                {
                    if (socket.Connected)
                    {
                        socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                    }
                    socket.Close();
                    socket = null;
                    Console.WriteLine("filter socket closed");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each completed receive either dispatches the data and posts the next receive, or closes
        /// the socket and marks the state disconnected.
        /// </summary>
        public void ReadCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket handler = state.workSocket;
            if (handler == null)
            {
                return;
            }

            try
            {
                // The early return already notifies listeners, so the check at the end is not
                // reached on this path.
                if (!handler.Connected)
                {
                    state.bConnected = false;

                    if (state.StateObjectChanged != null)
                    {
                        state.StateObjectChanged(state);
                    }

                    return;
                }
                
                // A zero-byte read means the peer closed; no further receive is posted, the socket
                // is closed and listeners hear of the disconnect through the callback below.
                int bytesRead = handler.EndReceive(ar);
                state.bConnected = true;
                if (bytesRead == 0)
                {
                    Console.WriteLine("socket available 0 -- disconnected");
                    CloseSocket(handler);
                    state.bConnected = false;
                }
                if (bytesRead > 0)
                {
                    // In BINARY mode the data stays in state.buffer with its length in bytesRead;
                    // bytesRead and msgCount are updated only when a listener exists, and the next
                    // receive reuses the same buffer.
                    switch (state.mode)
                    {
                        case StateObject.Mode.BINARY:
                            if (state.StateObjectChanged != null)
                            {
                                state.bytesRead = bytesRead;
                                state.msgCount++;
                                state.StateObjectChanged(state);
                            }
                            break;
                        case StateObject.Mode.STRING:
                            // The earlier text is joined with the new ASCII chunk, and everything
                            // before the first "CONTENT:" (any case) is dropped; for example, an
                            // empty sb and the chunk "xxContent: a" give "Content: a".
                            String content = state.sb.ToString() + Encoding.ASCII.GetString(state.buffer, 0, bytesRead);
                            int indexOfContent = content.ToUpper().IndexOf("CONTENT:");
                            if (indexOfContent >= 0)
                            {
                                content = content.Substring(indexOfContent);
                            }
                            state.sb.Append(content);
                            // Returning here skips posting the next receive.
                            if (state.sb.Length == 0)
                            {
                                return;
                            }

                            if (state.StateObjectChanged != null)
                            {
                                state.msgCount++;
                                state.StateObjectChanged(state);
                            }

                            break;
                    }
                    // Keeps exactly one receive pending while the socket stays connected.
                    if (handler.Connected)
                    {
                        handler.BeginReceive(state.buffer, 0, 65535, 0, new AsyncCallback(ReadCallback), state);
                    }
                }
            }
            catch (Exception)
            {
                // Any error during dispatch or receive closes the socket, and listeners are
                // notified below.
                CloseSocket(handler);
                state.bConnected = false;
            }
            if (!state.bConnected)
            {
                if (state.StateObjectChanged != null)
                {
                    state.StateObjectChanged(state);
                }
            }
        }

        /// <summary>
        /// A null result or missing socket is ignored; EndSend is skipped when the socket no longer
        /// reports Connected.
        /// </summary>
        private void SendCompleted(IAsyncResult iar)
        {
            if (iar != null)
            {
                StateObject state = (StateObject)iar.AsyncState;
                if (state.workSocket != null)
                {
                    try
                    {
                        if (state.workSocket.Connected)
                        {
                            state.workSocket.EndSend(iar);
                        }
                    }
                    catch (Exception)
                    {
                        // CloseSocket shut the socket down while this send was in flight.
                        Console.WriteLine("send on a closed socket");
                        state.bConnected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Connects on demand before each send; the message is ASCII-encoded, so characters outside
        /// ASCII are sent as '?', and errors are written to the console rather than thrown.
        /// </summary>
        public void Send(String msg, StateObject obj)
        {
            try
            {
                Connect(obj);
                // The flag is forced true and then cleared if the socket is missing or not
                // connected after Connect.
                obj.bConnected = true;
                if (obj.workSocket == null || (!obj.workSocket.Connected))
                {
                    obj.bConnected = false;
                    Console.WriteLine("socket Disconnected");
                    return;
                }

                byte[] byteData = Encoding.ASCII.GetBytes(msg);
                // The send completes asynchronously; SendCompleted catches its own errors.
                obj.workSocket.BeginSend(byteData, 0, byteData.Length, SocketFlags.None, new AsyncCallback(SendCompleted), obj);

            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e.Message + " -- " + e.StackTrace);
            }
        }
    }
}
