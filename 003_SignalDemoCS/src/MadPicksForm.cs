/*
 * Hosts the grid as a borderless, self-managed window: the toolbar and container edges stand in
 * for the missing title bar and frame, and their mouse events are turned into native move and size
 * drags. On load the form either restores its saved bounds or records its starting bounds under
 * FormID, then starts the grid's connection on a background thread. MouseMove keeps resizeDir up
 * to date, and panel2_MouseDown reads it to choose between a move and a resize. Closing removes
 * this form and its grid from the main form and the signals manager. The toolbar buttons open help
 * documents, subscribe an e-mail address, or switch and choose the alert sound.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SignalActiveX;
using Crownwood.Magic.Controls;

namespace SignalDemoCS
{
    partial class MadPicksForm : Torbo.DockableForm
    {
        /// <summary>
        /// Passed to SendMessage to make Windows treat a click as a press on the title bar, which
        /// starts the system's own window drag.
        /// </summary>
        internal const int WM_NCLBUTTONDOWN = 0xA1;
        internal const int HT_CAPTION = 0x2;
        internal const int WM_SETREDRAW = 11;
        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        internal static extern bool ReleaseCapture();

        /// <summary>
        /// Checked by panel2_MouseDown before starting a drag-move.
        /// </summary>
        private bool _AllowMoving = true;
        /// <summary>
        /// 0xff sets all eight direction bits (1+2+4+...+128 = 255), so every edge and corner may
        /// resize by default.
        /// </summary>
        private ResizeDirection _AllowResizeFlags = (ResizeDirection)0xff;

        bool NewForm = false;
        int FormID = -1;
        /// <summary>
        /// formID keys this window's saved size and position in SignalsManager and is also handed
        /// to the grid; bNewForm decides in Load whether those values are read or written.
        /// </summary>
        internal MadPicksForm(int formID, bool bNewForm)
        {
            this.FormID = formID;
            this.NewForm = bNewForm;
            InitializeComponent();
            
            // The image order is significant: index 0 is the sound-on icon and index 1 the
            // sound-off icon, and soundBTN_Click uses the index as the on/off state. Starting at 0
            // matches the designer's SoundOn value of 1.
            toolStrip3.ImageList = new ImageList();
            toolStrip3.ImageList.Images.Add(Properties.Resources.soundon);
            toolStrip3.ImageList.Images.Add(Properties.Resources.soundoff);
            soundBTN.ImageIndex = 0;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOIForm));
            this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon2"));
            // A zero width with Stretch enabled lets the toolbar span the top panel, and the
            // height of 16 keeps the strip thin.
            toolStrip3.Size = new Size(0, 16);
            toolStripLabel3.Image = Properties.Resources.Zenronex;
            toolStripLabel3.Size = new Size(16, 13);
            
            // Set after InitializeComponent, because the designer code resets the grid's FormID to
            // 0.
            this.zmpGrid1.FormID = formID;
        }
        private void MadPicksForm_Load(object sender, EventArgs e)
        {
            // A reopened form takes its stored bounds. A new form stores its default bounds
            // instead, so the next restore for this FormID has values to use.
            if (!NewForm)
            {
                this.Size = SignalsManager.Instance.GetMadPicksFormSize(FormID);
                this.Location = SignalsManager.Instance.GetMadPicksFormLocation(FormID);
            }
            else 
            {
                SignalsManager.Instance.SetMadPicksSizeAndPosition(FormID, this.Size, this.Location);
            }
            // The connection runs off the UI thread, so Load returns without waiting for it.
            // Because the thread is a background thread, it does not keep the process alive after
            // the last window closes.
            Thread t = new Thread(SignalsManager.Instance.ConnectMadPicks) ;
            t.Name = SignalsManager.Instance.GetNextThreadName("ConnectMadPicks_");
            t.IsBackground = true;
            t.Start();
            
        }

        /// <summary>
        /// For example, SetTitle("Picks") shows "Picks" on the toolbar label and sets the window
        /// caption to the program name followed by " -- Picks".
        /// </summary>
        private void SetTitle(string str)
        {
            lblTitle.Text = str;

            this.Text = SignalActiveX.Data.CobrandData.ProgramName + " -- " + str;
        }

        private void toolStrip2_MouseClick(object sender, MouseEventArgs e)
        {

        }


        private void MadPicksForm_Paint(object sender, PaintEventArgs e)
        {
            // At an angle of 90 degrees the gradient runs vertically, from silver at the top edge
            // to black at the bottom.
            Rectangle rec = new Rectangle(0, 0, Width - 1, Height - 1);
            System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(rec, Color.Silver, Color.Black, 90f);
            e.Graphics.FillRectangle(br, rec);
        }

        #region Resize and Move

        /// <summary>
        /// Each value is a single bit, so a set of allowed directions can be stored in one value
        /// and tested with a bitwise AND.
        /// </summary>
        internal enum ResizeDirection
        {
            None = 0,
            Left = 1,
            TopLeft = 2,
            Top = 4,
            TopRight = 8,
            Right = 16,
            BottomRight = 32,
            Bottom = 64,
            BottomLeft = 128,
        }
        internal bool AllowMoving
        {
            get { return _AllowMoving; }
            set { _AllowMoving = value; }
        }
        internal ResizeDirection AllowResizeFlags
        {
            get { return _AllowResizeFlags; }
            set { _AllowResizeFlags = value; }
        }
        private ResizeDirection _resizeDir = ResizeDirection.None;
        /// <summary>
        /// Assigning this property also updates the cursor, so the pointer shows which resize a
        /// press would start. Opposite edges share a cursor, and None or any unlisted value
        /// restores the default arrow.
        /// </summary>
        private ResizeDirection resizeDir
        {
            get { return _resizeDir; }
            set
            {
                _resizeDir = value;
                switch (value)
                {
                    case ResizeDirection.Left:
                        Cursor = Cursors.SizeWE;
                        break;
                    case ResizeDirection.Right:
                        Cursor = Cursors.SizeWE;
                        break;
                    case ResizeDirection.Top:
                        Cursor = Cursors.SizeNS;
                        break;
                    case ResizeDirection.Bottom:
                        Cursor = Cursors.SizeNS;
                        break;
                    case ResizeDirection.BottomLeft:
                        Cursor = Cursors.SizeNESW;
                        break;
                    case ResizeDirection.TopRight:
                        Cursor = Cursors.SizeNESW;
                        break;
                    case ResizeDirection.BottomRight:
                        Cursor = Cursors.SizeNWSE;
                        break;
                    case ResizeDirection.TopLeft:
                        Cursor = Cursors.SizeNWSE;
                        break;
                    default:
                        Cursor = Cursors.Default;
                        break;
                }
            }
        }

        /// <summary>
        /// A maximized window is left in place, since it fills the screen.
        /// </summary>
        private void MadPicksForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.WindowState != FormWindowState.Maximized)
            {
                MoveForm();
            }
        }
        private void MoveForm()
        {
            // Releasing mouse capture first lets the posted caption click be handled as a fresh
            // press on the window, so the system drag loop takes over.
            ReleaseCapture();
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, MadPicksForm.HT_CAPTION, 0);
        }
        #endregion

        /// <summary>
        /// Both registries have to drop this FormID and grid, or they would keep references to a
        /// closed window.
        /// </summary>
        private void MadPicksForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((StartupForm)(Program.AppContext.MainForm)).RemoveMadPicksForm(FormID);
            SignalsManager.Instance.RemoveMadPicksGrid(zmpGrid1) ;
        }

        private void toolStrip3_DoubleClick(object sender, EventArgs e)
        {
            Console.WriteLine("Double Click");
            // Minimized windows are left unchanged here; only Normal and Maximized switch.
            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;

            }
        }

        private void btnCloseForm_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void toolStripBtn_Resize_Click(object sender, EventArgs e)
        {
            // Any state other than Maximized, including Minimized, leads to maximizing. The
            // tooltip always names the action the next click will take.
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                this.toolStripBtn_Resize.ToolTipText = "Maximize";
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
                this.toolStripBtn_Resize.ToolTipText = "Restore";
            }
        }

        private void MoveControl(IntPtr hWnd)
        {
            ReleaseCapture();
            SendMessage(hWnd, WM_NCLBUTTONDOWN, MadPicksForm.HT_CAPTION, 0);
        }
        private void ResizeControl(IntPtr hWnd, ResizeDirection direction)
        {
            // Each single direction is mapped to the hit-test code sent as wParam. None, or a
            // value that combines several bits, matches no case and keeps -1, and then no message
            // is sent.
            int wParam = -1;
            switch (direction)
            {
                case ResizeDirection.Left:
                    wParam = 0xa;
                    break;
                case ResizeDirection.TopLeft:
                    wParam = 0xd;
                    break;
                case ResizeDirection.Top:
                    wParam = 0xc;
                    break;
                case ResizeDirection.TopRight:
                    wParam = 0xe;
                    break;
                case ResizeDirection.Right:
                    wParam = 0xb;
                    break;
                case ResizeDirection.BottomRight:
                    wParam = 0x11;
                    break;
                case ResizeDirection.Bottom:
                    wParam = 0xf;
                    break;
                case ResizeDirection.BottomLeft:
                    wParam = 0x10;
                    break;
            }

            if (wParam != -1)
            {
                ReleaseCapture();
                SendMessage(hWnd, WM_NCLBUTTONDOWN, wParam, 0);
            }
        }
        private void toolStripBtnMinimize_Click(object sender, EventArgs e)
        {

            this.WindowState = FormWindowState.Minimized;

        }

        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // resizeDir was set by the last MouseMove, so a press away from every edge moves
                // the window and a press on an edge or corner resizes it.
                if (resizeDir == ResizeDirection.None)
                {
                    //we are moving the form
                    if (this.AllowMoving)
                    {
                        MoveControl(this.Handle);
                    }
                }
                else if ((this.AllowResizeFlags & resizeDir) == resizeDir)
                {
                    //we are resizing the form
                    Torbo.DockableForm.FreezePainting(this.toolStripContainer1, true);
                    // SendMessage does not return until the message has been handled, and the
                    // system size loop it starts runs until the button is released. Painting is
                    // therefore frozen for the whole drag and resumed afterwards.
                    ResizeControl(this.Handle, resizeDir);
                    Torbo.DockableForm.FreezePainting(this.toolStripContainer1, false);
                }
            }
        }


        private void MadPicksForm_MouseMove(object sender, MouseEventArgs e)
        {
            // Points within 5 pixels of an edge count as that edge. Corners are tested before
            // plain edges, so they win. For example, with Width 1004, X = 1001 lies beyond 999: at
            // Y = 2 that is the top-right corner, while at Y = 200 it is the right edge.
            int clientBarrierX = 5;
            int clientBarrierY = 5;
            if (e.Location.X < clientBarrierX && e.Location.Y < clientBarrierY)
            {
                //top left corner
                if ((AllowResizeFlags & ResizeDirection.TopLeft) == ResizeDirection.TopLeft)
                    resizeDir = ResizeDirection.TopLeft;
            }
            else if (e.Location.X < clientBarrierX && e.Location.Y > this.Height - clientBarrierY)
            {
                //bottom left corner
                if ((AllowResizeFlags & ResizeDirection.BottomLeft) == ResizeDirection.BottomLeft)
                    resizeDir = ResizeDirection.BottomLeft;
            }
            else if (e.Location.X > this.Width - clientBarrierX && e.Location.Y > this.Height - clientBarrierY)
            {
                //bottom right corner
                if ((AllowResizeFlags & ResizeDirection.BottomRight) == ResizeDirection.BottomRight)
                    resizeDir = ResizeDirection.BottomRight;
            }
            else if (e.Location.X > this.Width - clientBarrierX && e.Location.Y < clientBarrierY)
            {
                //top right corner
                if ((AllowResizeFlags & ResizeDirection.TopRight) == ResizeDirection.TopRight)
                    resizeDir = ResizeDirection.TopRight;
            }
            else if (e.Location.X < clientBarrierX)
            {
                //left edge
                if ((AllowResizeFlags & ResizeDirection.Left) == ResizeDirection.Left)
                    resizeDir = ResizeDirection.Left;
            }
            else if (e.Location.X > this.Width - clientBarrierX)
            {
                //right edge
                if ((AllowResizeFlags & ResizeDirection.Right) == ResizeDirection.Right)
                    resizeDir = ResizeDirection.Right;
            }
            else if (e.Location.Y < clientBarrierY)
            {
                //top edge
                if ((AllowResizeFlags & ResizeDirection.Top) == ResizeDirection.Top)
                    resizeDir = ResizeDirection.Top;
            }
            else if (e.Location.Y > this.Height - clientBarrierY)
            {
                //bottom edge
                if ((AllowResizeFlags & ResizeDirection.Bottom) == ResizeDirection.Bottom)
                    resizeDir = ResizeDirection.Bottom;
            }
            else
            {
                // Clearing the direction away from the edges makes the next press move the window
                // rather than resize it.
                resizeDir = ResizeDirection.None;
            }
        }

        private void rulesBTN_Click(object sender, EventArgs e)
        {
            // Process.Start hands the address to the shell, which opens it with the default
            // handler. The other document buttons below work the same way.
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/madpicks/rules.pdf");
        }

        private void legalBTN_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/madpicks/legal.pdf");
        }

        private void faqBTN_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/madpicks/faq.pdf");
        }

        private void positionsBTN_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/madpicks/open.pdf");
        }

        private void statsBTN_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/madpicks/stats.pdf");
        }

        private void perfBTN_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/madpicks/closed.pdf");
        }

        private void emailBTN_Click(object sender, EventArgs e)
        {
            // The subscription is only sent when the dialog returns OK; if it is cancelled,
            // nothing is sent.
            string email = string.Empty;
            SignalActiveX.frmMadPickEmail frm = new SignalActiveX.frmMadPickEmail();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                email = frm.Email;
                // The address goes to the Mad Picks e-mail alert service.
                SignalsManager.Instance.MadPicksSocket.EmailSubscribe(email);
            }
        }

        private void automationBTN_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/madpicks/automation.pdf");
        }

        /// <summary>
        /// The image index doubles as the sound state: index 0 changes to 1 with SoundOn 0, and
        /// index 1 changes back to 0 with SoundOn 1.
        /// </summary>
        private void soundBTN_Click(object sender, EventArgs e)
        {
            if (soundBTN.ImageIndex == 0)
            {
                soundBTN.ImageIndex = 1;
                zmpGrid1.SoundOn = 0;
            } 
            else 
            {
                soundBTN.ImageIndex = 0;
                zmpGrid1.SoundOn = 1;
            }
        }

        /// <summary>
        /// A right-click opens a chooser for a different alert file. Other buttons return early.
        /// </summary>
        private void soundBTN_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
                return;

            OpenFileDialog file = new OpenFileDialog();
            file.InitialDirectory = Application.StartupPath;
            // CheckFileExists makes the dialog reject a name that does not exist, so only an
            // existing .wav path reaches the grid's player.
            file.CheckFileExists = true;
            file.Filter = "WAV files (*.wav)|*.wav";
            file.DefaultExt = ".wav";

            if (file.ShowDialog() == DialogResult.OK)
            {
                zmpGrid1.Player.SoundLocation = file.FileName;
            }
        }

        private void videoBTN_Click(object sender, EventArgs e)
        {
            // Opens the video tutorial page through the shell, in the same way as the document
            // buttons.
            System.Diagnostics.Process.Start("http://www.tradingdocs.example/download/videos/madpicksvideointro.html");

        }
	}
}
