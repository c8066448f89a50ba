// Framing of the "BIN-" binary mode (a host given as "BIN-<host>"), as a server writes it:
//   The stream is a run of frames. A frame is a 4-byte little-endian Int32 N, then N bytes of
//   body holding one message. A frame may arrive split over several reads, or several frames in
//   one read. The body is in System.IO.BinaryWriter encoding: integers and doubles
//   little-endian; a string is BinaryWriter.Write(string) (7-bit-encoded byte count, then
//   UTF-8); a DateTime is its Int64 Ticks; an enum is the integer named below.
//   SignalMsg (signal push server) body: byte TYPE (0 LOGIN, 1 DATA, 2 STARTCory), then
//     LOGIN: byte Login.TYPE (0 START, 1 LOGIN), string UserId, string Username,
//            int32 Status, int32 Products, int32 Exchanges, int32 News, int64 Scans
//            (values of the Flags enums);
//     DATA:  int32 Id, int64 TradeTime, string Symbol, int64 Count, double RelativeVolume,
//            double RealTimeVolumeRatio, double Value, double Price, double Change,
//            string Range, int64 Seconds, string NewsString, string Para_3, string Para_4;
//     STARTCory: nothing more.
//   FilterMsg (filter server) body: byte TYPE (0 LOGIN, 1 CONFIGSTRING, 2 QUITFILTER, 3 VALUE,
//     4 FilterRealtime2, 5 GAINER), int32 Form, then
//     VALUE:  string Symbol, double High, double Low, double RealTimeVolumeRatio, double Price,
//             int64 Volume, string LastNewsTime, string NewsString, int32 Consecutive,
//             double Week52High, Week52Low, Range1Minute, Range5Minute, Range10Minute, Beta,
//             Change, Percent15Minute, Percent30Minute, Percent60Miute, PercentOpen,
//             PercentChange, int64 ADV, double BidGTClose, AskLTClose, RelativeVolume;
//     GAINER: string Symbol, double PercentChange, double Change, double Price, int64 Volume;
//     other types: nothing more.
using System;
using System.Collections.Generic;
using System.IO;
using ZenroNex.Data.Messages;

namespace ZenroNex.Data.Parsers
{
    /// <summary>
    /// Turns the bytes of a binary-mode connection into messages. One decoder serves one
    /// connection: bytes of an unfinished frame are kept for the next call.
    /// </summary>
    public class BinaryDecoder<T>
    {
        private static readonly Func<BinaryReader, object> read =
            typeof(T) == typeof(SignalMsg) ? (Func<BinaryReader, object>)SignalMsg.Read : FilterMsg.Read;

        private byte[] pending = new byte[0];

        public IEnumerable<T> Decode(byte[] buffer, int count)
        {
            byte[] data = new byte[pending.Length + count];
            Buffer.BlockCopy(pending, 0, data, 0, pending.Length);
            Buffer.BlockCopy(buffer, 0, data, pending.Length, count);

            List<T> messages = new List<T>();
            int pos = 0;
            while (data.Length - pos >= 4)
            {
                int length = BitConverter.ToInt32(data, pos);
                if (data.Length - pos - 4 < length)
                    break;
                using (BinaryReader r = new BinaryReader(new MemoryStream(data, pos + 4, length)))
                    messages.Add((T)read(r));
                pos += 4 + length;
            }
            pending = new byte[data.Length - pos];
            Buffer.BlockCopy(data, pos, pending, 0, pending.Length);
            return messages;
        }
    }
}
