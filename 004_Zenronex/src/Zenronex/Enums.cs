/*
 * Status and action codes for connection, filter, signal and list events. Some members alias
 * others, so two sets of names map to one value.
 */
namespace Zenronex
{
    public enum ConnectionStatus
    {
        LoginFailed = 0,
        SignalServerLoginSucceed = 1,
        Logout = 2,
        ForceLogout = 3,
        NetworkError = 4,
        StartKeepAliveThread = 5,
        NotConnected = 6,
        Exception = 7,
        // The names that SignalActiveX's status switch uses for the statuses raised above.
        Connected = SignalServerLoginSucceed,
        MultipleConnection = ForceLogout,
        Disconnect = NetworkError,
        LinesUpdates = StartKeepAliveThread
    }

    public enum FilterAction
    {
        FilterRequest = 0,
        Refresh = 1,
        GainersLoser = 2,
        // The name that SignalActiveX uses: connect and receive, as FilterRequest.
        Login = FilterRequest
    }

    public enum ListType
    {
        eBrokers = 0,
        eUpgradeDowngrades = 1
    }

    public enum SignalAction
    {
        SignalRequest = 0,
        Timer = 1,
        Web = 2,
        Lights = 3,
        // The name that SignalActiveX uses: connect and receive, as SignalRequest.
        Login = SignalRequest
    }
}
