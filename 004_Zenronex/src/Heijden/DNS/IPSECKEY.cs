/*
 * Defines four DNS resource record types, each filled from a RecordReader in its constructor and
 * printed by ToString. RP and MF read domain names, ISDN reads two strings, and IPSECKEY keeps its
 * data as raw bytes, taking as many as the 16-bit length it reads first; its ToString prints fixed
 * text.
 */
using System;


namespace Heijden.DNS
{
    public class RecordRP : Record
    {
        public string MBOXDNAME;
        public string TXTDNAME;
        public RecordRP(RecordReader rr)
        {
            // The two names are read in wire order, so swapping these lines would swap the fields.
            MBOXDNAME = rr.ReadDomainName();
            TXTDNAME = rr.ReadDomainName();
        }
        public override string ToString()
        {
            return String.Format("{0} {1}", MBOXDNAME, TXTDNAME);
        }
    }

    public class RecordISDN : Record
    {
        public string ISDNADDRESS;
        public string SA;
        public RecordISDN(RecordReader rr)
        {
            ISDNADDRESS = rr.ReadString();
            SA = rr.ReadString();
        }
        public override string ToString()
        {
            return String.Format("{0} {1}", ISDNADDRESS, SA);
        }
    }

    public class RecordMF : Record
    {
        public string MADNAME;
        public RecordMF(RecordReader rr)
        {
            MADNAME = rr.ReadDomainName();
        }
        public override string ToString()
        {
            return MADNAME;
        }
    }

    public class RecordIPSECKEY : Record
    {
        public byte[] RDATA;
        public RecordIPSECKEY(RecordReader rr)
        {
            UInt16 rdLength = rr.ReadUInt16(-2);
            RDATA = rr.ReadBytes(rdLength);
        }
        public override string ToString()
        {
            return String.Format("not-used");
        }
    }
}
