/*
 * Loads a symbol list from a text file, one symbol per line, trimmed and upper-cased, with blank
 * lines dropped.
 */
using System;
using System.IO;
using System.Collections;

namespace Zenronex
{
	/// <summary>
	/// Read txt file from the pattern:
	/// SPY
	/// QQQ
	/// MSFT
	/// DIA
	/// </summary>
	public class TxtSymbolReader: ISymbolReader
	{
		private FileStream _fs;
		private StreamReader _sr;
		
		public TxtSymbolReader ()
		{
		}

		public ArrayList ReadSymbolFromFile(string file)
		{
			ArrayList list = new ArrayList();
			// FileShare.ReadWrite lets other processes keep the file open for writing meanwhile.
			_fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			_sr = new StreamReader(_fs);

			while (_sr.Peek() >= 0)
			{
				string sym = _sr.ReadLine().Trim().ToUpper();
				if (sym != "")
				{
					list.Add(sym);
				}
			}
			_sr.Close();
			_fs.Close();
			return list;
		}
	}
}
