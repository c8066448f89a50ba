/*
 * Copies the record data as raw bytes, with the value of rr.ReadUInt16(-2) as the byte count;
 * ToString gives only the fixed text "not-used".
 */
namespace Heijden.DNS
{
    public class RecordNSEC3PARAM : Record
    {
        public byte[] RDATA;

        public RecordNSEC3PARAM(RecordReader rr)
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
