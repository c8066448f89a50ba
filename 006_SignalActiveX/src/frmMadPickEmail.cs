/*
 * Modal dialog that asks for an alert e-mail address and checks its form before it closes. OK has
 * no DialogResult of its own, so clicking it, or pressing Enter through AcceptButton, only runs
 * btnOK_Click, which sets DialogResult to OK and closes the dialog when the address passes. Cancel
 * and Esc close with Cancel without any check. Callers read Email after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SignalActiveX
{
    /// <summary>
    /// Asks for the e-mail address that Mad Picks alerts are to be sent to. OK is taken only for
    /// an address of the form name@domain.tld; Email then holds it.
    /// </summary>
    public class frmMadPickEmail : Form
    {
        private readonly TextBox txtEmail = new TextBox { Name = "txtEmail" };
        private readonly Label lblError = new Label { Name = "lblError", ForeColor = Color.Red, AutoSize = true, Visible = false, Text = "Please enter a valid e-mail address." };

        /// <summary>
        /// Stays empty unless an address was accepted.
        /// </summary>
        public string Email { get; private set; } = string.Empty;

        public frmMadPickEmail()
        {
            Text = "Mad Picks E-mail Alerts";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            ForeColor = Color.White;
            ClientSize = new Size(360, 120);

            var label = new Label { Text = "Send Mad Picks alerts to this e-mail address:", AutoSize = true, Location = new Point(12, 12) };
            txtEmail.SetBounds(12, 36, 336, 20);
            lblError.Location = new Point(12, 60);
            var btnOK = new Button { Name = "btnOK", Text = "OK", ForeColor = Color.Black, BackColor = Color.Silver, Location = new Point(192, 86) };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, ForeColor = Color.Black, BackColor = Color.Silver, Location = new Point(273, 86) };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { label, txtEmail, lblError, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trimmed first, so blanks around the address are allowed and are not stored.
            string address = txtEmail.Text.Trim();
            int at = address.IndexOf('@');
            if (at < 1 || at != address.LastIndexOf('@') || address.IndexOf('.', at) < at + 2 || address.EndsWith(".") || address.Contains(" "))
            {
                // DialogResult is left unset, so the dialog stays open for another try.
                lblError.Visible = true;
                return;
            }
            Email = address;
            DialogResult = DialogResult.OK;
        }
    }
}
