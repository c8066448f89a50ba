/*
 * Returns a single lazily created query object that stores a user name and password. Its scan
 * returns an empty list, and showing or loading configuration does nothing.
 */
using System.Collections;
using ZenroNex.Data;
using ZenroNex.Data.Messages;
using Retlang.Channels;

namespace Zenronex
{
	/// <summary>
	/// Summary description for Level2ScanSyncQuery.
	/// </summary>
	public class Level2ScanSyncQuery
	{
		private	 string		_userName				=	string.Empty;
		private	 string		_password				=	string.Empty;		

		private static     Level2ScanSyncQuery      _query;

		public Level2ScanSyncQuery()
		{
		}

		internal static Level2ScanSyncQuery GetInstance(string userName, string password)
		{
			// Credentials are stored only on the first call. Later calls return that same instance
			// and ignore their arguments.
			if (_query == null)
			{
				_query = new Level2ScanSyncQuery();
                _query._userName = userName;
                _query._password = password;
			}

			return _query;
		}

		public ArrayList GetScanResult( bool useSavedConfig)
		{
			ArrayList	fullList	= new ArrayList();

			return fullList;
		}

		public void ShowSavedConfig()
		{			
		}

        private void LoadConfigs()
		{
		}
	}
}
