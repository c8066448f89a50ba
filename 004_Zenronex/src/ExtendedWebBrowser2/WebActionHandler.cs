/*
 * Event signature for web actions, with details in WebActionEventArgs.
 */
namespace ExtendedWebBrowser2
{
    public delegate void WebActionHandler(object sender, WebActionEventArgs e);
}
