namespace Zenronex.Data
{
    /// <summary>
    /// The request settings of one filter form in FilterServerClient: its config string, sort
    /// column and order, and whether it asks for auto-refresh.
    /// </summary>
    public class FilterRequestData
    {
        public int FormID;
        public string ConfigStr;
        public string OrderCol;
        public string Order;
        public bool IsAutoRefresh;

        public FilterRequestData(int formID, string config, string sortCol, string sortOrder, bool isAutoRefresh)
        {
            FormID = formID;
            ConfigStr = config;
            OrderCol = sortCol;
            Order = sortOrder;
            IsAutoRefresh = isAutoRefresh;
        }
    }
}
