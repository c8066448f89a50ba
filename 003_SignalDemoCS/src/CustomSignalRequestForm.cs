/*
 * Builds the offer dialog in code through DialogLayout and records the user's answer. Either
 * button writes one request with the current user's ID, but only Submit also notifies the signal
 * server. Each button sets DialogResult, which closes the dialog when it is shown modally.
 */
using System;
using System.Windows.Forms;
using NewZenronexDB;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Data;
using SignalDemoCS.Utils;

namespace SignalDemoCS
{
    /// <summary>
    /// Offers a custom signal. "Submit" records the request with the contact details and tells the
    /// signal server; "No Thanks" records the refusal, after which the offer returns in 14 days.
    /// </summary>
    internal class CustomSignalRequestForm : Form
    {
        private TextBox txtSignal;
        private TextBox txtPhone;
        private TextBox txtEmail;
        private TextBox txtBestTime;

        internal CustomSignalRequestForm()
        {
            DialogLayout.Init(this, "Custom Signal Request", 400, 270);
            DialogLayout.AddLabel(this, string.Format("Would you like {0} to build a signal for the way you trade? Describe it and we will contact you.", CobrandData.ProgramName), 10, 10, 380, 30);
            txtSignal = DialogLayout.AddTextBox(this, 10, 45, 380);
            txtSignal.Multiline = true;
            txtSignal.Height = 80;
            txtPhone = DialogLayout.AddField(this, "Phone:", 10, 135, 260);
            txtEmail = DialogLayout.AddField(this, "E-mail:", 10, 165, 260);
            txtBestTime = DialogLayout.AddField(this, "Best time to call:", 10, 195, 260);
            AcceptButton = DialogLayout.AddButton(this, "Submit", 180, 235, new EventHandler(btnSubmit_Click));
            DialogLayout.AddButton(this, "No Thanks", 290, 235, new EventHandler(btnNoThanks_Click));
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // The four text fields are trimmed before saving. The two boolean arguments are true
            // here and false in the No Thanks call, which is the only other difference apart from
            // the text.
            NewZenronexDBDAL.AddCustomSignalRequest(GlobalValues.NewZenronexID, true, txtSignal.Text.Trim(), txtPhone.Text.Trim(),
                txtEmail.Text.Trim(), true, txtBestTime.Text.Trim());
            // The server is told only after the request has been stored.
            SignalsManager.Instance.SendCustomSignalRequestMessage();
            DialogResult = DialogResult.OK;
        }

        private void btnNoThanks_Click(object sender, EventArgs e)
        {
            // A refusal is stored with empty text fields, and nothing is sent to the signal
            // server.
            NewZenronexDBDAL.AddCustomSignalRequest(GlobalValues.NewZenronexID, false, "", "", "", false, "");
            DialogResult = DialogResult.Cancel;
        }
    }
}
