namespace Heijden.DNS
{
    public enum Class : ushort
    {
        IN = 1,
        CS = 2,
        CH = 3,
        HS = 4
    }

    public enum QClass : ushort
    {
        IN = 1,
        CS = 2,
        CH = 3,
        HS = 4,
        ANY = 255
    }

    public enum TransportType
    {
        Udp = 0,
        Tcp = 1
    }
}
