/*
 * Collects a user's name, e-mail and phone, then stores them with a random six-digit key under
 * GlobalValues.NewZenronexID. It also asks SignalsManager to send a validation message. The dialog
 * closes with OK only when the database layer accepts the code the user types back. Cancel closes
 * it without validating.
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
    /// E-mail validation asked for from the fourth day of use. "Send Code" stores the user's details
    /// with a new validation key and asks the signal server to send it; the dialog answers OK only
    /// once the key typed back is the one the database holds for the user.
    /// </summary>
    internal class RegistrationForm : Form
    {
        private const string Language = "English";
        private TextBox txtFirstName;
        private TextBox txtLastName;
        private TextBox txtEmail;
        private TextBox txtCellPhone;
        private TextBox txtKey;
        private Label lblStatus;

        internal RegistrationForm()
        {
            DialogLayout.Init(this, CobrandData.ProgramName + " Registration", 400, 280);
            DialogLayout.AddLabel(this, "Please register your e-mail address. A validation code will be sent to it.", 10, 10, 380, 30);
            txtFirstName = DialogLayout.AddField(this, "First Name:", 10, 45, 260);
            txtLastName = DialogLayout.AddField(this, "Last Name:", 10, 75, 260);
            txtEmail = DialogLayout.AddField(this, "E-mail:", 10, 105, 260);
            txtCellPhone = DialogLayout.AddField(this, "Cell Phone:", 10, 135, 260);
            DialogLayout.AddButton(this, "Send Code", 120, 165, new EventHandler(btnSend_Click));
            txtKey = DialogLayout.AddField(this, "Validation Code:", 10, 205, 260);
            lblStatus = DialogLayout.AddLabel(this, "", 10, 250, 170, 20);
            // Validate is the AcceptButton, so pressing Enter validates the code; Send Code runs
            // only when it is clicked.
            AcceptButton = DialogLayout.AddButton(this, "Validate", 180, 245, new EventHandler(btnValidate_Click));
            Button btnCancel = DialogLayout.AddButton(this, "Cancel", 290, 245, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Only a blank address or one with no '@' is refused; any other text, such as "a@",
            // gets through.
            if (txtEmail.Text.Trim() == "" || !txtEmail.Text.Contains("@"))
            {
                lblStatus.Text = "Please enter your e-mail address.";
                return;
            }
            // The upper bound of Next is exclusive, so the key is always six digits, from 100000
            // to 999999, and never has a leading zero.
            string key = new Random().Next(100000, 1000000).ToString();
            // Stores the trimmed form fields together with the key; the empty strings and zeros
            // fill the remaining parameters with blank values.
            NewZenronexDBDAL.AddUserVerficationData(GlobalValues.NewZenronexID, txtFirstName.Text.Trim(), txtLastName.Text.Trim(),
                txtEmail.Text.Trim(), key, Language, "", 0, "", "", "", "", txtCellPhone.Text.Trim(), 0, 0, 0, 0, 0);
            NewZenronexDBDAL.UpdateValidationKey(GlobalValues.NewZenronexID, key);
            // The details and key are saved first and the send is requested afterwards; this call
            // passes only the language, not the key or the address.
            SignalsManager.Instance.SendEmailOrTextValidation(Language);
            lblStatus.Text = "The code has been sent.";
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            // The typed code is trimmed and checked against what the database layer holds for the
            // same NewZenronexID.
            if (NewZenronexDBDAL.ValidateUser(GlobalValues.NewZenronexID, txtKey.Text.Trim()))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // A wrong code leaves the dialog open, so the user can try again or press Send
                // Code once more.
                lblStatus.Text = "The code is not valid.";
            }
        }
    }
}
