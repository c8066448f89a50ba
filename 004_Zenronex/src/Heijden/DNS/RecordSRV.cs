/*
 * Reads an SRV record's priority, weight and port as three 16-bit values in that order, then the
 * target name; ToString prints them space-separated.
 */
namespace Heijden.DNS
{
	public class RecordSRV : Record
	{
		public ushort PRIORITY;
		public ushort WEIGHT;
		public ushort PORT;
		public string TARGET;

		public RecordSRV(RecordReader rr)
		{
			PRIORITY = rr.ReadUInt16();
			WEIGHT = rr.ReadUInt16();
			PORT = rr.ReadUInt16();
			TARGET = rr.ReadDomainName();
		}

		public override string ToString()
        {
            return string.Format("{0} {1} {2} {3}", PRIORITY, WEIGHT, PORT, TARGET);
        }
    }
}
