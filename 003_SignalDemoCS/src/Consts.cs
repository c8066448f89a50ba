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
