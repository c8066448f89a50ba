/*
 * Numeric codes for DNS classes, query classes, record types, opcodes and transport. The ones
 * typed as ushort match a 16-bit message field.
 */
namespace Heijden.DNS
{
    public enum Class : ushort
    {
        IN = 1,
        CS = 2,
        CH = 3,
        HS = 4
    }

    /// <summary>
    /// QClass repeats Class and adds ANY, which a question may carry but a resource record's class
    /// may not.
    /// </summary>
    public enum QClass : ushort
    {
        IN = 1,
        CS = 2,
        CH = 3,
        HS = 4,
        ANY = 255
    }

    /// <summary>Resource record types (RFC 1035 and later), as they stand on the wire.</summary>
    public enum Type : ushort
    {
        A = 1,
        MF = 4,
        HINFO = 13,
        RP = 17,
        ISDN = 20,
        NSAPPTR = 23,
        PX = 26,
        GPOS = 27,
        AAAA = 28,
        NXT = 30,
        NIMLOC = 32,
        SRV = 33,
        ATMA = 34,
        CERT = 37,
        A6 = 38,
        DNAME = 39,
        OPT = 41,
        IPSECKEY = 45,
        RRSIG = 46,
        NSEC = 47,
        DNSKEY = 48,
        DHCID = 49,
        NSEC3PARAM = 51,
        GID = 102
    }

    public enum OPCode
    {
        /// <summary>
        /// Only the standard query opcode is named, so any other opcode value has no member.
        /// </summary>
        Query = 0
    }

    public enum TransportType
    {
        Udp = 0,
        Tcp = 1
    }
}
