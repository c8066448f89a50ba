using System.Windows.Forms;


namespace com.zenronex.data
{
    /// <summary>
    /// Members number from zero in declaration order, so inserting or reordering changes every
    /// later value wherever they are stored as numbers.
    /// </summary>
    public enum MadPickType
    {
        HB,               // Heart Beat
        NewLong,          // A New Long Entry
        NewShort,         // A New Short Entry
        NewStop,          // A New Position Stop Was Entered
        StopUpdate,       // A Position Stop Was Updated
        RollOver,         // The Related Item Needs To Be Rolled Over To FrontMonth
        Exit,             // Extra/Clear A Position
        Market,           // Exra/Clear a position and sends to market
        Update,           // Unsure What Uses This One Just Yet
        LongEntry,        // Extra Long Entry (method or chart)
        ShortEntry,       // Extra Short Entry (method or chart)
        ExitEntry,        // Exrra Exit (method or chart)
        LongUpdate,       // Update A Long Position Chart's Line
        ShortUpdate,      // Update A Short Position Chart's Line
    }

    /// <summary>
    /// A separate type; its HB is not interchangeable with MadPickType.HB.
    /// </summary>
    public enum ImbalanceAction
    {
        HB,
        BUY,
        SELL,
        N
    }
}
