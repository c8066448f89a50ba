/*
 * Hands out one shared instance held in a static field; the first GetInstance call creates it and
 * stores the user name and password passed in.
 */
namespace Zenronex
{
    using System.Collections;
    using System.Runtime.CompilerServices;

    public class FilterScanSyncQuery
    {
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private static FilterScanSyncQuery _query;

        /// <summary>
        /// Builds a separate instance with empty credentials that is not the shared one returned by
        /// GetInstance.
        /// </summary>
        public FilterScanSyncQuery()
        {
        }

        /// <summary>
        /// Later calls return the existing instance and ignore their arguments, so the credentials
        /// from the first call are the ones kept.
        /// </summary>
        internal static FilterScanSyncQuery GetInstance(string userName, string password)
        {
            if (_query == null)
            {
                _query = new FilterScanSyncQuery();
                _query._userName = userName;
                _query._password = password;
            }
            return _query;
        }

        private void LoadConfigs()
        {
        }

        public ArrayList GetScanResult(bool useSavedConfig)
        {
            ArrayList list = new ArrayList();
            return list;
        }

        public void ShowSavedConfig()
        {
        }
    }
}
