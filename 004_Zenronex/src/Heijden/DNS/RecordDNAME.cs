/*
 * Parses a DNAME record as one domain name, which ToString returns unchanged.
 */
namespace Heijden.DNS
{
	public class RecordDNAME : Record
	{
		public string TARGET;

		public RecordDNAME(RecordReader rr)
		{
			TARGET = rr.ReadDomainName();
		}

		override public string ToString()
		{
			return TARGET;
		}
	}
}
