using System.Collections.Generic;
using System.Drawing;

namespace SignalActiveX
{
    /// <summary>
    /// The saved state of one signal-scan or filter window: the scan config sent to the server
    /// (Config, written for form 0 as "&amp;0:id=value") and the one shown on the settings page
    /// (WebConfig), window position, title, filter options and the column layouts of its grids.
    /// </summary>
    public class GridProperties
    {
        /// <summary>The config of a window that has not been given its own scan yet.</summary>
        public const string DefaultConfig = "&0:1=0&0:2=0&0:3=0&0:4=0&0:5=0&0:6=0&0:229=0&0:230=0&0:218=0&0:219=0&0:20000=-1&0:20500=&0:10021=0&0:10003=0&0:10022=0&0:10002=0&0:10020=0";

        public int FormID { get; set; }
        public string Config { get; set; } = DefaultConfig;
        public string WebConfig { get; set; } = "";
        public string FormTitle { get; set; } = "Scan";
        public string SortCol { get; set; } = "Symbol";
        public string SortOrder { get; set; } = "ASC";
        public bool SendConfigToServer { get; set; } = true;
        public bool SignalScan { get; set; } = true;
        public bool BrazilScan { get; set; }
        public bool AutoRefresh { get; set; }
        public bool GainersLosers { get; set; }
        public bool GetNYSE { get; set; } = true;
        public bool GetNASDAQ { get; set; } = true;
        public int MinVolume { get; set; }
        public double MinLastPrice { get; set; }

        /// <summary>The config a filter window sends to the filter server.</summary>
        public string FilterConfig { get { return Config; } }

        public Size FormSize = new Size(700, 450);
        public Point FormLocation = new Point(100, 100);

        public Dictionary<string, ColumnOrderItem> signalScanCols = new Dictionary<string, ColumnOrderItem>();
        public Dictionary<string, ColumnOrderItem> breakingNewsCols = new Dictionary<string, ColumnOrderItem>();
        public Dictionary<string, ColumnOrderItem> listScanCols = new Dictionary<string, ColumnOrderItem>();
        public Dictionary<string, ColumnOrderItem> gainersLosersCols = new Dictionary<string, ColumnOrderItem>();
        public Dictionary<string, ColumnOrderItem> secondGainersLosersCols = new Dictionary<string, ColumnOrderItem>();

        public GridProperties(int formID, bool brazilScan)
        {
            FormID = formID;
            BrazilScan = brazilScan;
        }

        public GridProperties(int formID, bool signalScan, bool brazilScan)
            : this(formID, brazilScan)
        {
            SignalScan = signalScan;
        }

        public GridProperties(int formID, string config, string webConfig, bool brazilScan)
            : this(formID, brazilScan)
        {
            Config = config;
            WebConfig = webConfig;
        }
    }
}
