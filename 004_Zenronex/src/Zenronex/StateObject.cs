using System.Net.Sockets;
using System.Text;

namespace Zenronex
{
    /// <summary>
    /// Receive state of one connection of a SocketController: its socket, the receive buffer,
    /// the text gathered so far (text mode) or the decoder of the stream (binary mode).
    /// </summary>
    public class StateObject
    {
        public enum Mode
        {
            STRING,
            BINARY
        }

        public const int BufferSize = 65535;

        public Socket workSocket;
        public bool bConnected;
        public byte[] buffer = new byte[BufferSize];
        public int bytesRead;
        public int msgCount;
        public int totalSignalsReceived;
        public StringBuilder sb = new StringBuilder();
        public string sessionID = string.Empty;
        public string userName = string.Empty;
        public object decoder;
        public Mode mode = Mode.STRING;

        /// <summary>A field, not an event: SocketController raises it from outside.</summary>
        public StateObjectChangedEventHandler StateObjectChanged;
    }
}
