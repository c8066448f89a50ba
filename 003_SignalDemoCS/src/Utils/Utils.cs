/*
 * Builds a machine identifier and stores it in a small config file. GetCPUID first reads the
 * motherboard serial number through WMI. If that value looks like a placeholder, it concatenates
 * the MAC addresses of IP-enabled network adapters instead. If that also looks like a placeholder,
 * it decrypts the first line of a stored Config.msc, which GetHardwareIDFromFile reads.
 * SaveHardwareIDToFile writes that file.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using NewZenronexDB;
using SignalActiveX;

namespace SignalDemoCS.Utils
{
    class Utils
    {
        internal static string GetCPUID(string path, string userPath)
        {
            string cpuInfo = "";
            try
            {
                ManagementObjectCollection mbsList = null;
                ManagementObjectSearcher mbs = new ManagementObjectSearcher();
                
                mbs = new ManagementObjectSearcher("select SerialNumber from Win32_BaseBoard");
                mbsList = mbs.Get();
                // When WMI returns several boards, the last board's serial number is the one kept.
                foreach (ManagementObject mo in mbsList)
                {                    
                    cpuInfo = mo["SerialNumber"].ToString();
                }
                // The value is trimmed, upper-cased and stripped of zeros before matching. For
                // example, "000000" becomes "" and "111" reduces to "" in the "1" test, so both
                // count as placeholders, as does any serial containing "12345".
                string a = cpuInfo.Trim().ToUpper().Replace("0", "");
                if (a == "NONE" || a == "" || a == "N/A" || (a.Replace("0", "") == "") || (a == "BASE BOARD SERIAL NUMBER")
                    || (a == "TO BE FILLED BY O.E.M.") || (a == "OEM") || (a.Replace(".", "").Trim() == "") || (a.Replace("1", "") == "")
                    || (a.Replace("NONE1", "").Trim() == "") || (a.Replace("NOT APPLICABLE", "").Trim() == "")
                    || (a.Replace("UNKNOW", "").Trim() == "") || (a.Replace("UNKNOWN", "").Trim() == "") || (a.Replace("INVALID", "").Trim() == "")
                    || a.Contains("12345"))
                {
                    cpuInfo = "";
                    string oldMac = "";
                    mbs = new ManagementObjectSearcher(
                    "Select MacAddress,IPAddress from Win32_NetworkAdapterConfiguration where IPEnabled=TRUE");
                    mbsList = mbs.Get();

                    foreach (ManagementObject mo in mbsList)
                    {
                        // The inner loop runs once per IPAddress entry, and the oldMac comparison
                        // stops a repeated MAC from being appended. An adapter with both IPv4 and
                        // IPv6 addresses therefore adds its MAC once, and adapters' MACs are
                        // joined with no separator.
                        for (int i = 0; i < ((Array)mo["IPAddress"]).Length; i++)
                        {
                            string newMac = mo["MacAddress"].ToString();
                            if (newMac != oldMac)
                            {
                                cpuInfo = cpuInfo + newMac;
                            }
                            oldMac = newMac;
                        }
                    }
             
                    a = cpuInfo.Trim().ToUpper().Replace("0", "");
                    if (a == "NONE" || a == "" || a == "N/A" || (a.Replace("0", "") == "") || (a == "BASE BOARD SERIAL NUMBER")
                    || (a == "TO BE FILLED BY O.E.M.") || (a == "OEM") || (a.Replace(".", "").Trim() == "") || (a.Replace("1", "") == "")
                    || (a.Replace("NONE1", "").Trim() == "") || (a.Replace("NOT APPLICABLE", "").Trim() == "")
                    || (a.Replace("UNKNOW", "").Trim() == "") || (a.Replace("UNKNOWN", "").Trim() == "") || (a.Replace("INVALID", "").Trim() == "")
                    || a.Contains("12345"))
                    {
                        // The file lookup gets path and CommAppData, not userPath, and the line it
                        // reads is passed through DecryptValue.
                        cpuInfo = NewZenronexDBDAL.DecryptValue(GetHardwareIDFromFile(path, SignalsManager.Instance.CommAppData.ToString()));
                    }
                }
            }
            catch
            {
                // An exception from any WMI or fallback step lands here, and cpuInfo keeps
                // whatever it held at that point.
                Console.WriteLine("Couldn't Get ID from hardware");
            }
            // A null value, such as a null result from the decryption, is normalised so callers
            // always get a string.
            if (cpuInfo == null)
            {
                cpuInfo = "";
            }
            return cpuInfo;
        }

        internal static void SaveHardwareIDToFile(string hardwareID, string path, string userPath)
        {
            StreamWriter sw = null;
            try
            {
                // Passing false overwrites any existing Config.msc in userPath, so it holds only
                // this one line.
                sw = new StreamWriter(Path.Combine(userPath, "Config.msc"), false);
                sw.WriteLine(hardwareID);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in Saving settings");
                Console.WriteLine(ex.Message + " -- " + ex.Source);
            }
            finally
            {
                // sw is null when the constructor failed, so Close runs only for a writer that was
                // opened.
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        internal static string GetHardwareIDFromFile(string path, string userPath)
        {
            StreamReader sr = null;
            string txt = "";
            try
            {
                // The copy under path takes precedence, and userPath is checked only when path has
                // no Config.msc.
                if (File.Exists(Path.Combine(path, "Config.msc")))
                {
                    sr = new StreamReader(Path.Combine(path, "Config.msc"));
                    // Peek returns -1 for an empty file, which leaves txt as "".
                    if (sr.Peek() >= 0)
                    {
                        txt = sr.ReadLine();
                    }
                }
                else if (File.Exists(Path.Combine(userPath, "Config.msc")))
                {
                    sr = new StreamReader(Path.Combine(userPath, "Config.msc"));
                    if (sr.Peek() >= 0)
                    {
                        txt = sr.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in getting settings");
                Console.WriteLine(ex.Message + " -- " + ex.Source);
            }

            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            // After an error or when neither file exists, the empty string is returned.
            return txt;
        }
    }
}
