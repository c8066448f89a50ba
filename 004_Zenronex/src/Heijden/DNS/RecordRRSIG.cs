/*
 * Stores an RRSIG record's data unparsed, reading as many bytes as ReadUInt16(-2) gives; ToString
 * returns a placeholder.
 */
using System;

namespace Heijden.DNS
{
	public class RecordRRSIG : Record
	{
		public byte[] RDATA;

		public RecordRRSIG(RecordReader rr)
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
