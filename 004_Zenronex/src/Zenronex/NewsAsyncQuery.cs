namespace Zenronex
{
    /// <summary>
    /// News counterpart of SignalAsyncQuery in QueryFactory; only the shared instance is asked
    /// for (news itself comes through NewsServerClient).
    /// </summary>
    public class NewsAsyncQuery
    {
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private static NewsAsyncQuery _query;

        internal static NewsAsyncQuery GetInstance(string userName, string password)
        {
            if (_query == null)
            {
                _query = new NewsAsyncQuery();
                _query._userName = userName;
                _query._password = password;
            }
            return _query;
        }
    }
}
