namespace Zenronex
{
    /// <summary>Values of Public.SERVER_TYPE beside Public.TYPE_FREE and TYPE_PAID.</summary>
    public class ServerType
    {
        public const int News = 2;
    }
}
