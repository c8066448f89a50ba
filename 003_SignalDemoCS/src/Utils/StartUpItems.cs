/*
 * Runs startup checks in a fixed order of concerns. It first resolves the customer id, then makes
 * sure the EULA has been accepted, then offers a version upgrade, then prompts for email
 * validation or a custom signal request, and finally enforces the trial window. The id is read
 * from the registry, from SignalsManager or from a hardware-id lookup, and it ends up in
 * GlobalValues.NewZenronexID, which the later checks use. CheckEULAAndIDs therefore has to run
 * before CheckValidatedEmail and CheckFreeFullUser. Two loader methods also fill lookup tables in
 * Consts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SignalActiveX;
using SignalDemoCS.Data;
using NewZenronexDB;


namespace SignalDemoCS.Utils
{
	internal class StartUpItems
	{		
        /// <summary>
        /// The {0} placeholder is filled by CheckFreeFullUser with the number of trial days left.
        /// </summary>
        private static string WELCOME_MSG =
@"Welcome to your 14 day free trial of ZenroNex! For the next {0} days you will have FULL access to the entire ZenroNex product.

Please Note: All real-time trade data is derived from Bats and Edgx (non-primary exchange data). This may affect data viewed and or filtered as compared to the primary exchange pricing. Furthermore, signals may be significantly impacted by the limited market data.  This is especially true for stocks that are thinly traded. To gain access to real-time primary exchange data (nyse, nasdaq, amex, arca ect.) you need to UPGRADE to ZenroNex Pro and complete the necessary exchange agreements. 

YOU MAY UPGRADE NOW OR ANY TIME AND GAIN COMPLETE ACCESS BY CLICKING or navigating to http://www.scanner-vendor.example/index.php/signup";

        private static string EXPIRED_DOWNLOAD_PRIOR_4_20_2012 = @"Your 14 day free trial has expired. You may upgrade to the full feed product now by clicking http://www.scanner-vendor.example/index.php/signup 

You may also continue to use the free version via web by clicking or navigating to this link http://free-screener.scanner-vendor.example/";

        /// <summary>
        /// Shown by CheckFreeFullUser once the trial days are used up, unless the cobrand id is 3.
        /// </summary>
        private static string EXPIRED_DOWNLOAD_POST_4_20_2012 =  @"Your 14 day free trial has expired. You may upgrade to the full feed product now by clicking http://www.scanner-vendor.example/index.php/signup";


        private static DateTime DATE_4_20_2012 =  new DateTime(2012, 4, 20);
		/// <summary>
		/// Resolves the id in three tiers: the encrypted registry value first, then the id held by
		/// SignalsManager, and last a server lookup by hardware id. When an id is found, it is
		/// copied to both GlobalValues and SignalsManager. A cancelled EULA dialog ends the
		/// application.
		/// </summary>
		internal static void CheckEULAAndIDs()
		{
			object zenronexKey = null;
			Microsoft.Win32.RegistryKey subKey = null;
			// First check for Registry Value of ZenronexID
			try
			{
				// Any failure while reading the registry leaves zenronexKey null, so the code
				// falls through to the SignalsManager tier.
				subKey = Application.UserAppDataRegistry;
				if(subKey!=null)
				{
					zenronexKey = subKey.GetValue("NewZenronexID");
				}
			}
			catch(Exception exp)
			{
			}
			// The final EULA check runs only when cont is set, that is, on the registry path and
			// on the path where the server returns a non-zero id.
			bool cont = false;
			//if not found check for number stored on Zenronex DB
			if(zenronexKey == null)
			{
				zenronexKey = SignalsManager.Instance.GetZenronexCustID();
				// The cast requires GetZenronexCustID to return a boxed int. Zero or less means no
				// custid is stored yet.
				if((int)zenronexKey <=0)
				{
					// no valid custid so far; try remote id
					GlobalValues.HardwareID = Utils.GetCPUID(Zenronex.Data.UserInfo.RunDirectory, SignalActiveX.SignalsManager.Instance.CommAppData.ToString());
					// The server maps the hardware id to an id, and a result of 0 means it has
					// none on record.
					GlobalValues.NewZenronexID = NewZenronexDB.NewZenronexDBDAL.GetUniqueIDByHardwareID(GlobalValues.HardwareID);
					SignalsManager.Instance.NewZenronexID = GlobalValues.NewZenronexID;
					SignalsManager.Instance.SetZenronexCustID(GlobalValues.NewZenronexID);
					// even if 0 we have to store remote id
					if(GlobalValues.NewZenronexID == 0)
					{
						//Launch EULA;
						EULA EULAdlg = new EULA();
						// A zero id means the user is new, so the EULA is shown directly instead
						// of through the AgreedEULA check below.
						if(EULAdlg.ShowDialog()== DialogResult.Cancel)
						{
							Program.ExitApplication(null);
						}
					}
					else
					{
						try
						{
							if(Application.UserAppDataRegistry != null)
							{
								// The id is stored encrypted so that the next start takes the
								// registry tier. DecryptValue reverses this on the branch below.
								Application.UserAppDataRegistry.SetValue("NewZenronexID", 
									NewZenronexDBDAL.EncryptValue(GlobalValues.NewZenronexID.ToString()));
							}								
						}
						catch{}
						cont = true;
					}
				}
				else
				{
					//not found in local machine set id from the sdk
					GlobalValues.NewZenronexID = (int)zenronexKey;
					// The id is written back to the registry, but cont stays false, so the EULA
					// agreement is not checked on this path.
					SignalsManager.Instance.NewZenronexID = GlobalValues.NewZenronexID;
					try
					{
						if(Application.UserAppDataRegistry != null)
						{
							Application.UserAppDataRegistry.SetValue("NewZenronexID", 
								NewZenronexDBDAL.EncryptValue(GlobalValues.NewZenronexID.ToString()));
						}
					}
					catch(Exception exp)
					{
					}
				}
			}
			else
			{
				// The registry string is decrypted and parsed as an int. The value is then pushed
				// into SignalsManager through both SetZenronexCustID and the NewZenronexID
				// property.
				GlobalValues.NewZenronexID  = Convert.ToInt32(NewZenronexDBDAL.DecryptValue(zenronexKey.ToString()));
				SignalsManager.Instance.SetZenronexCustID(GlobalValues.NewZenronexID);
				SignalsManager.Instance.NewZenronexID = GlobalValues.NewZenronexID;
				cont = true;
			}
			if(cont && !NewZenronexDBDAL.AgreedEULA(GlobalValues.NewZenronexID))
			{
				//Launch EULA
				EULA EULAdlg = new EULA();
				if(EULAdlg.ShowDialog()== DialogResult.Cancel)
				{
					Program.ExitApplication(null);
				}

			}
		}

		/// <summary>
		/// NeedNewVersion compares the running assembly version and sets isForce through ref. The
		/// news dialog and the bForceUpgrade flag are updated only when a newer version is
		/// reported.
		/// </summary>
		internal static void CheckUpgrade()
		{
			bool isForce = false;
			if(NewZenronexDBDAL.NeedNewVersion(
				System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),ref isForce))
			{
				NewsForm newsDlg = new NewsForm(isForce);
				newsDlg.ShowDialog();
				GlobalValues.bForceUpgrade = isForce;
			}
		}

		internal static bool CheckValidatedEmail()
		{
			// this method should only be called for full paid free full users
			int totaldays = NewZenronexDBDAL.GetNumOfDaysRanZenronex(GlobalValues.NewZenronexID);
			// For example, a user on day 4 who is not yet validated gets the registration form,
			// and the method returns true only if the form closes with OK.
			if(totaldays > 3 && !NewZenronexDBDAL.IsUserValidated(GlobalValues.NewZenronexID))
			{
				RegistrationForm regFrm = new RegistrationForm();
				if(regFrm.ShowDialog() == DialogResult.OK)
					return true;
				else
					return false;
			}
			else
			{
				//ask to submit a request for custom signals
				if(totaldays > 6)
				{
					//make sure to not if the user click on NO thanks in the past 2 weeks
					if(NewZenronexDBDAL.HasUserSubmittedCustomSignalRequest(GlobalValues.NewZenronexID))
					{
						// A user who submitted a request before, and declined it at least 14 days
						// ago, is asked again. A user who never submitted one is asked on any day
						// after the sixth.
						if(NewZenronexDBDAL.GetDaysSinceLastCustomSignalRequestNoThanks(GlobalValues.NewZenronexID) >=14)
						{
							CustomSignalRequestForm dlg = new CustomSignalRequestForm();
							dlg.ShowDialog();
						}
					}
					else //request it
					{
						CustomSignalRequestForm dlg = new CustomSignalRequestForm();
						dlg.ShowDialog();
					}
				}
				// Both of these branches return true whatever the request dialog returns.
				return true;
			}

		}

        /// <summary>
        /// Returns true while the trial is running and false once it has expired.
        /// </summary>
        internal static bool CheckFreeFullUser()
        {
            KeyValuePair<int, DateTime> daysSignup = NewZenronexDBDAL.GetNumOfDaysRanFreeFullZenronex(GlobalValues.NewZenronexID);
            int diffDays = daysSignup.Key;
            DateTime signUpDate = daysSignup.Value;
            // A count of 0 means the trial has not started, so its start date is recorded now. Any
            // other count is reduced by one, which makes the first stored day count as day 0.
            if (diffDays == 0)
            {
                NewZenronexDBDAL.UpdateStartFreeFullDate(GlobalValues.NewZenronexID);
            }
            else
                diffDays--;

            
            // For example, a stored count of 1 becomes 0 and shows 14 days left, while a count of
            // 15 becomes 14 and falls into the expired branch.
            if (diffDays < 14)
			{
                string welcome = String.Format(WELCOME_MSG, 14 - diffDays);
                MessageForm.Show(welcome, "Thank you for downloading ZenroNex!", HorizontalAlignment.Left, new System.Drawing.Size(640, 285), new System.Drawing.Size(626, 189), new System.Drawing.Point(255, 211));
			}
			else
			{
				if (SignalsManager.Instance.GetCobrandID() != 3)
				{
                    string expireMessage = EXPIRED_DOWNLOAD_POST_4_20_2012;
                    	MessageForm.Show(expireMessage, "", HorizontalAlignment.Left, new System.Drawing.Size(600, 150), new System.Drawing.Size(586, 50), new System.Drawing.Point(255, 75));
				}
				// Cobrand 3 only suppresses the expiry message; the method still returns false.
				return false;
			}
			return true;
		}

		internal static void ProcessTrialUser()
		{

			

		}

		internal static void LoadSampleScanTypes()
		{
			// Clearing first makes a repeated call rebuild the table instead of adding onto the
			// earlier entries. Each upper-case key text maps to one SignalsManager.SampleScans
			// value, and "DEFAULT" maps to None.
			Consts.SampleScanTypes.Clear();
			Consts.SampleScanTypes.Add("EARNINGS", SignalsManager.SampleScans.EarningsReport);
			Consts.SampleScanTypes.Add("DEFAULT", SignalsManager.SampleScans.None);
			Consts.SampleScanTypes.Add("PREPOST", SignalsManager.SampleScans.PrePost);
			Consts.SampleScanTypes.Add("WEAKSTOCKS", SignalsManager.SampleScans.WeakStocks);
			Consts.SampleScanTypes.Add("STRONGSTOCKS", SignalsManager.SampleScans.StrongStocks);
			Consts.SampleScanTypes.Add("CHEAP", SignalsManager.SampleScans.Cheap);
			Consts.SampleScanTypes.Add("10DAYS", SignalsManager.SampleScans.TenDays);
			Consts.SampleScanTypes.Add("GAPUP", SignalsManager.SampleScans.Gap);
			Consts.SampleScanTypes.Add("GAPDOWN", SignalsManager.SampleScans.GapDown);
			Consts.SampleScanTypes.Add("UPGRADED", SignalsManager.SampleScans.UpGraded);
			Consts.SampleScanTypes.Add("FDA", SignalsManager.SampleScans.FDA);
			Consts.SampleScanTypes.Add("VOLPRICE", SignalsManager.SampleScans.VolPrice);
			Consts.SampleScanTypes.Add("RECENTIPOS", SignalsManager.SampleScans.RecentIpos);
			Consts.SampleScanTypes.Add("CHEAPFALLING", SignalsManager.SampleScans.CheapFalling);
			Consts.SampleScanTypes.Add("LARGEBIDSANDOFFERS", SignalsManager.SampleScans.LargeBidsAndOffers);
		}

		/// <summary>
		/// Fills Consts.ESignalOptions with the display text for each ESignalTypes value, clearing
		/// it first for the same reason as LoadSampleScanTypes.
		/// </summary>
		internal static void LoadESignalTYpes()
		{
			Consts.ESignalOptions.Clear();
			Consts.ESignalOptions.Add(ESignalTypes.Chart, "Chart");
            Consts.ESignalOptions.Add(ESignalTypes.DetailedQuote, "Detailed Quote");
            Consts.ESignalOptions.Add(ESignalTypes.Hotlist, "Hotlist");
            Consts.ESignalOptions.Add(ESignalTypes.QuoteBoard, "Quote Board");
            Consts.ESignalOptions.Add(ESignalTypes.TimeandSales, "Time and Sales");
            Consts.ESignalOptions.Add(ESignalTypes.ViewFilter, "Quote Board");
		}
	}
}
