/*
 * Shows a modal login dialog filled in with the user name and password that SignalsManager
 * currently holds. Pressing Login may save the credentials, then calls LoginUser and closes the
 * dialog with OK. Cancel or Escape closes it with Cancel and does not log in.
 */
using System;
using System.Windows.Forms;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Utils;

namespace SignalDemoCS
{
    /// <summary>
    /// Login of a paid user with the name and password kept in the settings.
    /// </summary>
    internal class LoginFrm : Form
    {
        private TextBox txtUserName;
        private TextBox txtPassword;
        private CheckBox chkRemember;

        internal LoginFrm()
        {
            DialogLayout.Init(this, CobrandData.ProgramName + " Login", 380, 140);
            txtUserName = DialogLayout.AddField(this, "User Name:", 10, 15, 240);
            txtUserName.Text = SignalsManager.Instance.GetUserName();
            txtPassword = DialogLayout.AddField(this, "Password:", 10, 45, 240);
            txtPassword.UseSystemPasswordChar = true;
            txtPassword.Text = SignalsManager.Instance.GetPassword();
            chkRemember = new CheckBox();
            chkRemember.Text = "Remember me";
            // Remember me starts ticked, so a user who leaves it alone saves whatever is typed.
            chkRemember.Checked = true;
            chkRemember.Location = new System.Drawing.Point(120, 75);
            Controls.Add(chkRemember);
            AcceptButton = DialogLayout.AddButton(this, "Login", 160, 105, new EventHandler(btnLogin_Click));
            // The button sets DialogResult itself, so it needs no click handler, and CancelButton
            // also maps Escape to it.
            Button btnCancel = DialogLayout.AddButton(this, "Cancel", 270, 105, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Only the name is trimmed; the password is saved and sent exactly as typed, spaces
            // included.
            if (chkRemember.Checked)
            {
                SignalsManager.Instance.SetCofigUserNameAndPassword(txtUserName.Text.Trim(), txtPassword.Text);
            }
            SignalsManager.Instance.LoginUser(txtUserName.Text.Trim(), txtPassword.Text, false);
            // Setting DialogResult closes the modal dialog with OK as soon as LoginUser returns.
            DialogResult = DialogResult.OK;
        }
    }
}
