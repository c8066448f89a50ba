namespace SimpleFunctions;

internal static class LocalConstants
{
    public static readonly string ECO1_SMTP_SERVER = "mailhost.example";
    public static readonly string SMTP_SERVER = "192.168.1.5";
}
