/*
 * Turns one binary message from the signal push server into an object. Read takes the first byte
 * as the message kind, then fills either a Login or a Signal field by field and leaves the other
 * one null. The stream carries no field names or markers, so every field must be read in exactly
 * this order and with exactly these widths. One wrong width shifts every value after it.
 */
using System;
using System.IO;

namespace ZenroNex.Data.Messages
{
    /// <summary>
    /// A message of the signal push server in binary mode: a login answer or a signal.
    /// BinaryDecoder reads it in the layout described at the top of BinaryDecoder.cs.
    /// </summary>
    public class SignalMsg
    {
        /// <summary>
        /// The underlying values are LOGIN = 0, DATA = 1 and STARTCory = 2, which are the values
        /// the leading byte is cast against in Read.
        /// </summary>
        public enum SignalType
        {
            LOGIN,
            DATA,
            STARTCory
        }

        public SignalType TYPE;
        public Login ValueLogin;
        public Signal ValueSignal;

        public class Login
        {
            public enum LoginType
            {
                START,
                LOGIN
            }

            public LoginType TYPE;
            public string UserId;
            public string Username;
            public Flags.UserStatus Status;
            public Flags.UserProduct Products;
            public Flags.UserExchange Exchanges;
            public Flags.UserNews News;
            public Flags.UserScan Scans;
        }

        public class Signal
        {
            public int Id;
            public DateTime TradeTime;
            public string Symbol;
            public long Count;
            public double RelativeVolume;
            public double RealTimeVolumeRatio;
            public double Value;
            public double Price;
            public double Change;
            public string Range;
            public long Seconds;
            public string NewsString;
            public string Para_3;
            public string Para_4;
        }

        /// <summary>
        /// Reads from the reader's current position and leaves it just past the message. Any other
        /// kind consumes only the first byte and returns a message whose ValueLogin and ValueSignal
        /// are both null. This covers STARTCory and also a byte such as 7 that names no member.
        /// </summary>
        internal static SignalMsg Read(BinaryReader r)
        {
            SignalMsg msg = new SignalMsg();
            msg.TYPE = (SignalType)r.ReadByte();
            switch (msg.TYPE)
            {
                case SignalType.LOGIN:
                    Login l = msg.ValueLogin = new Login();
                    l.TYPE = (Login.LoginType)r.ReadByte();
                    // ReadString expects a 7-bit encoded length prefix followed by UTF-8 bytes, so
                    // each string delimits itself.
                    l.UserId = r.ReadString();
                    l.Username = r.ReadString();
                    l.Status = (Flags.UserStatus)r.ReadInt32();
                    l.Products = (Flags.UserProduct)r.ReadInt32();
                    l.Exchanges = (Flags.UserExchange)r.ReadInt32();
                    l.News = (Flags.UserNews)r.ReadInt32();
                    // Scans is the only 8-byte flag field; the four flag fields before it are 4
                    // bytes each.
                    l.Scans = (Flags.UserScan)r.ReadInt64();
                    break;
                case SignalType.DATA:
                    Signal s = msg.ValueSignal = new Signal();
                    s.Id = r.ReadInt32();
                    // The 64-bit value is taken as ticks, which gives a DateTime of unspecified
                    // kind.
                    s.TradeTime = new DateTime(r.ReadInt64());
                    s.Symbol = r.ReadString();
                    s.Count = r.ReadInt64();
                    s.RelativeVolume = r.ReadDouble();
                    s.RealTimeVolumeRatio = r.ReadDouble();
                    s.Value = r.ReadDouble();
                    s.Price = r.ReadDouble();
                    s.Change = r.ReadDouble();
                    s.Range = r.ReadString();
                    s.Seconds = r.ReadInt64();
                    s.NewsString = r.ReadString();
                    s.Para_3 = r.ReadString();
                    s.Para_4 = r.ReadString();
                    break;
            }
            return msg;
        }
    }
}
