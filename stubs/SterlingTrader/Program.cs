// Stand-in for the Sterling Trader platform (see ConnectionPoints.cs). It reads events from its
// input, one a line, and raises them to the handlers connected through SterlingLib's providers:
//   quote <symbol> <last> <size> <bid> <ask>
//   confirm <account> <symbol> <clOrderId> <orderRecordId> <message...>
using System;
using System.Globalization;
using SterlingLib;

namespace SterlingTrader
{
    public static class Program
    {
        public static int Main()
        {
            var platform = new ConnectionPointContainer();
            var quotes = new _ISTIQuoteEvents_EventProvider(platform);
            var orders = new _ISTIEventsEvents_EventProvider(platform);
            quotes.add_OnSTIQuoteUpdate((ref structSTIQuoteUpdate q) =>
                Console.WriteLine("quote update {0}: last {1} x {2}, bid {3}, ask {4}", q.bstrSymbol, q.fLastPrice, q.nLastSize, q.fBidPrice, q.fAskPrice));
            orders.add_OnSTIOrderConfirm((ref structSTIOrderConfirm c) =>
                Console.WriteLine("order confirm {0} #{1} {2} {3}: {4}", c.bstrClOrderId, c.nOrderRecordId, c.bstrAccount, c.bstrInstrument, c.bstrMsgConfirm));

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] f = line.Split(new[] { ' ' }, 6, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (f.Length == 6 && f[0] == "quote")
                    {
                        var q = new structSTIQuoteUpdate { bstrSymbol = f[1], fLastPrice = Num(f[2]), nLastSize = int.Parse(f[3]), fBidPrice = Num(f[4]), fAskPrice = Num(f[5]) };
                        platform.Raise<_ISTIQuoteEvents>(sink => sink.OnSTIQuoteUpdate(ref q));
                    }
                    else if (f.Length == 6 && f[0] == "confirm")
                    {
                        var c = new structSTIOrderConfirm { bstrAccount = f[1], bstrInstrument = f[2], bstrClOrderId = f[3], nOrderRecordId = int.Parse(f[4]), bstrMsgConfirm = f[5] };
                        platform.Raise<_ISTIEventsEvents>(sink => sink.OnSTIOrderConfirm(ref c));
                    }
                    else if (line.Trim().Length > 0)
                        Console.Error.WriteLine("not understood: " + line);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    // A bad number makes the line not understood, as a wrong form does.
                    Console.Error.WriteLine("not understood: " + line);
                }
            }
            quotes.Dispose();
            orders.Dispose();
            return 0;
        }

        private static double Num(string s) => double.Parse(s, CultureInfo.InvariantCulture);
    }
}
