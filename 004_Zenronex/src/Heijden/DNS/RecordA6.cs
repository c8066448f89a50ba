/*
 * Keeps an A6 record's data as raw bytes, reading as many bytes as the length that ReadUInt16(-2)
 * gives, and prints fixed text.
 */
using System;
using System.Net.Sockets;

namespace Heijden.DNS
{
	/// <summary>
	/// Summary description for RR_A6.
	/// </summary>
	public class RecordA6 : Record
	{
		public byte[] RDATA;
		public RecordA6(RecordReader rr)
		{
			ushort rdlength = rr.ReadUInt16(-2);
			RDATA = rr.ReadBytes(rdlength);
		}

		public override string ToString()
		{
			return String.Format("not-used");
		}
	}
}
