/*
 * Keeps the record data as raw bytes, using the value of rr.ReadUInt16(-2) as the byte count, and
 * prints only the fixed text "not-used".
 */
namespace Heijden.DNS
{
    public class RecordNIMLOC : Record
    {
        public byte[] RDATA;

        public RecordNIMLOC(RecordReader rr)
        {
            ushort num = rr.ReadUInt16(-2);
            this.RDATA = rr.ReadBytes(num);
        }

        public override string ToString()
        {
            return string.Format("not-used", new object[0]);
        }
    }
}
