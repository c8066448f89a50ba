/*
 * Parses an NXT record by reading the next domain name first and then the rest of the data as a
 * bitmap of record types. ToString names each type from 1 upward whose bit is set, where bit k is
 * the value 1 << (k % 8) in byte k / 8.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace Heijden.DNS
{
	public class RecordNXT : Record
	{
		public string NEXTDOMAINNAME;
		public byte[] BITMAP;

		public RecordNXT(RecordReader rr)
		{
			ushort rdlength = rr.ReadUInt16(-2);
			int intStartPosition = rr.Position;
			NEXTDOMAINNAME = rr.ReadDomainName();
			// The bitmap gets what the name left, e.g. a data length of 20 and a 12-byte name
			// leave 8 bytes, which are 64 bits.
			rdlength -= (ushort)(rr.Position - intStartPosition);
			BITMAP = new byte[rdlength];
			BITMAP = rr.ReadBytes(rdlength);
		}

		private bool IsSet(int bitNr)
		{
			int iByte = bitNr/8;
			int iBit = bitNr%8;

			byte By = BITMAP[iByte];
			int BitVal = 1 << iBit;

			if ((By & BitVal)==0)
				return false;
			return true;
		}
		
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for(int i=1; i<BITMAP.Length*8; i++)
			{
				if (IsSet(i))
					sb.Append(" " + (Type)i);
			}
			return string.Format("{0}{1}",NEXTDOMAINNAME,sb.ToString());
		}
	}
}
