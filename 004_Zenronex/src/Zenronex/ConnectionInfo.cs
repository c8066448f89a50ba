/*
 * Carries the state of one connection as a connected flag, a message text and a ConnectionStatus
 * value, each a plain read-write property over its own private field with no checks.
 */
namespace Zenronex
{
    public class ConnectionInfo
    {
        private bool _connected;
        /// <summary>
        /// Starts as an empty string, so ConnectionMsg is never null unless a caller sets it to
        /// null.
        /// </summary>
        private string _connectionMsg = string.Empty;
        private ConnectionStatus _connectionStatus;

        public bool Connected
        {
            get
            {
                return this._connected;
            }
            set
            {
                this._connected = value;
            }
        }

        public string ConnectionMsg
        {
            get
            {
                return this._connectionMsg;
            }
            set
            {
                this._connectionMsg = value;
            }
        }

        public ConnectionStatus connectionStatus
        {
            get
            {
                return this._connectionStatus;
            }
            set
            {
                this._connectionStatus = value;
            }
        }
    }
}
