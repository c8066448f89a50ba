namespace Heijden.DNS
{
	/// <summary>
	/// A resource record of an answer, authority or additional section (RFC 1035 4.1.3): owner
	/// name, type, class, TTL and RDLENGTH, then the record data read as its type.
	/// </summary>
	public class RR
	{
		public string NAME;
		public Type TYPE;
		public Class CLASS;
		public uint TTL;
		public ushort RDLENGTH;
		public Record RECORD;

		public RR(RecordReader rr)
		{
			NAME = rr.ReadDomainName();
			TYPE = (Type)rr.ReadUInt16();
			CLASS = (Class)rr.ReadUInt16();
			TTL = rr.ReadUInt32();
			RDLENGTH = rr.ReadUInt16();
			int end = rr.Position + RDLENGTH;
			RECORD = rr.ReadRecord(TYPE);
			RECORD.RR = this;
			// The next record starts after RDLENGTH bytes, whatever the type's reader took.
			rr.Position = end;
		}

		public override string ToString()
		{
			return string.Format("{0} {1} {2} {3} {4}", NAME, TTL, CLASS, TYPE, RECORD);
		}
	}
}
