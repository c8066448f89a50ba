/*
 * Builds an IPv6 address from record data by reading eight 16-bit groups in order, writing them as
 * colon-separated hex text and parsing that text.
 */
namespace Heijden.DNS
{
    using System.Net;

    public class RecordAAAA : Record
    {
        public IPAddress Address;

        public RecordAAAA(RecordReader rr)
        {
            string fmt = "{0:x}:{1:x}:{2:x}:{3:x}:{4:x}:{5:x}:{6:x}:{7:x}";
            object[] args = new object[] { rr.ReadUInt16(), rr.ReadUInt16(), rr.ReadUInt16(), rr.ReadUInt16(), rr.ReadUInt16(), rr.ReadUInt16(), rr.ReadUInt16(), rr.ReadUInt16() };
            // If parsing fails, TryParse sets Address to null.
            IPAddress.TryParse(string.Format(fmt, args), out this.Address);
        }

        public override string ToString()
        {
            return this.Address.ToString();
        }
    }
}
