/*
 * Event data holding a string array and an IgnoreLastValue flag, both fixed at construction; the
 * one-argument constructor leaves the flag false.
 */
using System;

namespace Zenronex
{
	/// <summary>
	/// Summary description for StringArrEvent.
	/// </summary>
	public class StringArrEventArgs : EventArgs
	{
		private bool _ignoreLastValue;
		private string[] _stringArray;
		public bool IgnoreLastValue
		{
			get { return _ignoreLastValue; }
		}

		public string[] stringArray
		{
			get { return _stringArray; }
		}

		public StringArrEventArgs(string[] stringArray)
		{
			_stringArray = stringArray;

		}

		public StringArrEventArgs(string[] stringArray, bool bIgnoreLastValue)
			{
				_stringArray = stringArray;
				_ignoreLastValue = bIgnoreLastValue;
			}
	}
}
