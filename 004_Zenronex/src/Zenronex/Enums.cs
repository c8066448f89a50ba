namespace Zenronex
{
    public enum ConnectionStatus
    {
        LoginFailed = 0,
        SignalServerLoginSucceed = 1,
        Logout = 2,
        ForceLogout = 3,
        NetworkError = 4,
        StartKeepAliveThread = 5
    }

    public enum FilterAction
    {
        FilterRequest = 0,
        Refresh = 1,
        GainersLoser = 2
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
        Lights = 3
    }
}
