/*
 * Reads push-server and display settings through INIFile and passes run directory, server type and
 * signal descriptions through to the static Public class. The push-server getters catch every
 * error and return fallbacks, while the config-string getters let errors propagate.
 */
using System;
using System.Data.SqlClient; 

namespace Zenronex
{
    public class MadData
    {
       	private int _ServerType = 0;
        private string _RunDir = string.Empty;
        public string RunDir
        {
        	get{return Public.RunDir;}
        }
        public int ServerType
        {
            get
            {
                return Public.SERVER_TYPE;
            }
            set
            {
                _ServerType = value;
            }
        }
        
       public void LoadSignalDescriptions()
		{
			    Public.LoadSignalDescriptions();
		}

        public string GetConfigStringSignal()
        {
            // There is no try block, so any exception from the read or from Trim reaches the
            // caller.
            string config = INIFile.ReadString("SignalServerFree", "ConfigStringSignal").Trim();
            return config;
        }

        public string GetConfigStringStockBreakingNews()
        {
            string config = INIFile.ReadString("SignalServerFree", "ConfigStringStockBreakingNews").Trim();
            return config;
        }
        public string GetPushServerIPAddress()
        {
            try
            {
                string ipaddress = INIFile.ReadString("SignalServerFree", "ServerIP").Trim();
                return ipaddress;
            }
            catch
            {
                // Any failure in the read or in Trim falls back to the loopback address.
                return "127.0.0.1";
            }
        }
        public int GetPushServerPort()
        {
            try
            {
                string port = INIFile.ReadString("SignalServerFree", "ServerPort").Trim();
                // Trimming first lets " 8080 " parse as 8080. An empty, non-numeric or
                // out-of-range value throws, is caught and gives 0.
                return Convert.ToInt32(port);
            }
            catch
            {
                return 0;
            }
        }
        public string GetSignalActiveXColumns()
        {
            // Reads the SignalActiveX section, not the SignalServerFree section used above.
            string columns = INIFile.ReadString("SignalActiveX", "ZOrder").Trim();
            return columns;
        }
    }
}
