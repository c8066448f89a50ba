using System;

namespace ExtendedWebBrowser2
{
    /// <summary>Arguments of WebActionHandler.</summary>
    public class WebActionEventArgs : EventArgs
    {
    }
}
