/*
 * Keeps an NSEC record's data as uninterpreted bytes, sized by ReadUInt16(-2); ToString gives a
 * fixed placeholder.
 */
using System;

namespace Heijden.DNS
{
	public class RecordNSEC : Record
	{
		public byte[] RDATA;

		public RecordNSEC(RecordReader rr)
		{
			UInt16 rdLength = rr.ReadUInt16(-2);

			RDATA = rr.ReadBytes(rdLength);
		}

		override public string ToString()
		{
			return string.Format("not-used");
		}
	}
}
