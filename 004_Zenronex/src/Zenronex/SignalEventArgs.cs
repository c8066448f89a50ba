/*
 * Carries one SignalEntity to event handlers; the constructor sets the entity, and after that it
 * is only read.
 */
using System;

namespace Zenronex
{
	/// <summary>
	/// Summary description for SignalEventArgs.
	/// </summary>
	public class SignalEventArgs : EventArgs
	{
		private SignalEntity _signalEntity = null;

        public SignalEntity signalEntity
		{
			get { return _signalEntity; }
		}

        public SignalEventArgs(SignalEntity signalEntity)
		{
			_signalEntity = signalEntity;
		}
	}
}
