using System;
using System.Windows.Forms;
using SignalActiveX.Data;
using SignalDemoCS.Data;
using SignalDemoCS.Utils;

namespace SignalDemoCS
{
    /// <summary>
    /// The new-version notice. "Upgrade Now" sets GlobalValues.Upgrade and ends the program, so
    /// that App_ApplicationExit starts the installer. With isForce the old version may not be used:
    /// the other button only exits.
    /// </summary>
    internal class NewsForm : Form
    {
        internal NewsForm(bool isForce)
        {
            DialogLayout.Init(this, CobrandData.ProgramName + " Upgrade", 420, 120);
            DialogLayout.AddLabel(this, isForce ?
                string.Format("A new version of {0} is available. This version is no longer supported, so you must upgrade to continue.", CobrandData.ProgramName) :
                string.Format("A new version of {0} is available. Would you like to upgrade now?", CobrandData.ProgramName), 10, 10, 400, 60);
            AcceptButton = DialogLayout.AddButton(this, "Upgrade Now", 200, 84, new EventHandler(btnUpgrade_Click));
            Button btnLater = DialogLayout.AddButton(this, isForce ? "Exit" : "Later", 310, 84, null);
            btnLater.DialogResult = DialogResult.Cancel;
            CancelButton = btnLater;
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            GlobalValues.Upgrade = true;
            DialogResult = DialogResult.OK;
            Program.ExitApplication(this);
        }
    }
}
