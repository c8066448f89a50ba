using System;
using System.Reflection;
using System.Windows.Forms;
using NewZenronexDB;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Data;
using SignalDemoCS.Utils;

namespace SignalDemoCS
{
    /// <summary>
    /// The licence agreement shown at start-up to a user without an ID or who has not agreed yet.
    /// Cancel (or closing the window) ends the start.
    /// </summary>
    internal class EULA : Form
    {
        internal EULA()
        {
            DialogLayout.Init(this, CobrandData.ProgramName + " End User License Agreement", 520, 300);
            TextBox txtAgreement = DialogLayout.AddTextBox(this, 10, 10, 500);
            txtAgreement.Multiline = true;
            txtAgreement.ReadOnly = true;
            txtAgreement.TabStop = false;
            txtAgreement.ScrollBars = ScrollBars.Vertical;
            txtAgreement.Height = 240;
            txtAgreement.Text = string.Format("{0} End User License Agreement\r\n\r\n" +
                "{0} is licensed, not sold, to you for your own use on this computer. Signals, scans, news and " +
                "market data are provided for information only, may be delayed or incomplete, and are not investment advice. " +
                "You may not copy, resell or redistribute the program or its data.\r\n\r\n" +
                "Click \"I Agree\" to accept this agreement and continue, or \"Cancel\" to exit.", CobrandData.ProgramName);
            AcceptButton = DialogLayout.AddButton(this, "I Agree", 300, 262, new EventHandler(btnAgree_Click));
            Button btnCancel = DialogLayout.AddButton(this, "Cancel", 410, 262, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Records the agreement: the DAL adds the user for this hardware ID with the agreement
        /// set and answers the user's ID, which is kept as at start-up (settings and encrypted in
        /// the registry). A changed hardware ID is saved to Config.msc, where GetCPUID reads it back.
        /// </summary>
        private void btnAgree_Click(object sender, EventArgs e)
        {
            string hardwareID = GlobalValues.HardwareID;
            bool bSaveHardwareID = false;
            int uniqueID = GlobalValues.NewZenronexID;
            NewZenronexDBDAL.AddUser(ref hardwareID, ref bSaveHardwareID, Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                true, SignalsManager.Instance.GetCobrandID(), ref uniqueID);
            if (bSaveHardwareID)
            {
                GlobalValues.HardwareID = hardwareID;
                Utils.Utils.SaveHardwareIDToFile(NewZenronexDBDAL.EncryptValue(hardwareID), Zenronex.Data.UserInfo.RunDirectory,
                    SignalsManager.Instance.CommAppData.ToString());
            }
            if (uniqueID != 0 && uniqueID != GlobalValues.NewZenronexID)
            {
                GlobalValues.NewZenronexID = uniqueID;
                SignalsManager.Instance.SetZenronexCustID(uniqueID);
                try
                {
                    if (Application.UserAppDataRegistry != null)
                    {
                        Application.UserAppDataRegistry.SetValue("NewZenronexID", NewZenronexDBDAL.EncryptValue(uniqueID.ToString()));
                    }
                }
                catch { }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
