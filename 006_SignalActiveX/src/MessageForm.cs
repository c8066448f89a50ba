using System;
using System.Drawing;
using System.Windows.Forms;

namespace SignalActiveX
{
    /// <summary>
    /// The program's message box: black, with the message in a read-only text area and one button
    /// that closes it. Show blocks until the button (or the window's close box) is used.
    /// </summary>
    public class MessageForm : Form
    {
        private readonly TextBox txtMessage = new TextBox();
        private readonly Button btnOK = new Button();

        private MessageForm(string message, string caption, string buttonText, HorizontalAlignment align, Size formSize, Size textSize, Point buttonLocation)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.Black;
            ForeColor = Color.White;
            ClientSize = formSize;

            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.BorderStyle = BorderStyle.None;
            txtMessage.BackColor = Color.Black;
            txtMessage.ForeColor = Color.White;
            txtMessage.Font = new Font("Trebuchet MS", 10F, FontStyle.Regular);
            txtMessage.TextAlign = align;
            txtMessage.Location = new Point(7, 10);
            txtMessage.Size = textSize;
            txtMessage.Text = message.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            txtMessage.TabStop = false;

            btnOK.Text = buttonText;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.BackColor = Color.FromArgb(64, 64, 64);
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.Size = new Size(Math.Max(90, TextRenderer.MeasureText(buttonText, btnOK.Font).Width + 20), 26);
            btnOK.Location = buttonLocation;

            Controls.Add(txtMessage);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
        }

        public static DialogResult Show(string message, string caption)
        {
            return Show(message, caption, "OK");
        }

        public static DialogResult Show(string message, string caption, string buttonText)
        {
            return Show(message, caption, buttonText, HorizontalAlignment.Center, new Size(420, 150), new Size(406, 80), new Point(165, 110));
        }

        public static DialogResult Show(string message, string caption, HorizontalAlignment align, Size formSize, Size textSize, Point buttonLocation)
        {
            return Show(message, caption, "OK", align, formSize, textSize, buttonLocation);
        }

        /// <summary>
        /// The first open window with a handle, through which another thread reaches the thread of
        /// the program's windows; null when none is open. Windows Forms changes the list inside a
        /// lock on it, so it is read inside that lock.
        /// </summary>
        public static Form ProgramWindow()
        {
            lock (Application.OpenForms)
                foreach (Form f in Application.OpenForms)
                    if (f.IsHandleCreated) return f;
            return null;
        }

        private static DialogResult Show(string message, string caption, string buttonText, HorizontalAlignment align, Size formSize, Size textSize, Point buttonLocation)
        {
            // Called from a socket thread, the box is shown on the thread of the program's windows,
            // and the caller waits for it: Mono's windowing runs one thread's message loop at a time.
            Form owner = ProgramWindow();
            if (owner != null && owner.InvokeRequired)
                return (DialogResult)owner.Invoke(new Func<DialogResult>(() => Show(message, caption, buttonText, align, formSize, textSize, buttonLocation)));
            using (MessageForm form = new MessageForm(message, caption, buttonText, align, formSize, textSize, buttonLocation))
            {
                return form.ShowDialog();
            }
        }
    }
}
