using System;

namespace SignalActiveX
{
    /// <summary>
    /// Carries a double-clicked grid row: its non-empty cell values joined with "|" and the row's
    /// symbol.
    /// </summary>
    public class DGVEventArgs : EventArgs
    {
        public DGVEventArgs(string rowData, string symbol)
        {
            RowData = rowData;
            Symbol = symbol;
        }

        public string RowData { get; private set; }
        public string Symbol { get; private set; }
    }
}
