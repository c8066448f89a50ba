/*
 * Reads two strings from the reader in order, first CPU and then OS, and prints them as CPU=x
 * OS=y.
 */
using System.Net.Sockets;

namespace Heijden.DNS
{
	/// <summary>
	/// Summary description for RR_HINFO.
	/// </summary>
	public class RecordHINFO : Record
	{
		public string CPU;
		public string OS;

		public RecordHINFO(RecordReader rr)
		{
			CPU = rr.ReadString();
			OS = rr.ReadString();
		}

		public override string ToString()
		{
			return string.Format("CPU={0} OS={1}",CPU,OS);
		}
	}
}
