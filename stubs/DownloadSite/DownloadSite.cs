// Stand-in for the vendor's download site (http://downloads.example/download/, the upgrader's
// DownloadSite setting): serves the files of a folder over HTTP on 127.0.0.1.
// Usage: mono DownloadSite.exe <folder> <port>   (then http://127.0.0.1:<port>/download/... is <folder>/download/...)
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace DownloadSite
{
    public static class Site
    {
        static void Main(string[] args)
        {
            Serve(args[0], int.Parse(args[1]));
            Console.WriteLine("Serving " + args[0] + " on http://127.0.0.1:" + args[1] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Serve(string folder, int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    try
                    {
                        string file = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/')));
                        if (File.Exists(file))
                        {
                            byte[] bytes = File.ReadAllBytes(file);
                            context.Response.ContentLength64 = bytes.Length;
                            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        }
                        else
                        {
                            context.Response.StatusCode = 404;
                        }
                        context.Response.Close();
                    }
                    catch (Exception ex)
                    {
                        // The upgrader closes its first request as soon as it has the headers.
                        Console.WriteLine(context.Request.Url + ": " + ex.Message);
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }
    }
}
