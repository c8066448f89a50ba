/*
 * Holds DNS resource-record payloads without parsing their fields. Each subclass constructor takes
 * a RecordReader, reads a 16-bit length with ReadUInt16(-2), then reads exactly that many bytes
 * into RDATA. The base Record carries the RR field shared by every subtype, and each ToString here
 * returns the same fixed text rather than the payload.
 */
using System;

namespace Heijden.DNS
{
	/// <summary>
	/// Summary description for Record.
	/// </summary>
	public abstract class Record
	{
		/// <summary>
		/// Shared by every subtype; none of these constructors sets it.
		/// </summary>
		public RR RR;
		
		protected Record()
		{
		}
	}

	/// <summary>
	/// http://tools.ietf.org/html/rfc2671
	/// Pseudo RR
	/// </summary>
	public class RecordOPT : Record
	{
		public byte[] RDATA;

		public RecordOPT(RecordReader rr)
		{
			// Being a UInt16, the length caps RDATA at 65535 bytes.
			UInt16 len = rr.ReadUInt16(-2);
			RDATA = rr.ReadBytes(len);
		}

		public override string ToString()
		{
			return String.Format("not-used", new object[]{}); ;
		}
	}

	/// <summary>
	/// See http://tools.ietf.org/html/rfc1712
	/// Geographical Position
	/// </summary>
	public class RecordGID : Record
	{
		public byte[] RDATA;

		public RecordGID(RecordReader rr)
		{
			UInt16 len = rr.ReadUInt16(-2);
			RDATA = rr.ReadBytes(len);
		}
		public override string ToString()
		{
			return String.Format("not-used", new object[]{}); ;
		}
	}

	/// <summary>
	/// http://tools.ietf.org/html/rfc4034
	/// </summary>
	public class RecordDNSKEY : Record
	{
		public byte[] RDATA;

		public RecordDNSKEY(RecordReader rr)
		{
			UInt16 len = rr.ReadUInt16(-2);
			RDATA = rr.ReadBytes(len);
		}
		public override string ToString()
		{
			return String.Format("not-used", new object[]{}); ;
		}
	}

	/// <summary>
	/// http://tools.ietf.org/html/rfc4398
	/// </summary>
	public class RecordCERT : Record
	{
		public byte[] RDATA;

		public RecordCERT(RecordReader rr)
		{
			UInt16 len = rr.ReadUInt16(-2);
			RDATA = rr.ReadBytes(len);
		}
		public override string ToString()
		{
			return String.Format("not-used", new object[]{}); ;
		}
	}
}
