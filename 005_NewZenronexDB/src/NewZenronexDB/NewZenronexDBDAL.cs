/*
 * Every database call the program makes goes through static methods here. Each method builds its
 * own SqlConnection from GetConnectionString, runs one stored procedure (or one text insert) with
 * typed parameters, maps the result into a scalar, dictionary, list or DataTable, and closes and
 * disposes everything in a finally block. Failures inside the try never reach the caller: each
 * method catches Exception, writes it to the console and returns a default such as 0, "", false,
 * -1 or an empty collection. The reporting and report-user methods share one piece of process-wide
 * state, the VerifiedUser flag, which only SetString changes; while it is false they return their
 * defaults without touching the database. TrackUser is the only method that does its work on
 * another thread, and every other method blocks its caller until the database answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using SimpleFunctions;
using System.ComponentModel;

namespace NewZenronexDB
{
	/// <summary>
	/// Every member is static, so no instance state exists. The only mutable shared state is
	/// VerifiedUser, which every thread in the process sees.
	/// </summary>
	public class NewZenronexDBDAL
	{
		/// <summary>
		/// Both DecryptValue and EncryptValue hand this same key to SimpleFunctions.Functions.
		/// Report-user passwords written through EncryptValue are read back through DecryptValue,
		/// so both sides must keep using this one key for stored passwords to stay readable.
		/// </summary>
		private const string encryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
		/// <summary>
		/// Encrypted text that GetConnectionString decrypts first, ahead of encryptedConn2.
		/// </summary>
		private const string encryptedConn = "CIMASNb5IrisM1KAZv9/FGXH57+2n8YQIxTJXuNGYJUbqxuX3tiYsHyACB5NMk8IlycjlHexGjoezH0S1ppUnn25b0Al8WHyQEBsI92gvxvDJpP9PrkNg3cAIW/UFju1ylGCcHRXCQw9KXkcLOM7rg==";
		/// <summary>
		/// GetConnectionString returns the decrypted form of this text, so it becomes the
		/// connection string for every SqlConnection opened in the class.
		/// </summary>
		private const string encryptedConn2 = "bQvuCp3fIODA2WNmyg/O2fryrm85Bb33XNcRKFq3NmMhnYQkiIZCOaoS2gixN3aOJY0T29gOYT6J44wjr8xkrZRucHMracHskXMQnqB05EGsK2eCYwuiXkh1HL3DbwUit9+E0ayLKLyn30SnmKqfKnPWtU6Bt0ct";

		/// <summary>
		/// SetString compares its argument against this value. C# string equality is ordinal and
		/// case-sensitive, so only an exact character-for-character match sets VerifiedUser to
		/// true.
		/// </summary>
		static private string _securityString = "SECURITY_STRING_PLACEHOLDER";
		/// <summary>
		/// While false, the gated methods return 0, -1, "-2", "", false, the email passed in, or an
		/// empty collection, and they do so before creating a connection. The flag starts false and
		/// every SetString call overwrites it, so one mismatched call locks the methods again for
		/// every caller, including callers on other threads.
		/// </summary>
		static private bool VerifiedUser = false;
		/// <summary>
		/// Values count up from LOGIN = 1 in declaration order: SENDFILTERSERVERCONFIG is 4,
		/// GAINERSLOSERS is 11 and FilterScan is 18. TrackUser1 stores the plain integer, so
		/// inserting or reordering members changes what newly written tracking rows mean. Login,
		/// Logout and GainersLosers are aliases that share the values 1, 2 and 11 with the
		/// upper-case names; they are not extra members.
		/// </summary>
		public enum ZenronexActions { LOGIN = 1, LOGOUT, NETWORKERROR, SENDFILTERSERVERCONFIG, STARTEXE, EXITEXE,
										PROGRAMERROR, LOGINPAID, NEWSACTIONREQUEST, SENDCONFIGPAID, GAINERSLOSERS,
										DemoMode, FreeUserStart, NewsScanAction, WebSignalScanAction, SignalScan, DisconnectError, FilterScan,
										Login = LOGIN, Logout = LOGOUT, GainersLosers = GAINERSLOSERS };

		/// <summary>
		/// Turns an action into a display label. The aliases need no cases of their own because
		/// they carry the same values as LOGIN, LOGOUT and GAINERSLOSERS, which are matched here.
		/// Members without a case, such as DemoMode or FilterScan, fall to the default and come
		/// back as their enum name. An integer cast to the enum that matches no member comes back
		/// as its digits, so 42 gives "42".
		/// </summary>
		public static string ActionToString(ZenronexActions action) {
			switch(action) {
				case ZenronexActions.GAINERSLOSERS:
					return "Gainers & Losers";
				case ZenronexActions.EXITEXE:
					return "Exit Program";
				case ZenronexActions.LOGIN:
					return "Login/Change Config";
				case ZenronexActions.LOGINPAID:
					return "Login Paid";
				case ZenronexActions.LOGOUT:
					return "Logout";
				case ZenronexActions.NETWORKERROR:
					return "Network Error";
				case ZenronexActions.NEWSACTIONREQUEST:
					return "News Action Alert";
				case ZenronexActions.PROGRAMERROR:
					return "Program Error";
				case ZenronexActions.SENDCONFIGPAID:
					return "Send Config (Paid Version)";
				case ZenronexActions.SENDFILTERSERVERCONFIG:
					return "Send List Config";
				case ZenronexActions.STARTEXE:
					return "Start Program";
				default:
					return action.ToString();
			}
		}

		/// <summary>
		/// Decrypts the two stored values in order and returns the second, and it does this on
		/// every call, so each database round trip also pays for two decryptions. Every caller
		/// invokes it while declaring its connection, before its try block. If decryption throws,
		/// or SqlConnection rejects the resulting string, the exception therefore escapes to the
		/// caller without being logged.
		/// </summary>
		private static string GetConnectionString()
		{
			DecryptValue(encryptedConn);
			return DecryptValue(encryptedConn2);
		}

		/// <summary>
		/// Makes a fresh SimpleFunctions.Functions for each call and decrypts theValue with
		/// encryptionKey. The method is public, so callers outside the class can also read values
		/// written by EncryptValue.
		/// </summary>
		public static string DecryptValue(string theValue)
		{
			SimpleFunctions.Functions f = new SimpleFunctions.Functions();
			return f.DecryptString(theValue, encryptionKey);
		}

		/// <summary>
		/// Counterpart of DecryptValue with the same key. It encrypts report-user passwords before
		/// they are stored and builds the value VerifyUser sends to the database.
		/// </summary>
		public static string EncryptValue(string theValue)
		{
			SimpleFunctions.Functions f = new SimpleFunctions.Functions();
			return f.EncryptString(theValue, encryptionKey);
		}

		/// <summary>
		/// Stores userName against a customer and cobrand through Trial_UpdateTrialUserName.
		/// SqlClient binds stored-procedure parameters by name, so their order here does not
		/// matter, but each name must match one the procedure declares.
		/// </summary>
		public static void Trial_UpdateTrialUserName(int cobrandID, int custID, string userName)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Trial_UpdateTrialUserName]";
                MyCommand.Parameters.Add(new SqlParameter("@newzenronexCustID", SqlDbType.Int)).Value = custID;
                MyCommand.Parameters.Add(new SqlParameter("@trialUserName", SqlDbType.NVarChar)).Value = userName;
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;
                // Nothing is read back, so a custID that matches no row looks the same to the
                // caller as a successful update.
                MyCommand.ExecuteNonQuery();

                // This Close runs only on the success path. On failure, the Dispose in finally
                // closes the connection instead, because disposing a SqlConnection also closes it.
                MyConnection.Close();
            } catch (Exception e) {
				// The error goes only to the console, so the caller gets no sign that the update
				// did not happen.
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Reads the trial user name for a customer. ExecuteScalar returns null when the procedure
		/// yields no rows, and that becomes "". A NULL first column arrives as DBNull, whose
		/// ToString is also "", so the caller sees both cases the same way.
		/// </summary>
		public static string GetTrialUserName(int newzenronexCustID)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Trial_GetTrialUserName]";
                MyCommand.Parameters.Add(new SqlParameter("@newZenronexCustID", SqlDbType.Int)).Value = newzenronexCustID;
				object userName = MyCommand.ExecuteScalar();

                if (userName != null) {
					return userName.ToString();
				} else {
					return "";
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                // The return inside try has already fixed its value before this finally runs, so
                // closing the connection here cannot change the result.
                if (MyConnection != null) {
                    MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
			// Reached only after an exception was caught, since both branches in the try return.
			return "";
		}

		/// <summary>
		/// Reassigns the customer's cobrand through NewZenronex_UpdateCobrand. No row count is
		/// checked, so an unknown custID is indistinguishable from success.
		/// </summary>
		public static void UpdateCobrand(int custID, int cobrandID) 
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[NewZenronex_UpdateCobrand]";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;
				MyCommand.ExecuteNonQuery();


                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Records when the customer started the free full period.
		/// </summary>
		public static void UpdateStartFreeFullDate(int custID)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[NewZenronex_UpdateStartFreeFullDate]";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                // The timestamp is DateTime.Now from this machine's local clock rather than the
                // database server's, so clients in different time zones write different wall-clock
                // values for the same instant.
                MyCommand.Parameters.Add(new SqlParameter("@startFreeFullDate", SqlDbType.DateTime)).Value = DateTime.Now;
				MyCommand.ExecuteNonQuery();

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Loads a cobrand's display settings into the returned dictionary and its banners into the
		/// ref parameter. Keys are fixed and read from fixed column positions, so the procedure's
		/// column order is part of the contract. Values stay raw objects and may be DBNull.
		/// </summary>
		public static Dictionary<string, object> GetCobrandInformation(int cobrandID, ref List<CobrandBannerData> cobrandBanners) {
			Dictionary<string, object> cobrandData = new Dictionary<string, object>();
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;

			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[NewZenronex_GetCobrandInformation]";
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;

				// Only the first row matters. If the procedure returns none, the dictionary stays
				// empty, but the banner query below still runs.
				reader = MyCommand.ExecuteReader();

				if (reader.Read()) {
					// Get the cobrand name, advertisement text, & maximum forms user can have
					cobrandData.Add("cobrandName", reader.GetValue(1));
					cobrandData.Add("adText", reader.GetValue(2));
					cobrandData.Add("logoLink", reader.GetValue(3));
					cobrandData.Add("maxFormsAllowed", reader.GetValue(4));
					// Column 0 is never read and column 5 is skipped between maxFormsAllowed and
					// programImage, so the mapping is 1, 2, 3, 4, 6, 7. A column inserted earlier
					// in the procedure's output would move values onto the wrong keys.
					cobrandData.Add("programImage", reader.GetValue(6));
					cobrandData.Add("showBanner", reader.GetValue(7));
				}

				// GetCobrandBanners opens its own second connection while this one and its reader
				// are still open. cobrandBanners is assigned only if everything before this line
				// succeeded. After an earlier exception, the caller's list stays exactly as it was
				// passed in.
				cobrandBanners = GetCobrandBanners(cobrandID);
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
					if (!reader.IsClosed) {
						reader.Dispose();
						reader.Close();
					}
				}
                if (MyConnection != null) {
                    MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
                reader = null;
			}
			return cobrandData;
		}

		/// <summary>
		/// Returns every banner row for the cobrand as CobrandBannerData, in the order the
		/// procedure yields them. Column 0 must be a non-null string and columns 1 and 2 must be
		/// non-null ints. GetString or GetInt32 throws on NULL or on another type, and the catch
		/// then returns only the banners collected before that row.
		/// </summary>
		public static List<CobrandBannerData> GetCobrandBanners(int cobrandID)
		{
			List<CobrandBannerData> banners = new List<CobrandBannerData>();

            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[NewZenronex_GetCobrandBanners]";
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;

				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					CobrandBannerData data = new CobrandBannerData();
					data.BannerImage = reader.GetString(0);
					data.BannerActivity = reader.GetInt32(1);
					data.BannerID = reader.GetInt32(2);
					banners.Add(data);
				}
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
					if (!reader.IsClosed) {
						reader.Dispose();
						reader.Close();
					}
				}
                if (MyConnection != null) {
                    MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
                reader = null;
			}
			return banners;
		}

		/// <summary>
		/// Returns the cobrand's name. It returns the fixed default name when no row comes back or
		/// the query fails. A NULL name arrives as DBNull and comes back as "" rather than the
		/// default.
		/// </summary>
		public static string GetCobrandName(int cobrandID)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[NewZenronex_GetCobrandName]";
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;
                object cobrandName = MyCommand.ExecuteScalar();
                if (cobrandName != null) {
					return cobrandName.ToString();
				} else {
					return "Zenronex";
				}
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
                    MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
			return "Zenronex";
		}

		/// <summary>
		/// Builds a map of signals keyed by the int in column 2 of each row. Each optional column
		/// is checked with IsDBNull first: a NULL text becomes "N/A", and a NULL id or category
		/// becomes -1. For example, a row with NULL in column 5 gets ThirdID -1 while its other
		/// fields still fill normally.
		/// </summary>
		public static Dictionary<int, SignalData> GetAllSignals()
		{
			Dictionary<int, SignalData> signalData = new Dictionary<int, SignalData>();
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;

			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[NewZenronex_GetAllSignals]";

				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					SignalData signal = new SignalData {
							DisplayText = ((!(reader.IsDBNull(4))) ? ((reader.GetValue(4) != null) ? reader.GetString(4) : "N/A") : "N/A"),
							SecondID = ((!(reader.IsDBNull(3))) ? ((reader.GetValue(3) != null) ? reader.GetInt32(3) : -1) : -1),
							ThirdID = ((!(reader.IsDBNull(5))) ? ((reader.GetValue(5) != null) ? reader.GetInt32(5) : -1) : -1),
							Category = ((!(reader.IsDBNull(6))) ? ((reader.GetValue(6) != null) ? reader.GetInt32(6) : -1) : -1)
					};

					// When two rows share a column-2 key, the first one read is kept and later
					// ones are dropped. Column 2 itself is not NULL-checked, so a NULL key throws,
					// ends the loop and leaves the signals collected so far as the result.
					if (!signalData.ContainsKey(reader.GetInt32(2))) {
						signalData.Add(reader.GetInt32(2), signal);
					}
				}
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
					if (!reader.IsClosed) {
						reader.Dispose();
						reader.Close();
					}
				}
                if (MyConnection != null) {
                    MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
                reader = null;
			}
			return signalData;
		}

		/// <summary>
		/// Returns the day count the procedure reports for this user name.
		/// </summary>
		public static int GetDaysSinceJoinedZenronex(string userName)
		{
			int total = 0;

            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "Zenronex_GetDaysSinceJoin";
                MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value =  userName ;
                object re =  MyCommand.ExecuteScalar();
				if (re == null) {
					total = 0;
				} else {
					// The scalar goes through text and int.Parse, so an int, a digit string or a
					// bigint within int range all parse. A DBNull gives "", which throws
					// FormatException, is logged, and leaves total at 0. That is the same result
					// as the no-row case.
					total = int.Parse(re.ToString());
				}
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                // Dispose needs no null check here because both locals are assigned before the try
                // and are never reset inside it.
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return total;
		}

		/// <summary>
		/// Adds or updates a user through NewZenronex_ActiveX_AddOrUpdateNewUser. The three
		/// exchange choices are sent as bit parameters next to the name and password.
		/// </summary>
		public static void AddNewActiveXUser(string userName, string password, bool bNYSE, bool bNASDAQ, bool bAMEX)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_ActiveX_AddOrUpdateNewUser";
                MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = userName;
                MyCommand.Parameters.Add(new SqlParameter("@password", SqlDbType.NVarChar)).Value = password;
                MyCommand.Parameters.Add(new SqlParameter("@bNYSE", SqlDbType.Bit)).Value = bNYSE;
                MyCommand.Parameters.Add(new SqlParameter("@bNASDAQ", SqlDbType.Bit)).Value = bNASDAQ;
                MyCommand.Parameters.Add(new SqlParameter("@bAMEX", SqlDbType.Bit)).Value = bAMEX;
				MyCommand.ExecuteNonQuery();

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Registers or looks up a client installation and reconciles its identifiers through the
		/// ref parameters. uniqueID is sent in and then overwritten from the result. If the
		/// hardware id the database holds differs from the one passed in, uniqueHardwareID is
		/// replaced and bSaveChangestoHardwareID is set to true. The flag is only ever set and
		/// never cleared, so its final value depends on what the caller passed in.
		/// </summary>
		public static int AddUser( ref string uniqueHardwareID, ref bool bSaveChangestoHardwareID, string version, bool agreed, int cobrandID, ref int uniqueID)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_AddUser2";
                MyCommand.Parameters.Add(new SqlParameter("@hardwareID", SqlDbType.NVarChar)).Value = uniqueHardwareID;
                MyCommand.Parameters.Add(new SqlParameter("@agreedEULA", SqlDbType.Bit)).Value = agreed;
                MyCommand.Parameters.Add(new SqlParameter("@versionRunning", SqlDbType.NVarChar)).Value = version;
                MyCommand.Parameters.Add(new SqlParameter("@uniqueID", SqlDbType.Int)).Value = uniqueID;
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;
				SqlDataReader reader = MyCommand.ExecuteReader();
				while (reader.Read()) {
					// Column 0 passes through Convert.ToDecimal before the int cast, so a numeric,
					// decimal or int identity all work. A fractional value is truncated toward
					// zero, so 12.9 becomes 12. With several rows, the last row's values win.
					uniqueID = (int) Convert.ToDecimal(reader.GetValue(0));
					string returnID = reader.GetValue(1).ToString();
					// The comparison is ordinal and case-sensitive, so an id that differs only in
					// letter case still counts as a change and sets the flag.
					if (returnID != uniqueHardwareID) {
						bSaveChangestoHardwareID = true;
						uniqueHardwareID = returnID;
					}
				}
				MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			
			// After a failure this still returns uniqueID. It then holds either the value the
			// caller passed in or the last value read before the error.
			return uniqueID;
		}

		/// <summary>
		/// Sends plain SQL text rather than a stored procedure name. The value is still bound as a
		/// parameter, not concatenated into the text. Because the insert names no columns, its
		/// single value has to line up with the table's insertable columns.
		/// </summary>
		public static void AddSignal(string signalText)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.Text;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "Insert into zenronex_signals values(@signalText)";
                MyCommand.Parameters.Add(new SqlParameter("@signalText", SqlDbType.NVarChar)).Value =  signalText;
                MyCommand.ExecuteNonQuery();



                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Sends a customer's profile and survey answers to NewZenronex_SetCustomerInfo_5 in one
		/// call. Feedback is bound as NText and the other text fields as NVarChar with no size set,
		/// so SqlClient sizes each one from its value. The shorts contract, swing, active and
		/// investment are bound as bit, while pro and category stay smallint.
		/// </summary>
		public static void AddUserVerficationData(int custID, string firstName, string lastName, 
						string emailAddress, string validationKey, string language,
						string feedback, short pro, string location, string ip, string city, string country,
						string cellPhone, short category, 
						short contract, short swing, short active, short investment)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_SetCustomerInfo_5";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value =  custID;
                MyCommand.Parameters.Add(new SqlParameter("@firstName", SqlDbType.NVarChar)).Value =  firstName;
                MyCommand.Parameters.Add(new SqlParameter("@lastName", SqlDbType.NVarChar)).Value =  lastName;
                MyCommand.Parameters.Add(new SqlParameter("@emailAddress", SqlDbType.NVarChar)).Value =  emailAddress;
                MyCommand.Parameters.Add(new SqlParameter("@validationKey", SqlDbType.NVarChar)).Value =  validationKey;
                MyCommand.Parameters.Add(new SqlParameter("@language", SqlDbType.NVarChar)).Value =  language;
                MyCommand.Parameters.Add(new SqlParameter("@feedback", SqlDbType.NText)).Value =  feedback;
                MyCommand.Parameters.Add(new SqlParameter("@pro", SqlDbType.SmallInt)).Value =  pro;
                MyCommand.Parameters.Add(new SqlParameter("@location", SqlDbType.NVarChar)).Value =  location;
                MyCommand.Parameters.Add(new SqlParameter("@ip", SqlDbType.NVarChar)).Value =  ip;
                MyCommand.Parameters.Add(new SqlParameter("@city", SqlDbType.NVarChar)).Value =  city;
                MyCommand.Parameters.Add(new SqlParameter("@country", SqlDbType.NVarChar)).Value =  country;
                MyCommand.Parameters.Add(new SqlParameter("@cellPhone", SqlDbType.NVarChar)).Value =  cellPhone;
                MyCommand.Parameters.Add(new SqlParameter("@category", SqlDbType.SmallInt)).Value =  category;
                MyCommand.Parameters.Add(new SqlParameter("@contract", SqlDbType.Bit)).Value =  contract;
                MyCommand.Parameters.Add(new SqlParameter("@swing", SqlDbType.Bit)).Value =  swing;
                MyCommand.Parameters.Add(new SqlParameter("@active", SqlDbType.Bit)).Value =  active;
                MyCommand.Parameters.Add(new SqlParameter("@investment", SqlDbType.Bit)).Value =  investment;
                MyCommand.ExecuteNonQuery();

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Returns the days since the customer's last custom-signal request, as the procedure
		/// reports them.
		/// </summary>
		public static int GetDaysSinceLastCustomSignalRequestNoThanks(int custID)
		{
            int totalDaysSince = 0;
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_CustomSignal_GetDaysSinceLastRequest";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                object re = MyCommand.ExecuteScalar();
                if (re == null) {
					totalDaysSince = 0;
				} else {
					// A missing row, a DBNull (which int.Parse sees as "") and any failure all end
					// as 0, so the caller cannot tell these cases apart.
					totalDaysSince = int.Parse(re.ToString());
				}
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return totalDaysSince;
		}

		/// <summary>
		/// Returns true whenever the procedure yields at least one row, whatever its first column
		/// holds. Only an empty result or a failure gives false.
		/// </summary>
		public static bool HasUserSubmittedCustomSignalRequest(int custID)
		{
			bool exists = false;
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_CustomSignal_HasUserSubmitted";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                object re = MyCommand.ExecuteScalar();
                if (re == null) {
					exists = false;
				} else {
					exists = true;
				}
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return exists;
		}

		/// <summary>
		/// Records a custom-signal request or decline together with contact details. contactTime is
		/// stamped with this machine's local DateTime.Now.
		/// </summary>
		public static void AddCustomSignalRequest(int custID, bool wantCustSignal, string customSignalData, 
												string phone, string email, bool bSubmitted, string bestReachedAt)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_CustomSignal_AddRequest";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                MyCommand.Parameters.Add(new SqlParameter("@wantCustSignal", SqlDbType.Bit)).Value = wantCustSignal;
                MyCommand.Parameters.Add(new SqlParameter("@customSignalData", SqlDbType.NVarChar)).Value = customSignalData;
                MyCommand.Parameters.Add(new SqlParameter("@contactTime", SqlDbType.DateTime)).Value = DateTime.Now;
                MyCommand.Parameters.Add(new SqlParameter("@phone", SqlDbType.NVarChar)).Value = phone;
                MyCommand.Parameters.Add(new SqlParameter("@email", SqlDbType.NVarChar)).Value = email;
                MyCommand.Parameters.Add(new SqlParameter("@submitted", SqlDbType.Bit)).Value = bSubmitted;
                MyCommand.Parameters.Add(new SqlParameter("@bestReachedAt", SqlDbType.NVarChar)).Value = bestReachedAt;

				// The connection is not closed inside the try. The finally closes it on both the
				// success and failure paths.
				MyCommand.ExecuteNonQuery();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Close();
				}
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Returns true when the procedure yields any row at all; the value of its first column
		/// does not matter. No row or a failure gives false.
		/// </summary>
		public static bool IsUserValidated(int custID)
		{
            bool validated = false;
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_IsUserValidated";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value =  custID;

                object validatedRec = MyCommand.ExecuteScalar();

				if (validatedRec == null) {
					validated = false;
				} else {
					validated = true;
				}
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return validated;
		}

		/// <summary>
		/// Asks the procedure whether validationKey matches the customer and reads the scalar back
		/// as text.
		/// </summary>
		public static bool ValidateUser(int custID, string validationKey)
		{
            bool validated = false;
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_ValidateUser";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value =  custID;
                MyCommand.Parameters.Add(new SqlParameter("@validationKey", SqlDbType.NVarChar)).Value =  validationKey;

				object re = MyCommand.ExecuteScalar();
				// bool.TryParse accepts only "True" or "False" in any letter case. A bit column
				// works because it arrives as a bool and prints as one of those words. An int 1
				// prints as "1" and yields false. If no row comes back, re is null, ToString
				// throws, the exception is logged, and the result stays false.
				bool.TryParse(re.ToString(), out validated);

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return validated;
		}

		/// <summary>
		/// Returns the number of days the customer has run the program, as the procedure counts
		/// them.
		/// </summary>
		public static int GetNumOfDaysRanZenronex(int custID)
		{
            int numDaysRan = 0;
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_GetNumDaysRanZenronex";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                object re = MyCommand.ExecuteScalar();
				if (re != null) {
					// Convert.ToInt32 accepts int, bigint or decimal scalars. Decimals round to
					// the nearest integer with halves going to even, so 2.5 gives 2. A DBNull
					// makes Convert throw, and that also ends at 0.
					numDaysRan = Convert.ToInt32(re);
				}

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return numDaysRan;
		}

		/// <summary>
		/// Returns the day count as Key and the start date as Value. The defaults are 0 and
		/// DateTime.MinValue, so a Value of DateTime.MinValue means no row was read.
		/// </summary>
		public static KeyValuePair<int, DateTime> GetNumOfDaysRanFreeFullZenronex(int custID)
		{
			int numDaysRan = 0;
			DateTime startDate = DateTime.MinValue;

            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_GetNumDaysRanFreeFullZenronex2";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                SqlDataReader reader = MyCommand.ExecuteReader();
				while (reader.Read()) {
					// Column 0 must be a non-null int and column 1 a non-null datetime, and with
					// several rows the last one wins. A NULL start date throws after numDaysRan
					// was already set, so the pair can come back with a real count and
					// DateTime.MinValue.
					numDaysRan = reader.GetInt32(0);
					startDate = reader.GetDateTime(1);
				}

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return (new KeyValuePair<int, DateTime>(numDaysRan, startDate));
		}

		/// <summary>
		/// Returns the customer's validation key. No row gives "", and a NULL key arrives as DBNull
		/// and also becomes "" through ToString.
		/// </summary>
		public static string GetValidationKey(int custID)
		{
            string validationKey = "";

            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_GetValidationKey";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;

                object key = MyCommand.ExecuteScalar();

				if (key != null) {
					validationKey = key.ToString();
				}

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return validationKey;
		}

		/// <summary>
		/// Writes a new validation key for the customer. No result is read back, so the caller is
		/// not told whether a row changed.
		/// </summary>
		public static void UpdateValidationKey(int custID, string validationKey)
		{
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_UpdateValidationKey";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;
                MyCommand.Parameters.Add(new SqlParameter("@validationKey", SqlDbType.NVarChar)).Value = validationKey;

                MyCommand.ExecuteNonQuery();

                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Looks up the id stored for a hardware id. A missing row and any failure both return 0,
		/// so callers see the same value for each.
		/// </summary>
		public static int GetUniqueIDByHardwareID(string hardwareID)
		{
            int uniqueID = 0;
            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_GetUniqueID";
                MyCommand.Parameters.Add(new SqlParameter("@hardwareuniqueID", SqlDbType.NVarChar)).Value =  hardwareID;
                object re =  MyCommand.ExecuteScalar();
				if (re != null) {
					uniqueID = Convert.ToInt32(re);
				}
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return uniqueID;
		}

		/// <summary>
		/// Returns at once. It packs the arguments into TrackUserData and hands them to TrackUser1
		/// on a new thread, so the caller never waits for the write or learns its outcome. Each
		/// call starts its own thread, so N calls in quick succession can hold N connections at the
		/// same time.
		/// </summary>
		public static void TrackUser(int custID, string userName, ZenronexActions action, string message)
		{
			TrackUserData trackData = new TrackUserData(custID, userName, action, message);
			Thread t = new Thread(new ParameterizedThreadStart(TrackUser1));
			// Background threads do not keep the process alive, so a tracking write started just
			// before the program exits may never reach the database.
			t.IsBackground = true;
			t.Start(trackData);
		}

		/// <summary>
		/// Runs on the thread TrackUser starts. It writes the tracking row first and then, only if
		/// there is a message, a second row linked by the id the first procedure returned. Both
		/// steps share one command and connection, so the parameter list is cleared in between.
		/// </summary>
		private static void TrackUser1(object obj)
		{
			TrackUserData data = (TrackUserData) obj;

           System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_AddTracking";
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = data.CustID;
                // An empty user name is recorded as "FREE". A null one is not equal to "" and is
                // passed through unchanged.
                MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = (data.UserName == "" ? "FREE" : data.UserName);
                // The time is read here on the worker thread, so it lands slightly after the
                // moment TrackUser was called.
                MyCommand.Parameters.Add(new SqlParameter("@actionTime", SqlDbType.DateTime)).Value = DateTime.Now;
                // The action is stored as its integer value; GAINERSLOSERS, for example, is
                // written as 11.
                MyCommand.Parameters.Add(new SqlParameter("@actionPerformed", SqlDbType.Int)).Value = (int) data.Action;
                // The unboxing cast succeeds only if the scalar is a boxed decimal. An int result
                // or a missing row throws, the message step is then skipped, and the error is
                // logged.
                decimal trackingID = (decimal) MyCommand.ExecuteScalar();
				// A null Message throws here after the tracking row already exists, so that row is
				// left without a message.
				if (data.Message.Length > 0) {
					MyCommand.CommandText = "NewZenronex_AddTrackingMessage";
					MyCommand.Parameters.Clear();
					MyCommand.Parameters.Add(new SqlParameter("@trackingID", SqlDbType.Int)).Value = trackingID;
					MyCommand.Parameters.Add(new SqlParameter("@message", SqlDbType.NVarChar)).Value =  data.Message;
					MyCommand.ExecuteNonQuery();
				}
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Returns the day count the procedure reports for uniqueID.
		/// </summary>
		public static int GetDaysSinceStart(int uniqueID)
		{
			int total = 0;

            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_GetDaysSinceStart";
                MyCommand.Parameters.Add(new SqlParameter("@uniqueID", SqlDbType.Int)).Value = uniqueID;
				// Convert.ToInt32 turns a null scalar (no row) into 0 without throwing. A DBNull
				// throws, is logged, and also leaves total at 0.
				total = Convert.ToInt32(MyCommand.ExecuteScalar());
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return total;
		}

		/// <summary>
		/// Reports whether the installation agreed to the EULA.
		/// </summary>
		public static bool AgreedEULA(int uniqueID)
		{
			bool returnValue = false;

            System.Data.SqlClient.SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            System.Data.SqlClient.SqlCommand MyCommand = new SqlCommand();
			try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "NewZenronex_AgreedEULA";
                MyCommand.Parameters.Add(new SqlParameter("@uniqueID", SqlDbType.Int)).Value = uniqueID;
                // Convert.ToBoolean gives false for a null scalar and true for a bit true or any
                // nonzero number. It throws on DBNull or on a string other than "True"/"False". No
                // row, NULL and failure therefore all read as not agreed.
                returnValue = Convert.ToBoolean(MyCommand.ExecuteScalar());
                MyConnection.Close();
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
			}
			return returnValue;
		}

		/// <summary>
		/// Sends the running version to newZenronex_NeedNewVersion and reads back flag rows.
		/// bForceUpgrade is changed only by a row that signals an upgrade, so when none is needed
		/// the caller's own value survives.
		/// </summary>
		public static bool NeedNewVersion(string currentVersion, ref bool bForceUpgrade)
		{
			bool retVal = false;

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "newZenronex_NeedNewVersion";
				MyCommand.Parameters.Add(new SqlParameter("@currentVersion", SqlDbType.NVarChar)).Value = currentVersion;
				reader = MyCommand.ExecuteReader();
				while(reader.Read()) {
					int need = reader.GetInt32(0);
					// Only a column 0 of exactly 1 counts. That row sets the result to true and
					// copies column 1 into bForceUpgrade. If several rows carry 1, the last one
					// decides the force flag.
					if (need == 1) {
						retVal = true;
						bForceUpgrade = reader.GetBoolean(1);
					}
				}
				MyConnection.Close();
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
					reader.Close();
					reader.Dispose();
				}
                MyConnection.Dispose();
                MyCommand.Dispose();
                MyConnection = null;
                MyCommand = null;
				reader = null;
			}
			return retVal;
		}

		/// <summary>
		/// Unlocks or locks the gated methods for the whole process. An exact match with
		/// _securityString sets VerifiedUser to true; anything else, including null, sets it to
		/// false. No per-caller state exists, so the last call from any thread decides for all
		/// callers.
		/// </summary>
		public static void SetString(string str) 
		{
			if (_securityString == str)
				VerifiedUser = true;
			else
				VerifiedUser = false;
		}

		/// <summary>
		/// Returns the total downloads to date for a cobrand.
		/// </summary>
		public static int GetTotalDownloadsToDate(int cobrand)
		{
			// Each gated method returns its default at this point, before creating a connection,
			// so nothing is opened while VerifiedUser is false.
			if (!VerifiedUser) return 0;

            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_DownloadsToDate]";
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
				// Convert.ToInt32 maps a null scalar to 0. A locked class, a failure, a missing
				// row and a real count of zero therefore all come back as 0.
				int total = Convert.ToInt32(MyCommand.ExecuteScalar());

				return total;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Close();
					MyConnection.Dispose();
				}
                if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
			return 0;
		}

		/// <summary>
		/// Maps each day to its download count, taking the count from column 0 and the day from
		/// column 1.
		/// </summary>
		public static Dictionary<DateTime, int> GetNumberOfDownloadsPerDay(DateTime startDate, DateTime endDate, int cobrand)
		{
			if (!VerifiedUser) return new Dictionary<DateTime, int>();

			Dictionary<DateTime, int> downloadData = new Dictionary<DateTime,int>();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_Downloads]";
				MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
				MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;
				MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					// Casting the boxed value with (int) is an unboxing conversion, so it succeeds
					// only for an int column; a bigint or decimal count throws. Two rows with the
					// same date make Add throw, and the catch returns the days gathered before it.
					int total = (int) reader.GetValue(0);
					DateTime rank = Convert.ToDateTime(reader.GetValue(1));
					downloadData.Add(rank, total);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					reader.Close();
				}

				if (MyConnection != null) {
					MyConnection.Close();
				}
				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return downloadData;
		}

		/// <summary>
		/// Returns the number of successful logins for new downloads on one date and cobrand.
		/// </summary>
		public static int GetNumberOfSuccessfulLoginsForNewDownloads(DateTime requestDate, int cobrand) 
		{
			if (!VerifiedUser) return 0;

            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_DownloadSuccessfulLogins]";
				MyCommand.Parameters.Add(new SqlParameter("@requestDate", SqlDbType.DateTime)).Value = requestDate;
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
				object re = MyCommand.ExecuteScalar();
				if (re != null) {
					// The scalar is unboxed straight to int, so the procedure must return an int
					// column. A DBNull or any other numeric type throws and ends in the 0 returned
					// after the finally.
					return ((int) re);
				} else {
					return 0;
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
			return 0;
		}

        public static List<Dictionary<string, object>> GetUpgradeDataByCobrandDetail(DateTime startDate, DateTime endDate, int cobrand, bool bCheckDate, int iActiveStatus) {
            if (!VerifiedUser) return new List<Dictionary<string, object>>();

            List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
		    SqlDataReader reader = null;
            try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_GetUpgradesDataByCobrandDetail]";
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
                MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
                MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;
                MyCommand.Parameters.Add(new SqlParameter("@checkDate", SqlDbType.Bit)).Value = bCheckDate;
                MyCommand.Parameters.Add(new SqlParameter("@ActiveStatus", SqlDbType.Int)).Value = iActiveStatus;

                reader = MyCommand.ExecuteReader();

                while (reader.Read()) {
                    Dictionary<string, object> info = new Dictionary<string,object>();
                    info.Add("custID", reader.GetValue(0));
                    info.Add("newzenronexCustID", reader.GetValue(1));
                    info.Add("joinDate", reader.GetValue(2));
                    info.Add("userName", reader.GetValue(3));
                    info.Add("fname", reader.GetValue(4));
                    info.Add("lname", reader.GetValue(5));
                    info.Add("productName", reader.GetValue(6));
                    info.Add("cobrandname", reader.GetValue(7));
                    info.Add("active", reader.GetValue(8));
                    info.Add("dateCanceled", reader.GetValue(9));
					info.Add("freeStart", reader.GetValue(10));
                    data.Add(info);
                }
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
                    if (!reader.IsClosed) {
                        reader.Dispose();
                        reader.Close();
                    }
                }
                if (MyConnection != null) {
                    MyConnection.Close();
                }

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
                reader = null;
			}
            return data;
        }

        /// <summary>
        /// Produces the same per-row dictionary shape as the other reports. The keys are read out
        /// of column order: joinDate comes from column 3, and fname and lname from columns 1 and 2.
        /// </summary>
        public static List<Dictionary<string, object>> GetUserFeedback(DateTime startDate, DateTime endDate) {
			if (!VerifiedUser) return new List<Dictionary<string, object>>();

			List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[report_feedback]";
				MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
				MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;

				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					Dictionary<string, object> info = new Dictionary<string, object>();
					info.Add("custID", reader.GetValue(0));
                    info.Add("joinDate", reader.GetValue(3));
                    info.Add("fname", reader.GetValue(1));
                    info.Add("lname", reader.GetValue(2));
					info.Add("userFeedback", reader.GetValue(4));
					info.Add("emailAddress", reader.GetValue(5));
                    info.Add("ip", reader.GetValue(6));
                    info.Add("location", reader.GetValue(7));
                    info.Add("pro", reader.GetValue(8));
                    info.Add("cellphone", reader.GetValue(9));
					data.Add(info);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					if (!reader.IsClosed) {
						reader.Dispose();
						reader.Close();
					}
				}
				if (MyConnection != null) {
					MyConnection.Close();
				}

				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
				reader = null;
			}
			return data;
		}

		public static List<Dictionary<string, object>> GetRegisteredUserUsage(DateTime startDate, DateTime endDate, int iAction, 
																				int iCobrandID, int iMaxNumAction) 
		{
			if (!VerifiedUser) return new List<Dictionary<string, object>>();

			List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_RegisteredUsersUsage]";
				MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
				MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;
				MyCommand.Parameters.Add(new SqlParameter("@actionType", SqlDbType.Int)).Value = iAction;
				MyCommand.Parameters.Add(new SqlParameter("@cobrand", SqlDbType.Int)).Value = iCobrandID;
				MyCommand.Parameters.Add(new SqlParameter("@minActions", SqlDbType.Int)).Value = iMaxNumAction;

				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					Dictionary<string, object> info = new Dictionary<string, object>();
					info.Add("firstName", reader.GetValue(0));
					info.Add("lastName", reader.GetValue(1));
					info.Add("custID", reader.GetValue(2));
					info.Add("dateValidated", reader.GetValue(3));
					info.Add("totalActionCount", reader.GetValue(4));
					info.Add("lastActionTime", reader.GetValue(5));
					info.Add("daysSinceStart", reader.GetValue(6));
					info.Add("distinctNumDays", reader.GetValue(7));
					data.Add(info);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					if (!reader.IsClosed) {
						reader.Dispose();
						reader.Close();
					}
				}
				if (MyConnection != null) {
					MyConnection.Close();
				}

				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
				reader = null;
			}
			return data;
		}

        /// <summary>
        /// Calls report_feedback with the same column mapping as GetUserFeedback, so for a given
        /// range both methods return the same rows under the same keys.
        /// </summary>
        public static List<Dictionary<string, object>> GetUsageData(DateTime startDate, DateTime endDate) {
            if (!VerifiedUser) return new List<Dictionary<string, object>>();

            List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;

            try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[report_feedback]";
                MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
                MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;

                reader = MyCommand.ExecuteReader();

                while (reader.Read()) {
                    Dictionary<string, object> info = new Dictionary<string, object>();
                    info.Add("custID", reader.GetValue(0));
                    info.Add("joinDate", reader.GetValue(3));
                    info.Add("fname", reader.GetValue(1));
                    info.Add("lname", reader.GetValue(2));
                    info.Add("userFeedback", reader.GetValue(4));
                    info.Add("emailAddress", reader.GetValue(5));
                    info.Add("ip", reader.GetValue(6));
                    info.Add("location", reader.GetValue(7));
                    info.Add("pro", reader.GetValue(8));
                    info.Add("cellphone", reader.GetValue(9));
                    data.Add(info);
                }
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
                    if (!reader.IsClosed) {
                        reader.Dispose();
                        reader.Close();
                    }
                }
                if (MyConnection != null) {
                    MyConnection.Close();
                }

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
                reader = null;
			}
            return data;
        }

        public static Dictionary<string, int> GetUpgradesDataByCobrands(int cobrandID, bool bUseDate, DateTime startDate, DateTime endDate) {
            if (!VerifiedUser) return new Dictionary<string, int>();

            Dictionary<string, int> data = new Dictionary<string, int>();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;
            try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_GetUpgradesDataByCobrand]";
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;
                MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
                MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;
                MyCommand.Parameters.Add(new SqlParameter("@useDate", SqlDbType.Bit)).Value = bUseDate;

                reader = MyCommand.ExecuteReader();

                while (reader.Read()) {
                    // The count must be a boxed int. A repeated column-1 value makes Add throw,
                    // and the method returns the entries collected before it.
                    int count = (int)reader.GetValue(0);
                    string comeFromCobrand = reader.GetValue(1).ToString();
                    data.Add(comeFromCobrand, count);
                }
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
                    reader.Close();
                }
                if (MyConnection != null) {
                    MyConnection.Close();
                }

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
            }
            return data;
        }

        /// <summary>
        /// Maps the id in column 1 to the count in column 0 for one action type on one requested
        /// date. Both columns must be ints, and a repeated id ends the read early with a partial
        /// result.
        /// </summary>
        public static Dictionary<int, int> GetAllUserActivity(DateTime dtRequest, int action, int cobrand) {
			if (!VerifiedUser) return new Dictionary<int, int>();

			Dictionary<int, int> data = new Dictionary<int, int>();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[Report_AllUser_Actions]";
				MyCommand.Parameters.Add(new SqlParameter("@requestedDate", SqlDbType.DateTime)).Value = dtRequest;
				MyCommand.Parameters.Add(new SqlParameter("@requestType", SqlDbType.Int)).Value = action;
				MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;

				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					int count = (int)reader.GetValue(0);
					int id = (int)reader.GetValue(1);
					data.Add(id, count);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					reader.Close();
				}
				if (MyConnection != null) {
					MyConnection.Close();
				}

				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return data;
		}

		/// <summary>
		/// Follows the same shape and rules as GetAllUserActivity but reads from
		/// Report_Download_Actions, one count per id.
		/// </summary>
		public static Dictionary<int, int> GetNumberOfActionPerNewUsers(DateTime dtRequest, int action, int cobrandID)
		{
			if (!VerifiedUser) return new Dictionary<int, int>();

			Dictionary<int, int> data = new Dictionary<int, int>();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_Download_Actions]";
                MyCommand.Parameters.Add(new SqlParameter("@requestedDate", SqlDbType.DateTime)).Value = dtRequest;
                MyCommand.Parameters.Add(new SqlParameter("@requestType", SqlDbType.Int)).Value = action;
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;

                reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					int count = (int) reader.GetValue(0);
					int id = (int) reader.GetValue(1);
                    data.Add(id, count);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					reader.Close();
				}
                if (MyConnection != null) {
                    MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
			return data;
		}

        /// <summary>
        /// Maps each action time in column 1 to the count in column 0 for one customer and action
        /// type. Convert.ToDateTime accepts a datetime or parseable text. Two rows with the same
        /// time make Add throw and cut the result short.
        /// </summary>
        public static Dictionary<DateTime, int> GetActionsForUser(int custID, int action) {
            if (!VerifiedUser) return new Dictionary<DateTime, int>();

            Dictionary<DateTime, int> data = new Dictionary<DateTime, int>();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;
            try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[ReportUserAction]";
                MyCommand.Parameters.Add(new SqlParameter("@requestType", SqlDbType.Int)).Value = action;
                MyCommand.Parameters.Add(new SqlParameter("@custID", SqlDbType.Int)).Value = custID;

                reader = MyCommand.ExecuteReader();

                while (reader.Read()) {
                    int count = (int)reader.GetValue(0);
                    DateTime actionTime = Convert.ToDateTime(reader.GetValue(1));
                    data.Add(actionTime, count);
                }
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
                    reader.Close();
                }
                if (MyConnection != null) {
                    MyConnection.Close();
                }

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
            }
            return data;
        }

		/// <summary>
		/// Returns the permission id for a report user. It returns -1 when the class is locked,
		/// when the user has no row, or on failure.
		/// </summary>
		public static int GetReportPermissionID(string userName) 
		{
			if (!VerifiedUser) return -1;

			DataTable userTable = new DataTable();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_GetPermissionForUser]";
                // SqlParameter has no (string, DbType) constructor, so this binds to the (name,
                // value) overload with DbType.String as the value. The assignment that follows
                // replaces that value, and the parameter type is then inferred from the string as
                // NVarChar.
                MyCommand.Parameters.Add(new SqlParameter("@user", DbType.String)).Value = userName;
				object role = MyCommand.ExecuteScalar();

				if (role == null) {
					return -1;
				} else {
					// The unboxing cast needs an int scalar. A DBNull or any other numeric type
					// throws and ends in -1.
					return ((int) role);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return -1;
		}

		/// <summary>
		/// Fills a DataTable with every report user and returns it, or returns an empty table when
		/// locked or on failure.
		/// </summary>
		public static DataTable GetReportUserData() 
		{
			if (!VerifiedUser) return new DataTable();

			DataTable table = new DataTable();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataAdapter adapter = new SqlDataAdapter();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_GetAllReportUsers]";
				adapter.SelectCommand = MyCommand;
				// Setting Locale before Fill makes the table's culture-sensitive work, such as
				// sorting and string comparison, independent of the machine's regional settings.
				table.Locale = CultureInfo.InvariantCulture;
				// The adapter finds the connection already open, so Fill leaves it open, and the
				// finally is what closes it.
				adapter.Fill(table);
				return table;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (adapter != null) {
					adapter.Dispose();
				}
				if (MyConnection != null) {
					MyConnection.Close();
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
				adapter = null;
			}
			return table;
		}

		/// <summary>
		/// Updates a report user's name, cobrand and password through the UpdateReportUser
		/// procedure.
		/// </summary>
		public static void UpdateRportUser(string user, string password, string firstName, string lastName, int cobrand, int[] roles)
		{
			if (!VerifiedUser) return;

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[UpdateReportUser]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = user;
				// Encrypting here keeps the password column holding only EncryptValue output,
				// which is the form GetReportUserPassword and VerifyUser decrypt.
				MyCommand.Parameters.Add(new SqlParameter("@password", SqlDbType.NVarChar)).Value = EncryptValue(password);
				MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
				MyCommand.Parameters.Add(new SqlParameter("@fname", SqlDbType.NVarChar)).Value = firstName;
				MyCommand.Parameters.Add(new SqlParameter("@lname", SqlDbType.NVarChar)).Value = lastName;
				MyCommand.ExecuteNonQuery();
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
				}
				MyConnection.Dispose();
				MyCommand.Dispose();
				MyConnection = null;
				MyCommand = null;
			}
		}

		/// <summary>
		/// Maps each role id, converted with Convert.ToInt32 from column 0, to its role name. An id
		/// listed twice makes Add throw, and the catch falls through to return the roles read so
		/// far.
		/// </summary>
		public static Dictionary<int, string> GetReportRoles() 
		{
			if (!VerifiedUser) return new Dictionary<int, string>();

			Dictionary<int, string> roles = new Dictionary<int,string>();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[Report_GetReportRoles]";
				reader = MyCommand.ExecuteReader();
				while (reader.Read()) {
					roles.Add(Convert.ToInt32(reader.GetValue(0)), reader.GetValue(1).ToString());
				}
				return roles;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
					if (!reader.IsClosed) {
						reader.Close();
						reader.Dispose();
					}
				}

				if (MyConnection != null) {
					MyConnection.Close();
					MyConnection.Dispose();
				}
				MyCommand.Dispose();
				MyConnection = null;
				MyCommand = null;
                reader = null;
			}
			return roles;
		}

		/// <summary>
		/// Removes a report user by name. Nothing tells the caller whether a row was actually
		/// deleted.
		/// </summary>
		public static void DeleteReportUser(string user) 
		{
			if (!VerifiedUser) return;

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_DeleteReportUser]";
				MyCommand.Parameters.Add(new SqlParameter("@userName",  SqlDbType.NVarChar)).Value = user;
				MyCommand.ExecuteNonQuery();
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
					MyConnection.Dispose();
				}
				MyCommand.Dispose();
				MyConnection = null;
				MyCommand = null;
			}
		}

		/// <summary>
		/// Returns the stored password for a report user after decrypting it with DecryptValue. It
		/// returns "" when locked, when no row comes back, or on failure.
		/// </summary>
		public static string GetReportUserPassword(string user)
		{
			if (!VerifiedUser) return "";

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[GetReportUserPassword]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = user;
				object re = MyCommand.ExecuteScalar();
				string password = "";
				if (re != null) {
					password = DecryptValue(re.ToString());
				}
				return password;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
				}
				
				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return "";
		}

		/// <summary>
		/// The caller can tell three outcomes apart: "-2" when the class is locked or the query
		/// failed, "" when the user has no row, and otherwise the cobrand value as text.
		/// </summary>
		public static string GetReportUserCobrand(string user) 
		{
			if (!VerifiedUser) return "-2";

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[Report_GetUserCobrand]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = user;
				object cb = MyCommand.ExecuteScalar();
				string cobrand = "";
				if (cb != null) {
					cobrand = cb.ToString();
				}
				return cobrand;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
				}

				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return "-2";
		}

		/// <summary>
		/// Replaces a user's roles in two phases on its own connection. Report_DropUserRoles
		/// removes all of them, then AddUserRoles runs once for each id in roles. These are
		/// separate calls, so a failure part way leaves only the roles added before it. An empty
		/// array leaves the user with no roles, and a null array throws at the foreach after the
		/// drop has already run.
		/// </summary>
		private static void UpdateUserRoles(string user, int[] roles) 
		{
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.Connection = MyConnection;
                MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.CommandText = "[Report_DropUserRoles]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = user;
				MyCommand.ExecuteNonQuery();
				MyCommand.Parameters.Clear();

				foreach (int i in roles) {
					// Clearing before each add lets one command be reused; without it, each pass
					// would also carry the previous pass's parameters.
					MyCommand.Parameters.Clear();
					// CommandType is still StoredProcedure from above, so this name also runs as a
					// procedure.
					MyCommand.CommandText = "AddUserRoles";
					MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = user;
					// As with DbType elsewhere, this binds to the (name, value) constructor. The
					// int assigned next replaces that value, and the parameter type is inferred
					// from it.
					MyCommand.Parameters.Add(new SqlParameter("@roleID", DbType.Int32)).Value = i;
					MyCommand.ExecuteNonQuery();
				}
			} catch (Exception e) {
				// This catch uses its own format: message, then stack trace, then source, joined
				// with no separators.
				Console.WriteLine(e.Message + e.StackTrace + e.Source);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
				}

				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
		}

        /// <summary>
        /// Returns the email itself when locked, when no row matches, or on failure, so the caller
        /// always has something to display. Column 0 must be a non-null string; otherwise GetString
        /// throws and the email is returned.
        /// </summary>
        public static string GetUsersFullNameByEmail(string email) {
            if (!VerifiedUser) {
                return email;
            }

            string userName = email;
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;

            try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_GetUserFullName]";
                MyCommand.Parameters.Add(new SqlParameter("@email", SqlDbType.NVarChar)).Value = email;
                reader = MyCommand.ExecuteReader();
                if (reader.Read()) {
                    userName = reader.GetString(0);
                }
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
                    if (!reader.IsClosed) {
                        reader.Close();
                        reader.Dispose();
                    }
                }

                if (MyConnection != null) {
                    MyConnection.Close();
                    MyConnection.Dispose();
                }
                if (MyCommand != null) {
                    MyCommand.Dispose();
                }
                reader = null;
                MyConnection = null;
                MyCommand = null;
            }
            return userName;
        }

        /// <summary>
        /// Collects pairs for several cobrands into one dictionary, keyed by column 1 with column 0
        /// as the value. Each id is queried in its own inner try on the shared open connection. A
        /// bad id, such as text Convert.ToInt32 rejects, is logged and skipped while the rest still
        /// run. When a key appears under more than one cobrand, the first one read is kept.
        /// </summary>
        public static Dictionary<string, string> GetEmailsAndNamesByCobrand(List<string> cobrandIDs, bool bMinusUpgrades) 
		{
			if (!VerifiedUser) return new Dictionary<string, string>();

			Dictionary<string, string> subsInfo = new Dictionary<string,string>();
			ArrayList users = new ArrayList();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;

                foreach (string hotList in cobrandIDs) {
                    try {
                        MyCommand.Parameters.Clear();
                        MyCommand.CommandText = "[Report_GetEmailsAndNamesByCobrand]";
                        // Only one reader can be open on a connection at a time, so any reader
                        // left from the previous pass must be closed before ExecuteReader runs
                        // again.
                        if (reader != null && !reader.IsClosed) {
                            reader.Close();
                        }
                        MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = Convert.ToInt32(hotList);
                        MyCommand.Parameters.Add(new SqlParameter("@minusUpgrades", SqlDbType.Bit)).Value = bMinusUpgrades;
                        reader = MyCommand.ExecuteReader();

                        while (reader.Read()) {
                            string classNum = reader.GetString(0);
                            string className = reader.GetString(1);
                            if (!subsInfo.ContainsKey(className)) {
                                subsInfo.Add(className, classNum);
                            }
                        }
                        reader.Close();
                    } catch (Exception ex) {
                        Console.WriteLine(ex.Message + " -- " + ex.Source + " -- " + ex.StackTrace);
                    }
                }
                // Returning from the try still runs the finally, which closes and disposes
                // everything before the caller receives the dictionary.
                return subsInfo;
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					if (!reader.IsClosed) {
						reader.Close();
						reader.Dispose();
					}
				}

                if (MyConnection != null) {
                    MyConnection.Close();
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				reader = null;
				MyConnection = null;
				MyCommand = null;
			}
			return subsInfo;
		}

        public static Dictionary<string, string> GetEmailsAndNamesByPaidUserType(List<int> paidUserTypes) {
            if (!VerifiedUser) return new Dictionary<string, string>();

            Dictionary<string, string> subsInfo = new Dictionary<string, string>();
            ArrayList users = new ArrayList();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;
            try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;

                foreach (int userType in paidUserTypes) {
                    try {
                        MyCommand.Parameters.Clear();
                        MyCommand.CommandText = "[Report_GetPaidUsersEmailsAndName]";
                        if (reader != null && !reader.IsClosed) {
                            reader.Close();
                        }
                        MyCommand.Parameters.Add(new SqlParameter("@type", SqlDbType.Int)).Value = userType;
                        reader = MyCommand.ExecuteReader();

                        while (reader.Read()) {
                            string classNum = reader.GetString(0);
                            string className = reader.GetString(1);
                            if (!subsInfo.ContainsKey(className)) {
                                subsInfo.Add(className, classNum);
                            }
                        }
                        reader.Close();
                    } catch (Exception ex) {
                        Console.WriteLine(ex.Message + " -- " + ex.Source + " -- " + ex.StackTrace);
                    }
                }
                return subsInfo;
            } catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
                    if (!reader.IsClosed) {
                        reader.Close();
                        reader.Dispose();
                    }
                }

                if (MyConnection != null) {
                    MyConnection.Close();
                    MyConnection.Dispose();
                }
                if (MyCommand != null) {
                    MyCommand.Dispose();
                }
                reader = null;
                MyConnection = null;
                MyCommand = null;
            }
            return subsInfo;
        }
        
        /// <summary>
        /// Updates a report user's details through Reports_UpdateReportUser, with the password
        /// stored encrypted.
        /// </summary>
        public static void UpdateReportUser(string user, string password, string firstName, string lastName, 
								int cobrand, int[] roles) 
		{
			if (!VerifiedUser) return;

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Reports_UpdateReportUser]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = user;
				MyCommand.Parameters.Add(new SqlParameter("@password", SqlDbType.NVarChar)).Value = EncryptValue(password);
				MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
				MyCommand.Parameters.Add(new SqlParameter("@fname", SqlDbType.NVarChar)).Value = firstName;
				MyCommand.Parameters.Add(new SqlParameter("@lname", SqlDbType.NVarChar)).Value = lastName;
				MyCommand.ExecuteNonQuery();
				// Runs only if the update above did not throw. UpdateUserRoles opens a second
				// connection while this one is still open.
				UpdateUserRoles(user, roles);
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
				}
				
				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
		}

		/// <summary>
		/// Creates a report user and assigns roles only if the procedure reports success.
		/// </summary>
		public static bool AddNewReportUser(string user, string password, string firstName, string lastName, 
													int cobrand, int[] roles) 
		{
			if (!VerifiedUser) return false;

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[AddNewReportUser]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value =  user;
				MyCommand.Parameters.Add(new SqlParameter("@password", SqlDbType.NVarChar)).Value = EncryptValue(password);
				MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
				MyCommand.Parameters.Add(new SqlParameter("@fname", SqlDbType.NVarChar)).Value = firstName;
				MyCommand.Parameters.Add(new SqlParameter("@lname", SqlDbType.NVarChar)).Value = lastName;

				object success = MyCommand.ExecuteScalar();
				bool boolSuccess = false;
				if (success != null) {
					// The scalar goes through its text into Convert.ToBoolean. "True" or "False"
					// in any letter case works, while a number such as 1 throws, is logged, and
					// makes the result false. A missing row also means false, and in neither case
					// are roles written.
					boolSuccess = Convert.ToBoolean(success.ToString());
				}
				if (boolSuccess) {
					UpdateUserRoles(user, roles);
				}
				return boolSuccess;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
				}
				
				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return false;
		}

		/// <summary>
		/// Returns the raw column-0 values of the user's role rows in an untyped ArrayList, in the
		/// order the procedure yields them. Callers must cast the elements themselves.
		/// </summary>
		public static ArrayList GetReportUserRoles(string user) 
		{
			if (!VerifiedUser) return new ArrayList();

			ArrayList roles = new ArrayList();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[Report_GetRoles]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value = user;
				reader = MyCommand.ExecuteReader();
				while (reader.Read()) {
					roles.Add(reader.GetValue(0));
				}
				return roles;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null) {
					if (!reader.IsClosed) {
						reader.Close();
						reader.Dispose();
					}
				}

				if (MyConnection != null) {
					MyConnection.Close();
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				reader = null;
				MyConnection = null;
				MyCommand = null;
			}
			return roles;
		}

		/// <summary>
		/// Checks a report user's password. It sends the encrypted form and compares the decrypted
		/// value the procedure returns with the plain password.
		/// </summary>
		public static bool VerifyUser(string user, string password) 
		{
			if (!VerifiedUser) return false;

			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[VerifyUserAndPwd]";
				MyCommand.Parameters.Add(new SqlParameter("@userName", SqlDbType.NVarChar)).Value =  user;
				MyCommand.Parameters.Add(new SqlParameter("@password", SqlDbType.NVarChar)).Value = EncryptValue(password);
				object pass = MyCommand.ExecuteScalar();
				if (pass != null) {
					// An empty stored value, including a NULL, which reads as "" through DBNull,
					// is rejected before decryption, so DecryptValue is never asked to decrypt "".
					// Only an exact, case-sensitive match returns true; no row, a mismatch, a
					// locked class or any error all give false.
					if (pass.ToString() == "") return false;
					if (DecryptValue(pass.ToString()) == password) return true;
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (MyConnection != null) {
					MyConnection.Close();
				}
				
				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return false;
		}

		/// <summary>
		/// Not gated by VerifiedUser. Maps each video id, which must be a boxed int, to its title
		/// text. A duplicate id throws, and the catch falls through to return the entries read so
		/// far.
		/// </summary>
		public static Dictionary<int, string> GetVideoTutorials() 
		{
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			Dictionary<int, string> videos = new Dictionary<int,string>();

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[NewZenronex_GetVideos]";

				reader = MyCommand.ExecuteReader();
				while (reader.Read()) {
					int videoID = (int) reader.GetValue(0);
					string title = reader.GetValue(1).ToString();
					videos.Add(videoID, title);
				}
				return videos;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (reader != null && !reader.IsClosed) {
					reader.Close();
				}
				if (MyConnection != null) {
					MyConnection.Close();
				}
				MyConnection.Dispose();
				MyCommand.Dispose();
                if (reader != null) {
					reader.Dispose();
				}
				reader = null;
				MyConnection = null;
				MyCommand = null;
			}
			return videos;
		}

		/// <summary>
		/// Returns the page text for a video. When no row comes back, ExecuteScalar gives null,
		/// ToString throws, and the method returns "" after logging.
		/// </summary>
		public static string GetVideoWebPage(int videoID) 
		{
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[NewZenronex_GetVideoWebPage]";
				MyCommand.Parameters.Add(new SqlParameter("@videoID", SqlDbType.Int)).Value = videoID;
				object page = MyCommand.ExecuteScalar();
				return page.ToString();
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
			return "";
		}

		/// <summary>
		/// Not gated by VerifiedUser. Maps each hotlist id to its name, with the same partial
		/// result on a duplicate id as GetVideoTutorials.
		/// </summary>
		public static Dictionary<int, string> GetHotLists() 
		{
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			Dictionary<int, string> hotLists = new Dictionary<int, string>();

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[NewZenronex_GetHotlistNamesAndIDs]";

				reader = MyCommand.ExecuteReader();
				while (reader.Read()) {
					int hotListID = (int) reader.GetValue(0);
					string name =  reader.GetValue(1).ToString();
					hotLists.Add(hotListID, name);
				}
				return hotLists;
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null && !reader.IsClosed) {
					reader.Close();
				}
				if (MyConnection != null) {
					MyConnection.Close();
				}
				MyConnection.Dispose();
				MyCommand.Dispose();
				if (reader != null) {
					reader.Dispose();
				}
				reader = null;
				MyConnection = null;
				MyCommand = null;
			}
			return hotLists;
		}

		/// <summary>
		/// Reads only the first row into HotlistData, taking columns 0 to 3 as text, so NULLs
		/// become "" through DBNull's ToString. No row or any failure yields a new HotlistData with
		/// the defaults its own type gives.
		/// </summary>
		public static HotlistData GetHotListConfig(int hotListID) 
		{
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;
			Dictionary<int, string> hotLists = new Dictionary<int, string>();

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[NewZenronex_GetHotlistDetails]";
				MyCommand.Parameters.Add(new SqlParameter("@hotlistID", SqlDbType.Int)).Value = hotListID;

				reader = MyCommand.ExecuteReader();
				if (reader.Read()) {
					HotlistData hotlist = new HotlistData();
					hotlist.SendConfig = reader.GetValue(0).ToString();
					hotlist.WebConfig = reader.GetValue(1).ToString();
					hotlist.SortBy = reader.GetValue(2).ToString();
					hotlist.SortOrder = reader.GetValue(3).ToString();
					return hotlist;
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					if (!reader.IsClosed) {
						reader.Close();
					}
                    reader.Dispose();
					reader = null;
				}
				if (MyConnection != null) {
					MyConnection.Close();
				}
				MyConnection.Dispose();
				MyCommand.Dispose();
				MyConnection = null;
				MyCommand = null;
			}
			return new HotlistData();
		}

        /// <summary>
        /// The column order here is the reverse of GetNumberOfDownloadsPerDay: the date is column 0
        /// and the count is column 1. The count must be a boxed int, and a repeated date cuts the
        /// result short.
        /// </summary>
        public static Dictionary<DateTime, int> GetTotalDistinctUsersPerDay(DateTime startDate, DateTime endDate, int cobrand) {
            if (!VerifiedUser) return new Dictionary<DateTime, int>();

            Dictionary<DateTime, int> distinctUsers = new Dictionary<DateTime, int>();
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
            SqlDataReader reader = null;

            try {
                MyConnection.Open();
                MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_DistinctUsersPerDay]";
                MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
                MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;
                MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrand;
                reader = MyCommand.ExecuteReader();

                while (reader.Read()) {
                    DateTime rank = Convert.ToDateTime(reader.GetValue(0));
                    int numAction = (int)reader.GetValue(1);
                    distinctUsers.Add(rank, numAction);
                }
            } catch (Exception e) {
                Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
            } finally {
                if (reader != null) {
                    reader.Close();
                }

                if (MyConnection != null) {
                    MyConnection.Close();
                }

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
            }
            return distinctUsers;
        }

		/// <summary>
		/// Maps the id in column 0, converted with Convert.ToInt32, to the cobrand text in column
		/// 1. A duplicate id throws and the method returns what was read so far.
		/// </summary>
		public static Dictionary<int, string> GetAllCobrands() 
		{
			if (!VerifiedUser) return new Dictionary<int, string>();

			Dictionary<int, string> cobrands = new Dictionary<int,string>();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[NewZenronex_GetAllCobrands]";
				reader = MyCommand.ExecuteReader();
				while (reader.Read()) {
                    int custID = Convert.ToInt32(reader.GetValue(0));
					string cobrand = reader.GetValue(1).ToString();
					cobrands.Add(custID, cobrand);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
			if (reader != null) {
				reader.Close();
			}
            if (MyConnection != null) {
				MyConnection.Close();
			}
			MyConnection.Dispose();
			MyCommand.Dispose();
			MyConnection = null;
			MyCommand = null;
			}
			return cobrands;
		}

		/// <summary>
		/// Reads one label through TEST_SELLABEL. When no row comes back, ToString on null throws,
		/// the error is logged, and the method returns "".
		/// </summary>
		public static string GetTestLabel()
		{
            string currentLabel = "";
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
				MyCommand.CommandText = "[TEST_SELLABEL]";
			    object theLabel = MyCommand.ExecuteScalar();
                currentLabel = theLabel.ToString();
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
            return currentLabel;
		}

		/// <summary>
		/// Stores testLbl through TEST_INSERTSELLABEL. The caller gets no result or row count.
		/// </summary>
		public static void InsertTestLabel(string testLbl)
		{
            SqlConnection MyConnection = new SqlConnection(GetConnectionString());
            SqlCommand MyCommand = new SqlCommand();
			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
				MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[TEST_INSERTSELLABEL]";
                MyCommand.Parameters.Add(new SqlParameter("@labelText", SqlDbType.NVarChar)).Value = testLbl;

				MyCommand.ExecuteNonQuery();
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
                if (MyConnection != null) {
					MyConnection.Close();
				}

                if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
                MyConnection = null;
                MyCommand = null;
			}
		}

		/// <summary>
		/// Flattens a day-by-action table into one dictionary. Each key joins the day's short date
		/// string and the action number with "::", and each value is the distinct-user count. For a
		/// row with action 4 and 17 users, the entry is "&lt;short date&gt;::4" mapped to 17.
		/// </summary>
		public static Dictionary<string, int> GetBreakdownDistinctUsersActivity(DateTime startDate, DateTime endDate, int cobrandID) 
		{
			if (!VerifiedUser) return new Dictionary<string, int>();

			Dictionary<string, int> allDistinctUsers = new Dictionary<string, int>();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_DistinctUsersActionsPerDay]";
                MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
				MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;
				MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;

				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					DateTime rank =  Convert.ToDateTime(reader.GetValue(0));
					int action =  (int) reader.GetValue(1);
					int distinctUsers =  (int) reader.GetValue(2);
					// ToShortDateString follows the current thread's culture, so the same day
					// yields different key text on machines with different regional settings.
					// Callers that rebuild a key to look it up must use that same culture. A
					// repeated date and action pair makes Add throw and returns a partial result.
					allDistinctUsers.Add(rank.ToShortDateString() + "::" + action.ToString(), distinctUsers);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					reader.Close();
				}
				if (MyConnection != null) {
					MyConnection.Close();
				}
				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}
				MyConnection = null;
				MyCommand = null;
			}
			return allDistinctUsers;
		} 

		/// <summary>
		/// Keys each row by the day's short date and the upper-cased column-2 text, joined with
		/// "::". Each value is a two-item list holding column 1 first and column 3 second.
		/// </summary>
		public static Dictionary<string, List<int>> GetValidationReport(DateTime startDate, DateTime endDate, int cobrandID) 
		{
			if (!VerifiedUser) return new Dictionary<string, List<int>>();	

			Dictionary<string, List<int>> allDistinctUsers = new Dictionary<string, List<int>>();
			SqlConnection MyConnection = new SqlConnection(GetConnectionString());
			SqlCommand MyCommand = new SqlCommand();
			SqlDataReader reader = null;

			try {
				MyConnection.Open();
				MyCommand.CommandType = CommandType.StoredProcedure;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = "[Report_ValidationData]";
                MyCommand.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime)).Value = startDate;
				MyCommand.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime)).Value = endDate;
				MyCommand.Parameters.Add(new SqlParameter("@cobrandID", SqlDbType.Int)).Value = cobrandID;

				reader = MyCommand.ExecuteReader();

				while (reader.Read()) {
					DateTime rank =  Convert.ToDateTime(reader.GetValue(0));
					int isValidated =  (int) reader.GetValue(1);
					// For a row whose column 2 is "yes", column 1 is 1 and column 3 is 40, the key
					// ends in "::YES" and the list is [1, 40]. ToUpper uses the current culture. A
					// NULL in column 2 makes GetString throw, which cuts the result short.
					string wantsSignals =  reader.GetString(2).ToUpper();
					int usersValidated =  (int) reader.GetValue(3);
					List<int> data = new List<int>();
					data.Add(isValidated);
					data.Add(usersValidated);
					allDistinctUsers.Add(rank.ToShortDateString() + "::" + wantsSignals, data);
				}
			} catch (Exception e) {
				Console.WriteLine("Exception Occured: {0} -- {1} -- {2}", e.Message, e.Source, e.StackTrace);
			} finally {
				if (reader != null) {
					reader.Close();
				}

				if (MyConnection != null) {
					MyConnection.Close();
				}

				if (MyConnection != null) {
					MyConnection.Dispose();
				}
				if (MyCommand != null) {
					MyCommand.Dispose();
				}

				MyConnection = null;
				MyCommand = null;
			}
			return allDistinctUsers;
		} 
	}
}
