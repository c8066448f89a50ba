/*
 * Holds a DHCID record's data as raw bytes, sized by a length read through the reader at offset
 * -2; ToString prints a fixed placeholder.
 */
namespace Heijden.DNS
{
	public class RecordDHCID : Record
	{
		public byte[] RDATA;

		public RecordDHCID(RecordReader rr)
		{
			// Length is unknown, added before function call
			ushort RDLENGTH = rr.ReadUInt16(-2);
			RDATA = rr.ReadBytes(RDLENGTH);
		}

		public override string ToString()
        {
            return string.Format("not-used");
        }
    }
}
