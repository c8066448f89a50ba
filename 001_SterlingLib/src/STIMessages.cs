using System.Runtime.CompilerServices;

// Lets the Sterling Trader stand-in (stubs/SterlingTrader) and the tests reach the internal
// event providers.
[assembly: InternalsVisibleTo("SterlingTrader")]
[assembly: InternalsVisibleTo("Tests")]

namespace SterlingLib
{
    /// <summary>
    /// The message objects that the terminal passes to the *Msg events. Nothing here reads their
    /// members; a handler receives them as they came.
    /// </summary>
    public interface STIOrderConfirmMsg
    {
    }

    public interface STIOrderRejectMsg
    {
    }

    public interface STIOrderUpdateMsg
    {
    }

    public interface STITradeUpdateMsg
    {
    }
}
