/*
 * A borderless news window that shows live and queried news items in two grids and opens a story
 * tab per symbol. The constructor subscribes ProcessNewsInfo to SignalsManager's news event; each
 * incoming record is filtered against the source and category lists kept in m_checkedSources and
 * m_checkedCategories. Those lists are filled from the check boxes that LoadNewsCategoriesAndTypes
 * builds on Load from the saved settings for FormID. Clicking a grid cell, or receiving a story
 * record, calls ShowStory, which reuses or adds a tab keyed by symbol in m_Tabs. Because the form
 * has no border, moving and edge resizing are done by sending Win32 non-client mouse messages from
 * mouse handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;

using SignalActiveX;
using SignalActiveX.Data;
using Zenronex;
using static Zenronex.Loggers;
using SignalDemoCS.Utils;
using SignalDemoCS.Properties;
using System.Linq;

namespace SignalDemoCS
{
    partial class NewsGridForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 message that tells the window a mouse button went down in its non-client area;
        /// with HT_CAPTION it starts the system's title-bar drag.
        /// </summary>
        internal const int WM_NCLBUTTONDOWN = 0xA1;
        internal const int HT_CAPTION = 0x2;
        /// <summary>
        /// Win32 message that turns a window's redrawing off (wParam 0) or back on (wParam 1).
        /// </summary>
        internal const int WM_SETREDRAW = 0x000B;
        /// <summary>
        /// Nesting depth of FreezePainting calls; it is static, so all NewsGridForm instances share
        /// one counter.
        /// </summary>
        private static int _paintFrozen = 0;
        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        internal static extern bool ReleaseCapture();

        /// <summary>
        /// Key under which SignalsManager stores this window's size, location, title and filter
        /// settings.
        /// </summary>
        private int FormID;
        /// <summary>
        /// When true, Load records the current size and location instead of restoring saved ones.
        /// </summary>
        private bool NewForm;
        private ToolStripControlHost dtTSComponent;

        bool ForceUpgrade = false;
        /// <summary>
        /// Checked only by panel2_MouseDown; when false, dragging the container body does not move
        /// the form.
        /// </summary>
        private bool _AllowMoving = true;
        internal bool AllowMoving
        {
            get { return _AllowMoving; }
            set { _AllowMoving = value; }
        }

        /// <summary>
        /// Each edge or corner is a separate bit, so several directions can be combined in
        /// AllowResizeFlags and tested with (flags &amp; dir) == dir.
        /// </summary>
        internal enum ResizeDirection
        {
            None = 0x00,
            Left = 0x01,
            TopLeft = 0x02,
            Top = 0x04,
            TopRight = 0x08,
            Right = 0x10,
            BottomRight = 0x20,
            Bottom = 0x40,
            BottomLeft = 0x80,
        }

        /// <summary>
        /// All eight edges and corners are allowed by default.
        /// </summary>
        private ResizeDirection _AllowResizeFlags = ResizeDirection.Left | ResizeDirection.TopLeft |
                                                     ResizeDirection.Top | ResizeDirection.TopRight |
                                                     ResizeDirection.Right | ResizeDirection.BottomRight |
                                                     ResizeDirection.Bottom | ResizeDirection.BottomLeft;
        internal ResizeDirection AllowResizeFlags
        {
            get { return _AllowResizeFlags; }
            set { _AllowResizeFlags = value; }
        }

        ResizeDirection _resizeDir;
        /// <summary>
        /// Setting the direction also sets the form cursor: horizontal arrows for left and right,
        /// vertical for top and bottom, and the matching diagonals for the corners; None and any
        /// combined value show the default cursor.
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
        /// InitializeComponent must run first, because everything below works on the controls it
        /// creates. Both grids send cell clicks to ShowStory and get the form's tab control, so
        /// stories from either grid open in the same set of tabs.
        /// </summary>
        internal NewsGridForm(int formID, bool bNewForm)
        {
            FormID = formID;
            NewForm = bNewForm;
            this.InitializeComponent();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewsGridForm));
            // Replaces the icon set by InitializeComponent with a second icon from the same
            // resource set.
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon2")));
            this.toolStripLabel3.Image = Properties.Resources.Zenronex;
            this.toolStripLabel3.Size = new Size(16, 13);
            zNewsActiveX1.FormID = formID;
            // The handler is attached per form instance, so every open news window receives every
            // record SignalsManager raises.
            SignalsManager.Instance.OnNewsInfo += new Action<Zenronex.StringArrEventArgs>(ProcessNewsInfo);
            zNewsActiveX1.OnCellContentClick += new Action<string, string>(ShowStory);
            zNewsActiveX2.OnCellContentClick += new Action<string, string>(ShowStory);
            zNewsActiveX2.TabControl = this.customTabControl1;
            zNewsActiveX1.TabControl = this.customTabControl1;

            ToolStrip[] tstrips = new ToolStrip[] { this.toolStrip3 };
            ToolStripRendering.SetToolStripStyle(tstrips);

            this.txtSymbol1.Font = new System.Drawing.Font(new FontFamily("Verdana"), 8, FontStyle.Regular, GraphicsUnit.Point);
            this.txtSymbol1.Height = this.toolStrip3.Height - 6;
            // Mono lays a ToolStripTextBox out at its text box's preferred width, which is the width of its
            // text, so an empty box would be about 1 pixel wide. The minimum keeps the designer's 100.
            this.txtSymbol1.TextBox.MinimumSize = new Size(100, 0);

            // The date pickers and the "To" label, which the designer placed in panel1, are hosted
            // as toolbar items; they are added after the designer's items, so they appear in order
            // start date, "To", end date.
            dtTSComponent = new ToolStripControlHost(this.dtpStart);
            this.toolStrip3.Items.Add(dtTSComponent);
            ToolStripControlHost lblDt = new ToolStripControlHost(lblTo);
            lblDt.BackColor = Color.Transparent;
            ToolStripControlHost tbHost3 = new ToolStripControlHost(this.dtpEnd);

            this.toolStrip3.Items.Add(lblDt);
            this.toolStrip3.Items.Add(tbHost3);

            // A Send button is built in code and appended last, so it sits after the end-date
            // picker and runs the same query as the designer's Send button.
            ToolStripButton btnSend = new ToolStripButton("Send");
            btnSend.BackColor = System.Drawing.Color.Tomato;
            btnSend.DisplayStyle = ToolStripItemDisplayStyle.Text;
            btnSend.Font = new Font("Microsoft Sans Serif", 8F);
            btnSend.Margin = new System.Windows.Forms.Padding(0);
            btnSend.Name = "btnSend1";
            btnSend.Size = new System.Drawing.Size(50, 16);
            btnSend.Text = "Send";
            btnSend.Click += new EventHandler(btnSend_Click);

            this.toolStrip3.Items.Add(btnSend);
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnCloseForm_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Wired to the form's own MouseDown; a left press drags the window unless it is maximized.
        /// </summary>
        private void toolStrip3_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (this.WindowState != FormWindowState.Maximized))
            {
                MoveForm();
            }
        }

        /// <summary>
        /// ReleaseCapture ends the control's mouse capture, then the fake caption press lets
        /// Windows run its normal window-drag loop, which a borderless form otherwise lacks.
        /// </summary>
        private void MoveForm()
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }

        /// <summary>
        /// Calls nest: only the first freeze (counter 0 to 1) turns redraw off, and only the
        /// matching last unfreeze (1 to 0) turns it back on and repaints the control and its
        /// children. For two nested freezes the counter goes 0, 1, 2, then 1, 0, and just the outer
        /// pair sends messages. A freeze is counted only for a non-null, visible control with a
        /// handle; an unfreeze decrements whenever the counter is above zero.
        /// </summary>
        internal static void FreezePainting(Control ctrl, bool freeze)
        {
            if(freeze && ctrl != null && ctrl.IsHandleCreated && ctrl.Visible)
                if(_paintFrozen++ == 0)
                    SendMessage(ctrl.Handle, WM_SETREDRAW, 0, 0);
            
            if (!freeze && _paintFrozen > 0 && (--_paintFrozen == 0) && ctrl != null)
            {
                SendMessage(ctrl.Handle, WM_SETREDRAW, 1, 0);
                ctrl.Invalidate(true);
            }
        }
        private void MoveControl(IntPtr hWnd)
        {
            ReleaseCapture();
            SendMessage(hWnd, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }
        /// <summary>
        /// Maps the direction to the standard Win32 hit-test code for that border (for example Left
        /// to HTLEFT, BottomRight to HTBOTTOMRIGHT) and sends it as a non-client press, so Windows
        /// runs its own sizing loop. None or a combined value leaves HitTest at -1 and nothing is
        /// sent.
        /// </summary>
        private void ResizeControl(IntPtr hWnd, ResizeDirection direction)
        {
            int HitTest = -1;
            switch (direction)
            {
                case ResizeDirection.Left:
                    HitTest = 0x000A;
                    break;
                case ResizeDirection.TopLeft:
                    HitTest = 0x000D;
                    break;
                case ResizeDirection.Top:
                    HitTest = 0x000C;
                    break;
                case ResizeDirection.TopRight:
                    HitTest = 0x000E;
                    break;
                case ResizeDirection.Right:
                    HitTest = 0x000B;
                    break;
                case ResizeDirection.BottomRight:
                    HitTest = 0x0011;
                    break;
                case ResizeDirection.Bottom:
                    HitTest = 0x000F;
                    break;
                case ResizeDirection.BottomLeft:
                    HitTest = 0x0010;
                    break;
                default:
                    break;
            }
            if (HitTest != -1)
            {
                ReleaseCapture();
                SendMessage(hWnd, WM_NCLBUTTONDOWN, HitTest, 0);
            }
        }

        private void toolStrip2_MouseClick(object sender, MouseEventArgs e)
        {
     
        }

        /// <summary>
        /// Toggles between normal and maximized; a minimized window is left as is.
        /// </summary>
        private void toolStrip3_DoubleClick(object sender, EventArgs e)
        {
            Console.WriteLine("Double Click");
            if (this.WindowState == FormWindowState.Normal)
                this.WindowState = FormWindowState.Maximized;
            else if (this.WindowState == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Shared by the title label, the Symbol and From labels and the "To" label. Only single
        /// clicks are handled, so a double click reaches toolStrip3_DoubleClick without starting a
        /// drag.
        /// </summary>
        private void toolStrip3_MouseDown_1(object sender, MouseEventArgs e)
        {
            if (e.Clicks != 1)
                return;

            // For a toolbar check box, clicks within its left 25 pixels are left to the box itself
            // and do not move the form.
            if (sender is ToolStripCheckBox)
            {
                Console.WriteLine("checkbox click: " + e.X + "," + e.Y);
                if (e.X <= 25)
                    return;
            }
            if ((e.Button == MouseButtons.Left) && (this.WindowState != FormWindowState.Maximized))
            {
                MoveForm();
                // If the title is being edited when the drag finishes, the click is passed on so
                // that the edit is committed.
                if (this.txtTitle.Visible == true)
                {
                    this.toolStrip1_MouseClick(toolStrip3, e);
                }
            }
        }

        /// <summary>
        /// The label shows the bare title while the form caption is prefixed with the program name,
        /// for example "Program -- News Scan".
        /// </summary>
        private void SetTitle(string str)
        {
            this.lblTitle.Text = str;
            this.Text = CobrandData.ProgramName + " -- " + str;
        }

        /// <summary>
        /// Swaps the label for the text box, copies the current title in and selects all of it so
        /// typing replaces it.
        /// </summary>
        private void lblTitle_Click(object sender, EventArgs e)
        {
            this.txtTitle.Text = lblTitle.Text;
            this.lblTitle.Visible = false;
            this.txtTitle.Visible = true;
            this.txtTitle.Focus();
            this.txtTitle.SelectionLength = this.txtTitle.Text.Length;
            this.txtTitle.Select(0, this.txtTitle.Text.Length);
        }

        private void txtTitle_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.SaveTitle();
            }
        }

        private void txtTitle_Leave(object sender, EventArgs e)
        {
            this.SaveTitle();
        }

        /// <summary>
        /// A blank or whitespace-only entry falls back to "News Scan". The title is then shown and
        /// stored through SignalsManager under FormID so it comes back on the next Load.
        /// </summary>
        private void SaveTitle()
        {
            if (this.txtTitle.Text.Trim() == "")
                this.txtTitle.Text = "News Scan";

            this.lblTitle.Text = txtTitle.Text;
            this.Text = txtTitle.Text;
            this.lblTitle.Visible = true;
            this.txtTitle.Visible = false;
            SignalsManager.Instance.SetNewsFormTitle(this.FormID, this.lblTitle.Text);
        }

        /// <summary>
        /// Only presses in the left half of the strip act. With a strip 930 pixels wide, X = 500 is
        /// past 465 and is ignored. Otherwise it starts editing when the label is showing and
        /// commits when the text box is showing.
        /// </summary>
        private void toolStrip1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.X > ((ToolStrip)sender).Size.Width / 2)
                return;

            if (this.lblTitle.Visible)
                lblTitle_Click(null, null);
            else
                txtTitle_Leave(this.txtTitle, null);
        }

        private void toolStripBtnMinimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// The tooltip names the action the next click will take.
        /// </summary>
        private void toolStripBtn_Resize_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// A restored form takes its size, location and title from SignalsManager; a new one saves
        /// its starting size and location. Filters are built before connecting, so the lists are
        /// filled by the time news can arrive.
        /// </summary>
        private void NewsGridForm_Load(object sender, EventArgs e)
        {
            if (NewForm == false)
            {
                this.Size = SignalsManager.Instance.GetNewsFormSize(FormID);
                this.Location = SignalsManager.Instance.GetNewsFormLocation(FormID);
                this.SetTitle(SignalsManager.Instance.GetNewsFormTitle(FormID));
            }
            else
            {
                SignalsManager.Instance.SetNewsFormSizeAndLocation(FormID, this.Size, this.Location);
            }
            this.LoadNewsCategoriesAndTypes();

            SignalsManager.Instance.Connect2NewsServer(false);
        }

        #region Load Filters
        /// <summary>
        /// Settings are a string of "~n~" tokens, one per checked source or category value; the
        /// tildes on both sides keep 5 from matching inside "~15~". The Categories entry itself
        /// gets no box. Values at or above Category_General go to the categories panel, the rest to
        /// the sources panel.
        /// </summary>
        private void LoadNewsCategoriesAndTypes()
        {
            string arrSettings = SignalsManager.Instance.GetNewsSettings(FormID);

            int srcTop = 30;
            int catTop = 5;
            int catLeft = 5;

            int catCount = 0;

            this.panelCategories.BorderStyle = BorderStyle.None;
            var count = 0;
            var numCheckedCategories = 0;
            foreach (KeyValuePair<string, NewsInfo> pair in NewsConstants.NewsCategoriesAndSources)
            {
                if ((int)pair.Value.SourceOrType == (int)NewsConstants.NewsSourceAndType.Categories)
                    continue;

                CheckBox chk = new CheckBox();
                chk.Name = "chk" + pair.Key;
                chk.Text = pair.Value.Display;
                chk.Tag = pair.Value.SourceOrType;
                chk.BackColor = System.Drawing.Color.Transparent;
                chk.Size = new Size(120, 18);

                bool isCategory = false;
                // Categories fill two columns 20 pixels apart: the first 17 at x = 5 with y = 5,
                // 25, 45 and so on, and the 18th restarts at (150, 5), the 19th at (150, 25).
                if ((int)pair.Value.SourceOrType >= (int)NewsConstants.NewsSourceAndType.Category_General)
                {
                    isCategory = true;
                    catCount++;
                    if (catCount == 18)
                    {
                        catLeft = 150;
                        catTop = 5;
                    }
                    chk.Location = new Point(catLeft, catTop);
                    catTop += 20;
                    chk.CheckedChanged += new EventHandler(chkCategoryType_CheckedChanged);
                    this.panelCategories.Controls.Add(chk);
                    chk.BringToFront();
                    count++;
                }
                else
                {
                    // Sources stack in one column starting at y = 30, below the "Select:" row.
                    chk.Location = new Point(5, srcTop);
                    srcTop += 20;
                    chk.CheckedChanged += new EventHandler(chkSourceType_CheckedChanged);
                    this.panelSources.Controls.Add(chk);
                }

                // The CheckedChanged handler is already attached, so checking a box here also adds
                // its value to the filter list and writes the setting back.
                if (arrSettings.Contains("~" + ((int)pair.Value.SourceOrType).ToString() + "~"))
                {
                    if (isCategory)
                    {
                        numCheckedCategories++;
                    }
                    chk.Checked = true;
                }
            }
            // When every category box came up checked (including the case of no category boxes at
            // all), the Categories value is added to the category list as well.
            if(numCheckedCategories >= count)
                m_checkedCategories.Add((int)NewsConstants.NewsSourceAndType.Categories);
            this.panelCategories_Outer.Visible = false;
            this.panelSources.Visible = false;
        }

        /// <summary>
        /// Adds or removes the box's value in the source list, then saves the new state for this
        /// form. An empty list lets every source through, see SourceIsChecked.
        /// </summary>
        private void chkSourceType_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            if (chk.Checked == true)
            {
                m_checkedSources.Add((int)chk.Tag);
            }
            else
                m_checkedSources.Remove((int)chk.Tag);
            SignalsManager.Instance.SetNewsSetting(FormID, (NewsConstants.NewsSourceAndType)chk.Tag, chk.Checked);
        }

        private void chkCategoryType_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            if (chk.Checked == true)
            {
                m_checkedCategories.Add((int)chk.Tag);
            }
            else
                m_checkedCategories.Remove((int)chk.Tag);
            
            SignalsManager.Instance.SetNewsSetting(FormID, (NewsConstants.NewsSourceAndType)chk.Tag, chk.Checked);
        }
        #endregion

        /// <summary>
        /// A left press away from any edge moves the form; on an allowed edge it starts a system
        /// resize with redraw of the container frozen for the duration of the call.
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (resizeDir == ResizeDirection.None)
                {
                    if (AllowMoving)
                        MoveControl(this.Handle);
                }
                else if ((AllowResizeFlags & resizeDir) == resizeDir)
                {
                    FreezePainting(this.toolStripContainer1, true);
                    ResizeControl(this.Handle, resizeDir);
                    FreezePainting(this.toolStripContainer1, false);
                }
            }
        }

        /// <summary>
        /// Coordinates come from toolStripContainer1, which fills the form from (0, 0), so they are
        /// compared with the form's size. On a 940 by 543 form, (937, 540) falls inside the 5-pixel
        /// bottom-right band (X above 935, Y above 538) and picks BottomRight. The top 5 pixels
        /// clear the direction so the form cannot be sized from the top. When an edge is hit but
        /// its flag is not allowed, resizeDir keeps its previous value.
        /// </summary>
        private void panel2_MouseMove(object sender, MouseEventArgs e)
        {
            int TopResizeArea = 5, LeftResizeArea = 5;

            //Top Sizing
            if (e.Location.Y < TopResizeArea)
            {
                resizeDir = ResizeDirection.None;
                return;
            }
            //Bottom-Left Sizing
            if (e.Location.X < LeftResizeArea && e.Location.Y > this.Height - TopResizeArea)
            {
                if ((AllowResizeFlags & ResizeDirection.BottomLeft) == ResizeDirection.BottomLeft)
                    resizeDir = ResizeDirection.BottomLeft;
            }
            //Bottom-Right Sizing
            else if (e.Location.X > this.Width - LeftResizeArea && e.Location.Y > this.Height - TopResizeArea)
            {
                if ((AllowResizeFlags & ResizeDirection.BottomRight) == ResizeDirection.BottomRight)
                    resizeDir = ResizeDirection.BottomRight;
            }
            //Left Sizing
            else if (e.Location.X < LeftResizeArea)
            {
                if ((AllowResizeFlags & ResizeDirection.Left) == ResizeDirection.Left)
                    resizeDir = ResizeDirection.Left;
            }
            //Right Sizing 
            else if (e.Location.X > this.Width - LeftResizeArea)
            {
                if ((AllowResizeFlags & ResizeDirection.Right) == ResizeDirection.Right)
                    resizeDir = ResizeDirection.Right;
            }
            //Bottom Sizing
            else if (e.Location.Y > this.Height - TopResizeArea)
            {
                if ((AllowResizeFlags & ResizeDirection.Bottom) == ResizeDirection.Bottom)
                    resizeDir = ResizeDirection.Bottom;
            }
            else
                resizeDir = ResizeDirection.None;
        }

        /// <summary>
        /// Toggles the sources panel and always hides the categories panel, so at most one filter
        /// panel is open.
        /// </summary>
        private void btnSources_Click(object sender, EventArgs e)
        {
            panelSources.Visible = !panelSources.Visible;
            panelCategories_Outer.Visible = false;
        }

        private void btnCategories_Click(object sender, EventArgs e)
        {
            panelCategories_Outer.Visible = !panelCategories_Outer.Visible;
            panelSources.Visible = false;
        }

        /// <summary>
        /// Shared by the "All" and "None" links; the sender decides whether every source box is
        /// checked or cleared. Each box that changes fires chkSourceType_CheckedChanged, which
        /// updates the list and the stored setting.
        /// </summary>
        private void lnkSelAllSources_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool bCheck = false;
            if (sender.Equals(lnkSelAllSources))
                bCheck = true;

            foreach(Control c in panelSources.Controls)
            {
                if (c is CheckBox)
                    ((CheckBox)c).Checked = bCheck;
            }
        }

        /// <summary>
        /// Checks every category box, each firing chkCategoryType_CheckedChanged, and then adds the
        /// Categories value to the category list.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool bCheck = false;
            if (sender.Equals(lnkSelAllCategories))
                bCheck = true;

            foreach (Control c in panelCategories.Controls)
            {
                if (c is CheckBox)
                    ((CheckBox)c).Checked = bCheck;
            }
            m_checkedCategories.Add((int)NewsConstants.NewsSourceAndType.Categories);
        }

        private void btnCloseSources_Click(object sender, EventArgs e)
        {
            panelSources.Visible = false;
        }

        private void btnCloseCategories_Click(object sender, EventArgs e)
        {
            panelCategories_Outer.Visible = false;
        }

        private void zNewsActiveX1_MouseClick(object sender, MouseEventArgs e)
        {
            if (panelSources.Visible == true)
                panelSources.Visible = false;

            if (panelCategories_Outer.Visible == true)
                panelCategories_Outer.Visible = false;
        }

        private void panelSources_Leave(object sender, EventArgs e)
        {

        }

        private void panelSources_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Leaving the sources panel arms a 3-second timer that will hide that panel; entering it
        /// again disarms the timer.
        /// </summary>
        private void panelSources_MouseLeave(object sender, EventArgs e)
        {
            Console.WriteLine("LEAVE");
            this.timerClosePanel.Interval = 3000;
            this.timerClosePanel.Enabled = true;
            this.bCloseSourcesPanel = true;
            this.bLeaveSource = true;
        }

        private void panelSources_MouseEnter(object sender, EventArgs e)
        {
            this.timerClosePanel.Enabled = false;
            Console.WriteLine("ENTER");
        }

        private bool bCloseSourcesPanel = true;
        private bool bLeaveSource = false;
        /// <summary>
        /// The timer fires once: it disables itself and hides whichever panel the mouse last left,
        /// chosen by bCloseSourcesPanel.
        /// </summary>
        private void timerClosePanel_Tick(object sender, EventArgs e)
        {
            this.timerClosePanel.Enabled = false;
            if (bCloseSourcesPanel)
                panelSources.Visible = false;
            else
                panelCategories_Outer.Visible = false;
        }

        private void panelCategories_MouseEnter(object sender, EventArgs e)
        {
            this.timerClosePanel.Enabled = false;
            Console.WriteLine("ENTER");
            bLeaveSource = false;
        }

        /// <summary>
        /// Same 3-second close as for sources, but marks the categories panel as the one to hide.
        /// </summary>
        private void panelCategories_MouseLeave(object sender, EventArgs e)
        {
            Console.WriteLine("LEAVE");
            this.timerClosePanel.Interval = 3000;
            this.timerClosePanel.Enabled = true;
            bCloseSourcesPanel = false;
        }

        /// <summary>
        /// Sets every category box from the sender check, then removes the Categories value from
        /// the category list.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool bCheck = false;
            if (sender.Equals(lnkSelAllCategories))
                bCheck = true;

            foreach (Control c in panelCategories.Controls)
            {
                if (c is CheckBox)
                    ((CheckBox)c).Checked = bCheck;
            }
            m_checkedCategories.Remove((int)NewsConstants.NewsSourceAndType.Categories);
        }

        /// <summary>
        /// Shows the query tab (index 1), clears its grid and asks for the symbol's news from
        /// today's midnight to tomorrow's midnight, for example 00:00 on one day to 00:00 on the
        /// next. The pickers are set to now for display but are not used for the request.
        /// </summary>
        internal void SendRequest(string symbol)
        {
            this.BringToFront();
            this.customTabControl1.SelectedIndex = 1;
            this.zNewsActiveX2.ClearGridView();
            this.dtpStart.Value = DateTime.Now;
            this.dtpEnd.Value = DateTime.Now;
            SignalsManager.Instance.NEWS_CLIENT.SendQueryNews(symbol, DateTime.Now.Date, DateTime.Now.Date.AddDays(1));
            this.txtSearch.Clear();
        }

        /// <summary>
        /// Uses the symbol box and the two picker values, including their time of day, then clears
        /// the symbol box. Results arrive later as "NewsResult" records in ProcessNewsInfo.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            this.customTabControl1.SelectedIndex = 1;
            this.zNewsActiveX2.ClearGridView();
            SignalsManager.Instance.NEWS_CLIENT.SendQueryNews(this.txtSymbol1.Text, this.dtpStart.Value, this.dtpEnd.Value);
            this.txtSymbol1.Clear();
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnSend_Click(null, null);
            }
        }

        /// <summary>
        /// May be called from another thread, so it re-posts itself to the tab control's thread
        /// with BeginInvoke and returns. An empty story is ignored. Literal backslash-n sequences
        /// in the story become real line breaks.
        /// </summary>
        internal void ShowStory(string symbol, string story)
        {
            if (this.customTabControl1.InvokeRequired)
            {
                this.customTabControl1.BeginInvoke(new Action<string, string>(this.ShowStory), symbol, story);
                return;
            }
            if (story.Length > 0)
            {
                lock (this.customTabControl1.TabPages)
                {
                    // One tab per symbol: a second story for the same symbol overwrites the text
                    // of the existing tab instead of adding another.
                    if (m_Tabs.ContainsKey(symbol))
                    {
                        Crownwood.Magic.Controls.TabPage tab = m_Tabs[symbol];
                        foreach (var ctrl in tab.Controls)
                        {
                            if (ctrl is CustomTextBox)
                            {
                                var cust = (CustomTextBox)ctrl;
                                cust.Text = story.Replace(@"\n", Environment.NewLine);
                            }
                        }

                        // Index 0 is the streaming tab, so a story tab is only selected when it
                        // sits after it.
                        int nIndex = customTabControl1.TabPages.IndexOf(tab);
                        if (nIndex > 0)
                            this.customTabControl1.SelectedIndex = nIndex;
                    }
                    else
                    {
                        Crownwood.Magic.Controls.TabPage tab = new Crownwood.Magic.Controls.TabPage(symbol);
                        tab.Selected = true;
                        CustomTextBox cust = new CustomTextBox();
                        cust.Multiline = true;
                        cust.WordWrap = true;
                        tab.AutoScroll = true;
                        cust.Text = story.Replace(@"\n", Environment.NewLine);
                        cust.Parent = tab;
                        cust.Dock = DockStyle.Fill;

                        // The tab is recorded in m_Tabs so ClosePressed can drop it later by its
                        // title.
                        m_Tabs.Add(symbol, tab);
                        this.customTabControl1.TabPages.Add(tab);
                        int nIndex = customTabControl1.TabPages.IndexOf(tab);
                        if (nIndex > 0)
                            this.customTabControl1.SelectedIndex = nIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Story records carry the symbol in field 1 and the text in field 3; shorter records are
        /// only echoed to the console.
        /// </summary>
        internal void OnNewsStory(string[] info)
        {
            Array.ForEach(info, x => Console.WriteLine(x));
            if (info.Length > 3)
            {
                this.ShowStory(info[1], info[3]);
            }
        }

        /// <summary>
        /// An empty source list means no filter and passes everything. A name not in
        /// NewsCategoriesAndSources throws inside the try, is logged and counts as not checked.
        /// </summary>
        private bool SourceIsChecked(string src)
        {
            try
            {
                NewsInfo srcInfo = NewsConstants.NewsCategoriesAndSources[src];
                int nSrc = (int)srcInfo.SourceOrType;
                if (m_checkedSources.Count == 0 || m_checkedSources.Contains(nSrc))
                    return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteLogWithTime(ex.Message + " - " + ex.StackTrace + " - " + ex.Source);
            }

            return false;
        }

        /// <summary>
        /// Same rule as SourceIsChecked, applied to the category list.
        /// </summary>
        private bool CategoryIsChecked(string cat)
        {
            try
            {
                NewsInfo srcInfo = NewsConstants.NewsCategoriesAndSources[cat];
                int nSrc = (int)srcInfo.SourceOrType;
                if (m_checkedCategories.Count == 0 || m_checkedCategories.Contains(nSrc))
                    return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteLogWithTime(ex.Message + " - " + ex.StackTrace + " - " + ex.Source);
            }

            return false;
        }

        /// <summary>
        /// Each string is one record with '|'-separated fields, whose first field names the kind:
        /// "News" goes to the streaming grid, "NewsResult" to the query grid and "StoryResult" to a
        /// story tab; empty strings and other kinds are skipped.
        /// </summary>
        private void ProcessNewsInfo(StringArrEventArgs e)
        {
            string[] info = e.stringArray;
            foreach (string str in info)
            {
                if (str.Length > 0)
                {
                    string[] strInfo = str.Split(new char[] { '|' });
                    switch (strInfo[0])
                    {
                        case "NewsResult":
                            NewsEntity news = new NewsEntity(strInfo);
                            // The item's type field can hold several '~'-separated categories; it
                            // is shown once as soon as one of them passes, and the break keeps it
                            // from being added again for the next category.
                            string[] categories = news.Type.Split(new char[] { '~' });
                            foreach (var category in categories)
                            {
                                if (SourceIsChecked(news.Source) && CategoryIsChecked(category))
                                {
                                    zNewsActiveX2.ProcessData(news);
                                    break;
                                }
                            }
                            break;
                        case "StoryResult":
                            OnNewsStory(strInfo);
                            break;
                        case "News":
                            news = new NewsEntity(strInfo);
                            categories = news.Type.Split(new char[] { '~' });
                            foreach (var category in categories)
                            {
                                if (SourceIsChecked(news.Source) && CategoryIsChecked(category))
                                {
                                    zNewsActiveX1.ProcessData(news);
                                    break;
                                }
                            }
                            break;
                    }

                }
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Except for free users, the window is removed from the main startup form's list.
        /// SignalsManager is then told to remove this FormID with both flag values.
        /// </summary>
        private void NewsGridForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (SignalsManager.Instance.FreeUser == false)
                ((StartupForm)Program.AppContext.MainForm).RemoveNewsForm(this.FormID);
            SignalsManager.Instance.RemoveNewsGrid(this.FormID, true);
            SignalsManager.Instance.RemoveNewsGrid(this.FormID, false);
        }

        /// <summary>
        /// Fills the form with a vertical gradient, silver at the top fading to black at the
        /// bottom.
        /// </summary>
        private void NewsGridForm_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            LinearGradientBrush broosh = new LinearGradientBrush(rect, Color.Silver, Color.Black, 90);
            e.Graphics.FillRectangle(broosh, rect);
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            panelSources.Visible = true;
        }

        /// <summary>
        /// The two fixed tabs, query and streaming, cannot be closed; for a story tab the m_Tabs
        /// entry keyed by its Title is removed before the page itself.
        /// </summary>
        private void customTabControl1_ClosePressed(object sender, EventArgs e)
        {
            if (this.customTabControl1.SelectedTab.Equals(this.tabQuery) || this.customTabControl1.SelectedTab.Equals(this.tabStreaming))
                return;

            m_Tabs.Remove(this.customTabControl1.SelectedTab.Title);
            this.customTabControl1.TabPages.Remove(this.customTabControl1.SelectedTab);
        }

        /// <summary>
        /// Return sends the query; any other key is turned to upper case, and the text already in
        /// the box is upper-cased too.
        /// </summary>
        private void txtSymbol1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                this.btnSend_Click(null, new EventArgs());
            }
            else
            {
                e.KeyChar = e.KeyChar.ToString().ToUpper().ToCharArray()[0];
                txtSymbol1.Text = txtSymbol1.Text.ToUpper();
            }
        }
    }
}
