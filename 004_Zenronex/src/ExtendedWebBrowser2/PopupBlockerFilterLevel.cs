/*
 * Orders popup-blocker strictness from None, 0, up to High, 3.
 */
namespace ExtendedWebBrowser2
{
    internal enum PopupBlockerFilterLevel
    {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
