namespace Zenronex
{
    /// <summary>
    /// Reply codes of the pull signal server, the first field after "Content:"; the same numbers
    /// as Public.COMM_*.
    /// </summary>
    enum RequestType
    {
        login = Public.COMM_INFO,
        GetUid = Public.COMM_LOGIN,
        Error = Public.COMM_AUTHFAIL,
        GetSignal = Public.COMM_NEWSIGNAL,
        LogOut = Public.COMM_LOGOUT,
        RequestStockSignal = Public.COMM_SYMBOLLIST,
        ForceLogOut = Public.COMM_FORCELOGOUT
    }
}
