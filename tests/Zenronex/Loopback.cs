using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ZenronexTests
{
    // A server on 127.0.0.1 for the tests: every request text read from a connection is handed to
    // the reply function, whose answer (bytes, or nothing when null) is written back on it.
    sealed class Loopback : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly List<Socket> sockets = new List<Socket>();
        readonly Func<string, byte[][]> reply;
        public readonly List<string> Requests = new List<string>();

        public Loopback(Func<string, byte[][]> reply)
        {
            this.reply = reply;
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public static byte[][] Text(string s) { return new[] { Encoding.ASCII.GetBytes(s) }; }

        public string Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port.ToString(); } }

        void Accept()
        {
            try
            {
                while (true)
                {
                    Socket s = listener.AcceptSocket();
                    lock (sockets) sockets.Add(s);
                    new Thread(() => Serve(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Serve(Socket s)
        {
            byte[] buffer = new byte[65536];
            try
            {
                int n;
                while ((n = s.Receive(buffer)) > 0)
                {
                    string request = Encoding.ASCII.GetString(buffer, 0, n);
                    lock (Requests) Requests.Add(request);
                    byte[][] answer = reply(request);
                    if (answer == null) continue;
                    foreach (byte[] part in answer)
                    {
                        s.Send(part);
                        Thread.Sleep(50);
                    }
                }
            }
            catch (Exception) { }
        }

        public bool WaitForRequest(string part)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (Requests)
                    if (Requests.Exists(r => r.Contains(part))) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        public void Dispose()
        {
            listener.Stop();
            lock (sockets) foreach (Socket s in sockets) s.Close();
        }
    }
}
