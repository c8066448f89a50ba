/*
 * Holds the raw data bytes of a record type that has no dedicated parser.
 */
using System;

namespace Heijden.DNS
{
	public class RecordUnknown : Record
	{
		public byte[] RDATA;

		public RecordUnknown(RecordReader rr)
		{
			UInt16 rdLength = rr.ReadUInt16(-2);

			RDATA = rr.ReadBytes(rdLength);
		}
	}
}
