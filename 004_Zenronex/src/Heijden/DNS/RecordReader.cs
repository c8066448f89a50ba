using System;
using System.Text;

namespace Heijden.DNS
{
	/// <summary>
	/// Reads DNS wire data (RFC 1035) from a byte array: big-endian numbers, character-strings,
	/// domain names with compression pointers, and the record data of each type.
	/// </summary>
	public class RecordReader
	{
		private readonly byte[] m_Data;

		public int Position;

		public RecordReader(byte[] data)
		{
			m_Data = data;
		}

		public RecordReader(byte[] data, int position)
		{
			m_Data = data;
			Position = position;
		}

		public byte ReadByte()
		{
			return m_Data[Position++];
		}

		public ushort ReadUInt16()
		{
			return (ushort)(ReadByte() << 8 | ReadByte());
		}

		/// <summary>Reads the two bytes at Position + offset without moving Position.</summary>
		public ushort ReadUInt16(int offset)
		{
			int p = Position + offset;
			return (ushort)(m_Data[p] << 8 | m_Data[p + 1]);
		}

		public uint ReadUInt32()
		{
			return (uint)(ReadUInt16() << 16 | ReadUInt16());
		}

		public byte[] ReadBytes(int intLength)
		{
			byte[] bytes = new byte[intLength];
			Array.Copy(m_Data, Position, bytes, 0, intLength);
			Position += intLength;
			return bytes;
		}

		/// <summary>A character-string: one length byte, then that many characters.</summary>
		public string ReadString()
		{
			int length = ReadByte();
			return Encoding.ASCII.GetString(ReadBytes(length));
		}

		/// <summary>
		/// A domain name as dotted labels ending in "." ("." alone for the root). A pointer (top
		/// two bits set) continues the name at an earlier offset and ends it here.
		/// </summary>
		public string ReadDomainName()
		{
			StringBuilder name = new StringBuilder();
			int length;
			while ((length = ReadByte()) != 0)
			{
				if ((length & 0xC0) == 0xC0)
				{
					int offset = (length & 0x3F) << 8 | ReadByte();
					name.Append(new RecordReader(m_Data, offset).ReadDomainName());
					return name.ToString();
				}
				name.Append(Encoding.ASCII.GetString(ReadBytes(length))).Append('.');
			}
			return name.Length == 0 ? "." : name.ToString();
		}

		public Record ReadRecord(Type type)
		{
			switch (type)
			{
				case Type.A: return new RecordA(this);
				case Type.MF: return new RecordMF(this);
				case Type.HINFO: return new RecordHINFO(this);
				case Type.RP: return new RecordRP(this);
				case Type.ISDN: return new RecordISDN(this);
				case Type.NSAPPTR: return new RecordNSAPPTR(this);
				case Type.PX: return new RecordPX(this);
				case Type.GPOS: return new RecordGPOS(this);
				case Type.AAAA: return new RecordAAAA(this);
				case Type.NXT: return new RecordNXT(this);
				case Type.NIMLOC: return new RecordNIMLOC(this);
				case Type.SRV: return new RecordSRV(this);
				case Type.ATMA: return new RecordATMA(this);
				case Type.CERT: return new RecordCERT(this);
				case Type.A6: return new RecordA6(this);
				case Type.DNAME: return new RecordDNAME(this);
				case Type.OPT: return new RecordOPT(this);
				case Type.IPSECKEY: return new RecordIPSECKEY(this);
				case Type.RRSIG: return new RecordRRSIG(this);
				case Type.NSEC: return new RecordNSEC(this);
				case Type.DNSKEY: return new RecordDNSKEY(this);
				case Type.DHCID: return new RecordDHCID(this);
				case Type.NSEC3PARAM: return new RecordNSEC3PARAM(this);
				case Type.GID: return new RecordGID(this);
				default: return new RecordUnknown(this);
			}
		}
	}
}
