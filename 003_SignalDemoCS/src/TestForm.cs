/*
 * A borderless launcher window that shows a loading message and, once shown, rebuilds the user's
 * saved scan windows before closing itself. Load sets the title, records a free-user start when
 * needed, and starts a 300 ms timer. The first tick does all the work. Free users without full
 * access get a capped set of reopened windows: signal scans first, then filter scans, or one
 * default window if none opened. Everyone else gets a StartupForm that loads every saved window
 * list and becomes the main form. Every path through the tick ends by closing this form.
 */
using Zenronex;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using Zenronex.Data;
using NewZenronexDB;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Data;

namespace SignalDemoCS
{
	internal partial class TestForm : Form
	{
		/// <summary>
		/// Only builds the designer controls; all startup work is deferred to Load and the timer.
		/// </summary>
		internal TestForm()
		{
			InitializeComponent();
		}

		#region "Dll imports"

		[DllImport("user32.dll")]
		internal static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		internal static extern bool ReleaseCapture();

		/// <summary>
		/// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat the click as a press on a
		/// title bar, which starts a native drag although the form has no border.
		/// </summary>
		internal const int WM_NCLBUTTONDOWN = 0xA1;
		internal const int HT_CAPTION = 0x2;

		internal const int WM_SETREDRAW = 11;

		#endregion

		#region "Form"

		/// <summary>
		/// Capture must be released first. If the clicked control kept mouse capture, the synthetic
		/// caption press would not begin the move loop.
		/// </summary>
		private void MoveForm()
		{
			ReleaseCapture();
			SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0x0);
		}

		private void TestForm_Load(object sender, EventArgs e)
		{
			Text = CobrandData.ProgramName;

			if (SignalsManager.Instance.FreeUser)
				NewZenronexDBDAL.TrackUser(SignalsManager.Instance.NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.FreeUserStart, "");

			EnableLinks(false);
			// The delay lets the form appear and paint its status text before the blocking load in
			// the tick runs.
			timer1.Interval = 300;
			timer1.Enabled = true;
			lblSignalsCount.Text = "Loading Zenronex Settings...";
		}

	    #endregion

		#region "Threading"

		bool ContinueThread = true;

		#endregion


		#region "Timer"

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Disabled at once so the tick runs a single time. The handler loads and opens
			// windows, so a second tick would repeat that work.
			timer1.Enabled = false;

			// Copies the file from the run directory only when the app-data copy is missing and
			// the source exists. An existing app-data copy is never overwritten.
			if (!File.Exists(Path.Combine(SignalsManager.Instance.CommAppData.ToString(), "mad.xml")))
			{
				if (File.Exists(Path.Combine(UserInfo.RunDirectory, "mad.xml")))
					File.Copy(Path.Combine(UserInfo.RunDirectory, "mad.xml"), Path.Combine(SignalsManager.Instance.CommAppData.ToString(), "mad.xml"));
			}

			Console.WriteLine("timer1 tick");

            // LoadAllSavedForms fills these lists by ref, one per saved window kind. Its return
            // value holds the signal scan IDs used with Form1 below.
            var aFilterIDs = new List<int>();
            var aQuotesIDs = new List<int>();
            var aTimeSalesIDs = new List<int>();
            var aTimeSalesOptIDs = new List<int>();
            var aSpreadDetailIDs = new List<int>();
            var aChartIDs = new List<int>();

			var aIDs = SignalsManager.Instance.LoadAllSavedForms("", ref aFilterIDs, ref aQuotesIDs, ref aTimeSalesIDs,
                                                                ref aTimeSalesOptIDs, ref aSpreadDetailIDs, ref aChartIDs,false);


			// Limited restore. nl caps how many windows may reopen, and nCount tracks how many
			// have opened across both passes.
			if (SignalsManager.Instance.FreeUser && !SignalsManager.Instance.FreeFullUser)
			{
				//Check to see what was the location of the forms when closing
				var nl = SignalsManager.Instance.GetCobrandMaxForms();
			    EnableLinks(false);
				var nCount = 0;

			    // Worked example with nl = 1: the first open signal scan is shown and nCount
			    // becomes 1. The remaining saved forms are then removed, and any later match hits
			    // the break.
			    if (SignalsManager.Instance.GetCobrandID() != (int) CobrandConfigId.Signal)
			    {
                    if (SignalsManager.Instance.GetConfigShowSignalScan() || nl > 1)
                    {
                        for (var nCtr = 0; nCtr < aIDs.Count; nCtr++)
                        {
                            if (SignalsManager.Instance.IsFreeFormOpen("SIGNALSCAN", aIDs[nCtr]))
                            {
                                if (nCount >= nl)
                                    break;

                                nCount++;

                                var f1 = new Form1(aIDs[nCtr], SignalsManager.Instance.GetFormSignalScan(aIDs[nCtr]), false);
                                f1.SendConfigOnLoad = false;
                                f1.SetSize = SignalsManager.Instance.GetFormSize(aIDs[nCtr]);
                                f1.SetLocation = SignalsManager.Instance.GetFormLocation(aIDs[nCtr]);
                                f1.SetTitle = SignalsManager.Instance.GetFormTitle(aIDs[nCtr]);
                                f1.SendConfigOnLoad = false;
                                GlobalValues.AddFreeForm(f1, aIDs[nCtr], GlobalValues.SignalScanType);
                                f1.Show();
                                // With a cap below 2, every other saved form is dropped so only
                                // this window stays persisted.
                                if (nl < 2) SignalsManager.Instance.RemoveAllFormsExceptOne(aIDs[nCtr]);
                                // Connecting is allowed before the scan restarts so the restart
                                // can reach the data feed.
                                SignalsManager.Instance.AllowConnect = true;
                                SignalsManager.Instance.RestartSignalScan(aIDs[nCtr]);
                            }
                        }
                    }
			    }

				if (!SignalsManager.Instance.GetConfigShowSignalScan() || nl > 1)
				{
				    // If the signal pass already used the whole cap, no filter scan window may
				    // open, so the launcher closes straight away.
				    if (nCount >= nl)
				    {
				        Close();
				        return;
				    }
                    for (var nCtr = 0; nCtr < aFilterIDs.Count; nCtr++)
				    {
				        if (SignalsManager.Instance.IsFreeFormOpen("FILTERSCANFORM", aFilterIDs[nCtr]))
				        {
				            if (nCount >= nl)
				                break;

                            nCount++;

				            SignalsManager.Instance.AllowConnect = true;
				            var f1 = new FilterScanForm(aFilterIDs[nCtr], SignalsManager.Instance.GetFilterFormSize(aFilterIDs[nCtr]), SignalsManager.Instance.GetFilterFormLocation(aFilterIDs[nCtr]), SignalsManager.Instance.GetFilterFormTitle(aFilterIDs[nCtr]), !SignalsManager.Instance.GetFilterFormGainersLosers(aFilterIDs[nCtr]), -1, false);
				            GlobalValues.AddFreeForm(f1, aFilterIDs[nCtr], GlobalValues.FilterScanType);
				            f1.Show();
				            Close();
				        }
				    }
				}

				// Nothing was restored, so one default window is registered from the first stored
				// config. Signal cobrands get a filter scan; others get a signal scan that sends
				// its config on load.
				if (nCount == 0)
				{
                    if (SignalsManager.Instance.GetCobrandID() == (int)CobrandConfigId.Signal)
                    {
                        nCount++;
                        SignalsManager.Instance.AllowConnect = true;
                        int nFilter = SignalsManager.Instance.GetFirstFilterConfig();
                        var f1 = new FilterScanForm(nFilter, SignalsManager.Instance.GetFilterFormSize(nFilter), SignalsManager.Instance.GetFilterFormLocation(nFilter), SignalsManager.Instance.GetFilterFormTitle(nFilter), !SignalsManager.Instance.GetFilterFormGainersLosers(nFilter), -1, false);

                        GlobalValues.AddFreeForm(f1, nFilter, GlobalValues.FilterScanType);

                        Program.AppContext.MainForm.Show();
                    }
                    else
                    {
                        nCount++;
                        SignalsManager.Instance.AllowConnect = true;

                        int nSignal = SignalsManager.Instance.GetFirstSignalConfig();
                        var f2 = new Form1(nSignal, true, false) { SendConfigOnLoad = true, SetTitle = "New Highs / New Lows" };
                        GlobalValues.AddFreeForm(f2, nSignal, GlobalValues.SignalScanType);

                        Program.AppContext.MainForm.Show();
                    }
				}
				Close();
			}
			else
			{
                // The paid or full path. StartupForm receives every saved ID list and replaces
                // this form as the application's main form before being shown.
                StartupForm obj = new StartupForm();
                obj.LoadAllForms(aQuotesIDs, aIDs, aFilterIDs, aTimeSalesIDs, aTimeSalesOptIDs, aSpreadDetailIDs, aChartIDs, false, true);
                Program.AppContext.MainForm = obj;
                Program.AppContext.MainForm.Show();
            } 
           
            Close();
			
		}

		#endregion

		#region "Methods"

        private void EnableLinks(bool bEnable)
        {
        }

		#endregion

        private void button1_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only the left button starts a drag, and a maximized window is not moved. The logo and
        /// the count label share this handler, so they act as drag handles too.
        /// </summary>
        private void TestForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (WindowState != FormWindowState.Maximized)
            {
                MoveForm();
            }
        }

        private void lnkListScan_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            
        }

        private void lnkGainersLosers_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            
        }

        /// <summary>
        /// The tick handler is unhooked and the timer disposed so no further tick can fire while
        /// the form is closing.
        /// </summary>
        private void TestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Tick -= new EventHandler(timer1_Tick);
            timer1.Dispose();
            ContinueThread = false;
        }

        private void lnkSignalScan_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
           
           
        }

        private void lnkNews_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
           
        }

        /// <summary>
        /// The -1, -1 pair is the Win32 request to trim the process working set once the launcher
        /// is gone.
        /// </summary>
        private void TestForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ContinueThread = false;
            IntPtr oMainWindow = Program.GetCurrentProcess();
            Program.SetProcessWorkingSetSize(oMainWindow, -1, -1);
            
        }

        private void lnkBreakingNews_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Free users are kept out of settings even if the hidden link were shown.
        /// </summary>
        private void lnkZenronexSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (SignalsManager.Instance.FreeUser)
                return;

            SignalsManager.Instance.ChangeZenronexSettings(true, this);
        }

    	private void lnkESignal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    	{
    	}
	}
}
