/*
 * Reads and writes keys of the app.ini file in the run directory through the Windows
 * private-profile functions in kernel32. The file path is fixed once, when the class is first
 * used. Reads return a string, falling back to an empty default when the key is missing; writes
 * and both kinds of delete go through the same write call.
 */
namespace Zenronex
{
    using Zenronex.Data;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;

    internal class INIFile
    {
        private static string FFileName = Path.Combine(UserInfo.RunDirectory, "app.ini");
        private static string def = "";

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        public static string ReadString(string section, string key)
        {
            // The buffer holds 1024 characters, so a longer value comes back cut short.
            StringBuilder lpReturnedString = new StringBuilder(0x400);
            GetPrivateProfileString(section, key, def, lpReturnedString, 0x400, FFileName);
            return lpReturnedString.ToString();
        }

        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        public static void WriteString(string section, string key, string strVal)
        {
            WritePrivateProfileString(section, key, strVal, FFileName);
        }

        public static void DelKey(string section, string key)
        {
            // A null value makes WritePrivateProfileString remove the key from the section.
            WritePrivateProfileString(section, key, null, FFileName);
        }

        public static void DelSection(string section)
        {
            // A null key and null value remove the whole section with all its keys.
            WritePrivateProfileString(section, null, null, FFileName);
        }
    }
}
