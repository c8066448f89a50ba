/*
 * Encodes one DNS question: the name as length-prefixed ASCII labels ending in a zero byte, then
 * the type and class as big-endian 16-bit words through Header.AddUInt16.
 */
using System.Collections.Generic;
using System.Text;

namespace Heijden.DNS
{
	/// <summary>A question of RFC 1035 4.1.2: name as labels, QTYPE and QCLASS.</summary>
	public class Question
	{
		public string QName;
		public Type QType;
		public QClass QClass;

		public Question(string QName, Type QType, QClass QClass)
		{
			this.QName = QName;
			this.QType = QType;
			this.QClass = QClass;
		}

		public byte[] Data
		{
			get
			{
				List<byte> data = new List<byte>();
				foreach (string label in QName.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries))
				{
					data.Add((byte)label.Length);
					data.AddRange(Encoding.ASCII.GetBytes(label));
				}
				data.Add(0);
				Header.AddUInt16(data, (ushort)QType);
				Header.AddUInt16(data, (ushort)QClass);
				return data.ToArray();
			}
		}
	}
}
