using System;
using System.IO;

namespace SignalActiveX
{
    /// <summary>
    /// The program's data folder, company\application under the machine-wide application data
    /// folder (or the user's when allUsers is false). The folder is created if it is missing.
    /// </summary>
    public class CommonApplicationData
    {
        private readonly string _path;

        public CommonApplicationData(string companyFolder, string applicationFolder, bool allUsers)
        {
            string root = Environment.GetFolderPath(allUsers ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData);
            _path = Path.Combine(Path.Combine(root, companyFolder), applicationFolder);
            Directory.CreateDirectory(_path);
        }

        public override string ToString()
        {
            return _path;
        }
    }
}
