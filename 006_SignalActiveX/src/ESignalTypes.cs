/*
 * Kinds of signal view; the last three names are aliases sharing earlier members' values.
 */
namespace SignalActiveX
{
    public enum ESignalTypes
    {
        Chart,
        Quoteboard,
        TimeAndSales,
        Hotlist,
        DetailedQuote,
        QuoteboardSummary,

        QuoteBoard = Quoteboard,
        TimeandSales = TimeAndSales,
        ViewFilter = QuoteboardSummary
    }
}
