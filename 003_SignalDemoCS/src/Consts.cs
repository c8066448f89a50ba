using System.Collections.Generic;
using SignalActiveX;

namespace SignalDemoCS
{
    /// <summary>
    /// Lookup tables filled at start-up by StartUpItems.LoadSampleScanTypes and LoadESignalTYpes.
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        /// Hot Scans menu tag (e.g. "GAPUP") to the sample scan it opens.
        /// </summary>
        internal static Dictionary<string, SignalsManager.SampleScans> SampleScanTypes = new Dictionary<string, SignalsManager.SampleScans>();

        /// <summary>
        /// Each Hot Scans item's scan: the item's text, shown as its window's title, and the scan
        /// it sends, written for form 0 as GridProperties.DefaultConfig is, from the signal and
        /// filter codes of Zenronex.Consts (signals "=0", price 1003/1004, % up and down from
        /// close 1044/1046, % gap up and down 1048/1050, news 20000 with its age code and the
        /// news types 20014 upgrade, 20018 earnings, 20020 FDA).
        /// </summary>
        internal static readonly Dictionary<SignalsManager.SampleScans, string[]> SampleScanConfigs = new Dictionary<SignalsManager.SampleScans, string[]>
        {
            { SignalsManager.SampleScans.RecentIPOs, new[] { "Recent IPOs on the Move", "&0:232=0&0:233=0" } },
            { SignalsManager.SampleScans.PrePost, new[] { "Pre Post Active", "&0:3=0&0:4=0&0:5=0&0:6=0&0:218=0&0:219=0&0:229=0&0:230=0" } },
            { SignalsManager.SampleScans.Earnings, new[] { "Earnings Action", "&0:1=0&0:2=0&0:232=0&0:233=0&0:20000=5&0:20018=1" } },
            { SignalsManager.SampleScans.WeakStocks, new[] { "Weak Stocks Moving Lower After Rebound", "&0:9=0&0:10=0&0:1046=1" } },
            { SignalsManager.SampleScans.StrongStocks, new[] { "Strong Stocks Moving Higher After Retrace", "&0:7=0&0:8=0&0:1044=1" } },
            { SignalsManager.SampleScans.Cheap, new[] { "Cheap Stocks on the Rise (Under 15$)", "&0:1=0&0:3=0&0:5=0&0:218=0&0:229=0&0:1004=15" } },
            { SignalsManager.SampleScans.CheapFalling, new[] { "Cheap Stocks Falling", "&0:2=0&0:4=0&0:6=0&0:219=0&0:230=0&0:1004=15" } },
            { SignalsManager.SampleScans.TenDays, new[] { "10 Days Since Last 52 Week High", "&0:78=0&0:82=0" } },
            { SignalsManager.SampleScans.GapUp, new[] { "Gap Up and Making New Lows", "&0:2=0&0:1048=1" } },
            { SignalsManager.SampleScans.GapDown, new[] { "Gap Down and Making New Highs", "&0:1=0&0:1050=1" } },
            { SignalsManager.SampleScans.Upgraded, new[] { "Upgraded and Making New HIghs", "&0:1=0&0:20000=5&0:20014=1" } },
            { SignalsManager.SampleScans.FDA, new[] { "FDA and Making Big Move", "&0:232=0&0:233=0&0:20000=5&0:20020=1" } },
            { SignalsManager.SampleScans.VolPrice, new[] { "Volume and Price Spike with News in Last 1 Minute", "&0:231=0&0:232=0&0:233=0&0:20000=1" } },
            { SignalsManager.SampleScans.LargeBidsAndOffers, new[] { "Large Bids and Large Offers", "&0:203=0&0:204=0" } },
        };

        /// <summary>
        /// Chart and quote window kinds to their display names.
        /// </summary>
        internal static Dictionary<ESignalTypes, string> ESignalOptions = new Dictionary<ESignalTypes, string>();
    }

    /// <summary>
    /// Cobrand IDs the start-up compares with SignalsManager.GetCobrandID(). Signal is the
    /// list-scan cobrand, whose default window is a list scan instead of a signal scan; its ID
    /// follows those in CobrandData.CoBrandIDs.
    /// </summary>
    internal enum CobrandConfigId
    {
        Signal = 12
    }
}
