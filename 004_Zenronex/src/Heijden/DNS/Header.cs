/*
 * Writes a 12-byte DNS query header in network byte order: ID, a flags word that holds only the
 * opcode, the question count, and zero counts for the three record sections.
 */
using System.Collections.Generic;

namespace Heijden.DNS
{
	/// <summary>The 12-byte message header of RFC 1035 4.1.1, as a request writes it.</summary>
	public class Header
	{
		public ushort ID;
		public OPCode OPCODE;
		public ushort QDCOUNT;

		public byte[] Data
		{
			get
			{
				List<byte> data = new List<byte>();
				AddUInt16(data, ID);
				// The opcode sits in bits 11 to 14 and every other flag stays 0; opcode 2, for
				// example, gives 0x1000.
				AddUInt16(data, (ushort)((int)OPCODE << 11));
				AddUInt16(data, QDCOUNT);
				AddUInt16(data, 0);
				AddUInt16(data, 0);
				AddUInt16(data, 0);
				return data.ToArray();
			}
		}

		internal static void AddUInt16(List<byte> data, ushort value)
		{
			// High byte first, so 0x1234 becomes 0x12, 0x34.
			data.Add((byte)(value >> 8));
			data.Add((byte)value);
		}
	}
}
