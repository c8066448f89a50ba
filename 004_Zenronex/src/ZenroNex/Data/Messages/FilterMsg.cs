/*
 * Models and parses one binary message from the filter server. Read takes a type byte and an Int32
 * form number, then fills either a Filter scan row or a Gainer row, depending on the type. Every
 * other type ends after those five bytes and leaves both payloads null. The stream has no field
 * tags, so fields must be read in exactly the order the sender writes them.
 */
using System.IO;

namespace ZenroNex.Data.Messages
{
    /// <summary>
    /// A message of the filter server in binary mode: a scan row (VALUE), a gainer/loser row
    /// (GAINER) or a control message. Types after FilterRealtime2 carry ValueGainer.
    /// BinaryDecoder reads it in the layout described at the top of BinaryDecoder.cs.
    /// </summary>
    public class FilterMsg
    {
        /// <summary>
        /// The values are implicit, from LOGIN 0 to GAINER 5, and match the type byte read from the
        /// stream.
        /// </summary>
        public enum FilterType
        {
            LOGIN,
            CONFIGSTRING,
            QUITFILTER,
            VALUE,
            FilterRealtime2,
            GAINER
        }

        public FilterType TYPE;
        /// <summary>
        /// Read straight from the four bytes that follow the type; nothing in this class uses its
        /// value.
        /// </summary>
        public int Form;
        public Filter ValueFilter;
        public Gainer ValueGainer;

        public class Filter
        {
            public string Symbol;
            public double High;
            public double Low;
            public double RealTimeVolumeRatio;
            public double Price;
            public long Volume;
            public string LastNewsTime;
            public string NewsString;
            public int Consecutive;
            public double Week52High;
            public double Week52Low;
            public double Range1Minute;
            public double Range5Minute;
            public double Range10Minute;
            public double Beta;
            public double Change;
            public double Percent15Minute;
            public double Percent30Minute;
            public double Percent60Miute;
            public double PercentOpen;
            public double PercentChange;
            public long ADV;
            public double BidGTClose;
            public double AskLTClose;
            public double RelativeVolume;
        }

        public class Gainer
        {
            public string Symbol;
            public double PercentChange;
            public double Change;
            public double Price;
            public long Volume;
        }

        /// <summary>
        /// BinaryReader reads numbers little-endian and strings with a 7-bit-encoded length prefix;
        /// if the stream ends early it throws EndOfStreamException, and no partial message is
        /// returned.
        /// </summary>
        internal static FilterMsg Read(BinaryReader r)
        {
            FilterMsg msg = new FilterMsg();
            // A byte above 5 casts without error to an unnamed FilterType, falls through the
            // switch, and gives a message with both payloads null.
            msg.TYPE = (FilterType)r.ReadByte();
            msg.Form = r.ReadInt32();
            switch (msg.TYPE)
            {
                case FilterType.VALUE:
                    // The VALUE body has 3 strings, 2 Int64s, 1 Int32 and 19 doubles, which is 172
                    // bytes of numbers plus the strings; if one read is added, dropped or moved,
                    // every field after it is misread.
                    Filter f = msg.ValueFilter = new Filter();
                    f.Symbol = r.ReadString();
                    f.High = r.ReadDouble();
                    f.Low = r.ReadDouble();
                    f.RealTimeVolumeRatio = r.ReadDouble();
                    f.Price = r.ReadDouble();
                    f.Volume = r.ReadInt64();
                    f.LastNewsTime = r.ReadString();
                    f.NewsString = r.ReadString();
                    f.Consecutive = r.ReadInt32();
                    f.Week52High = r.ReadDouble();
                    f.Week52Low = r.ReadDouble();
                    f.Range1Minute = r.ReadDouble();
                    f.Range5Minute = r.ReadDouble();
                    f.Range10Minute = r.ReadDouble();
                    f.Beta = r.ReadDouble();
                    f.Change = r.ReadDouble();
                    f.Percent15Minute = r.ReadDouble();
                    f.Percent30Minute = r.ReadDouble();
                    f.Percent60Miute = r.ReadDouble();
                    f.PercentOpen = r.ReadDouble();
                    f.PercentChange = r.ReadDouble();
                    f.ADV = r.ReadInt64();
                    f.BidGTClose = r.ReadDouble();
                    f.AskLTClose = r.ReadDouble();
                    f.RelativeVolume = r.ReadDouble();
                    break;
                case FilterType.GAINER:
                    // The GAINER body is a string followed by three doubles and an Int64, which is
                    // 32 bytes after the symbol.
                    Gainer g = msg.ValueGainer = new Gainer();
                    g.Symbol = r.ReadString();
                    g.PercentChange = r.ReadDouble();
                    g.Change = r.ReadDouble();
                    g.Price = r.ReadDouble();
                    g.Volume = r.ReadInt64();
                    break;
            }
            return msg;
        }
    }
}
