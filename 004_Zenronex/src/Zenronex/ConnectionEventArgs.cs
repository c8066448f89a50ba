/*
 * Event data carrying one ConnectionInfo, fixed at construction and exposed to handlers only
 * through the read-only connectionInfo property.
 */
using System;
using System.Windows.Forms;

namespace Zenronex
{
    public class ConnectionEventArgs : EventArgs
    {
        private ConnectionInfo _connectionInfo;

        public ConnectionInfo connectionInfo
        {
            get { return _connectionInfo; }
        }

        public ConnectionEventArgs(ConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
        }
    }
}
