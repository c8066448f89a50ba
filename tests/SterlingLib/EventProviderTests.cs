/*
 * Tests the event providers that turn connection-point events into .NET handlers, using a
 * ConnectionPointContainer whose Raise calls into each advised sink.
 */
using SterlingLib;
using SterlingTrader;
using Xunit;

namespace Tests.SterlingLib
{
    public class EventProviderTests
    {
        [Fact]
        public void ProviderDeliversQuotesFromThePlatformAndUnadvisesOnRemove()
        {
            var platform = new ConnectionPointContainer();
            var provider = new _ISTIQuoteEvents_EventProvider(platform);
            string got = null;
            // Records the symbol and the last price, so the test can tell which event reached it.
            _ISTIQuoteEvents_OnSTIQuoteUpdateEventHandler handler = (ref structSTIQuoteUpdate q) => got = q.bstrSymbol + " " + q.fLastPrice;
            provider.add_OnSTIQuoteUpdate(handler);

            var quote = new structSTIQuoteUpdate { bstrSymbol = "MSFT", fLastPrice = 101.25 };
            var snap = new structSTIQuoteSnap { bstrSymbol = "IBM" };
            // A snap event must not reach a handler that was added for updates.
            platform.Raise<_ISTIQuoteEvents>(sink => sink.OnSTIQuoteSnap(ref snap));
            Assert.Null(got);
            platform.Raise<_ISTIQuoteEvents>(sink => sink.OnSTIQuoteUpdate(ref quote));
            Assert.Equal("MSFT 101.25", got);

            provider.remove_OnSTIQuoteUpdate(handler);
            // Removing the only handler leaves no sink advised on the platform.
            Assert.Empty(platform[typeof(_ISTIQuoteEvents)].Sinks);
            // Removing once more, after the last handler has gone, changes nothing.
            provider.remove_OnSTIQuoteUpdate(handler);
            got = null;
            platform.Raise<_ISTIQuoteEvents>(sink => sink.OnSTIQuoteUpdate(ref quote));
            Assert.Null(got);
        }

        [Fact]
        public void RemoveUndoesOneAddAndDisposeUnadvisesTheRest()
        {
            var platform = new ConnectionPointContainer();
            var provider = new _ISTIEventsEvents_EventProvider(platform);
            int confirms = 0;
            // Counts confirms, so the test can tell whether one or two sinks are still listening.
            _ISTIEventsEvents_OnSTIOrderConfirmEventHandler handler = (ref structSTIOrderConfirm c) => confirms++;
            // A remove before any add changes nothing.
            provider.remove_OnSTIOrderConfirm(handler);
            provider.add_OnSTIOrderConfirm(handler);
            provider.add_OnSTIOrderConfirm(handler);
            provider.add_OnSTIOrderReject((ref structSTIOrderReject r) => { });

            provider.remove_OnSTIOrderConfirm(handler);
            var confirm = new structSTIOrderConfirm { bstrClOrderId = "ORD-1" };
            platform.Raise<_ISTIEventsEvents>(sink => sink.OnSTIOrderConfirm(ref confirm));
            Assert.Equal(1, confirms);
            // After two adds and one remove, one confirm sink stays; together with the reject sink
            // that makes two, so each add advises a sink of its own.
            Assert.Equal(2, platform[typeof(_ISTIEventsEvents)].Sinks.Count);

            // Dispose unadvises every sink that is left, whatever events it was added for.
            provider.Dispose();
            Assert.Empty(platform[typeof(_ISTIEventsEvents)].Sinks);
        }
    }
}
