/*
 * An immutable record of one user action. The constructor sets all four values once, and the
 * private setters keep other classes from changing them.
 */
namespace NewZenronexDB
{
	public class TrackUserData
	{
		public TrackUserData(int custID, string userName, NewZenronexDBDAL.ZenronexActions action, string message)
		{
			CustID = custID;
			UserName = userName;
			Action = action;
			Message = message;
		}

		public int CustID { get; private set; }
		public string UserName { get; private set; }
		public NewZenronexDBDAL.ZenronexActions Action { get; private set; }
		public string Message { get; private set; }
	}
}
