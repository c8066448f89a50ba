/*
 * Downloads an installer on a background worker and reports progress as a percentage. AutoUpdate1
 * runs on the worker and calls DownloadFile, which picks the file from flags set elsewhere.
 * Success or the error text is left in static fields for the rest of the program to read, and
 * DownloadedFile keeps where the installer was saved so it can be started later.
 */
using System;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Configuration;

public class AutoUpdate
{

    public static string DownloadMessage= "";
    public static bool DownloadComplete ;
    public static string DownloadedFile = "";
    /// <summary>
    /// The file names are appended straight onto this value, so it needs its trailing slash.
    /// </summary>
    public static string DownloadSite = ConfigurationManager.AppSettings["DownloadSite"] ?? "http://downloads.example/download/";

    public delegate void CallBackHandle(bool bDownloadComplete, string downloadMessage);
    public delegate void UpdateCallbackHandle();

    /// <summary>
    /// Returns the boxed success flag so it can serve as the worker's result. On success it also
    /// sets FrmUpgrade.Upgrade, which the exit handler in Program checks before it launches the
    /// file.
    /// </summary>
    public static object AutoUpdate1(BackgroundWorker worker, DoWorkEventArgs e)
    {
        DownloadComplete = true;

        bool bDllIsDownloaded = UpgradeZenronex.FrmUpgrade.DownloadDLL;

        bool downloaded = true;
        try
        {
            WebClient client = new WebClient();

            DownloadFile(worker);
            UpgradeZenronex.FrmUpgrade.Upgrade = true;
        }
        catch (Exception ex)
        {
            downloaded = false;
            // The exception is not rethrown; its message and stack trace are kept here to be
            // shown.
            DownloadMessage = "There was a problem running the download. " + ex.Message +" -- " + ex.StackTrace;
        }
        DownloadComplete = downloaded;
        return DownloadComplete;
    }

    private static void DownloadFile(BackgroundWorker bgWorker)
    {

        string url = DownloadSite + "NewSetup_Silent.exe";
        string path = Path.GetTempPath() + "\\NewZenronexSetup_Silent.exe";

        if (UpgradeZenronex.FrmUpgrade.DownloadDLL == true)
        {
            url = DownloadSite + "NewSetup_Activex.exe";
            path = Path.GetTempPath() + "\\NewZenronexSetup_Activex.exe";
        }

        // This check comes after the ACTIVEX one, so when both flags are set the paid installer
        // wins.
        if (UpgradeZenronex.Program.DownloadPaidVersion == true)
        {
            url = DownloadSite + "NewSetup_Silent_Paid.exe";
            path = Path.GetTempPath() + "\\NewZenronexSetup_Silent_Paid.exe";
            
        }
        DownloadedFile = path;



        // This first request is made only to read the length and is closed before a second request
        // does the download.
        Uri myUri = new Uri(url);
        HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(myUri);
        HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();

        long fileSize = myHttpWebResponse.ContentLength;

        myHttpWebResponse.Close();

        long totalDownloadedByte = 0;

        using (WebClient client = new WebClient())
        using (Stream input = client.OpenRead(new Uri(url)))
        {
            using (Stream output = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {

                int bytesRead = 0;
                byte[] buffer = new byte[81920];

                while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, bytesRead);
                   
                    totalDownloadedByte += bytesRead;
                    // ContentLength is -1 when the server sends none, so progress then stays at 0.
                    // Example: 40960 of 163840 bytes gives 0.25, reported as 25.
                    double percentage = fileSize > 0 ? totalDownloadedByte / (double)fileSize : 0;
                    int updateProgress = (int)(percentage * Convert.ToDouble(100));
                   
                    bgWorker.ReportProgress(updateProgress);

                }
             output.Close();
            }
            input.Close();
        }
    }
}
