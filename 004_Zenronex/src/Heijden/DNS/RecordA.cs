/*
 * Turns the next four bytes from the reader into an IPv4 address by formatting them as a dotted
 * string and parsing it, so bytes 192, 0, 2, 1 become 192.0.2.1.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace Heijden.DNS
{
	public class RecordA : Record
	{
		public IPAddress Address;

		public RecordA(RecordReader rr)
		{
			String ip = "{0}.{1}.{2}.{3}";
			IPAddress.TryParse(String.Format(ip, rr.ReadByte(), rr.ReadByte(), rr.ReadByte(), rr.ReadByte()), out Address);
		}

		public override string ToString()
		{
			return Address.ToString();
		}
	}
}
