/*
 * Holds mail server settings for Functions.SendEmail, with SMTP_SERVER read from application
 * configuration when the type initializes.
 */
namespace SimpleFunctions;

internal static class LocalConstants
{
    public static readonly string ECO1_SMTP_SERVER = "mailhost.example";
    // appSettings key SMTP_SERVER in the program's .config file; the address below when unset
    public static readonly string SMTP_SERVER = System.Configuration.ConfigurationManager.AppSettings["SMTP_SERVER"] ?? "192.168.1.5";
}
