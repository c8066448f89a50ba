/*
 * Reads a PX record in wire order, a 16-bit preference and then two domain names, and prints the
 * three fields separated by spaces.
 */
using System;

namespace Heijden.DNS
{

	public class RecordPX : Record
	{
		public UInt16 PREFERENCE;
		public string MAP822;
		public string MAPX400;

		public RecordPX(RecordReader rr)
		{
			PREFERENCE = rr.ReadUInt16();
			MAP822 = rr.ReadDomainName();
			MAPX400 = rr.ReadDomainName();
		}

		override public string ToString()
		{
			return string.Format("{0} {1} {2}", PREFERENCE, MAP822, MAPX400);
		}
	}
}
