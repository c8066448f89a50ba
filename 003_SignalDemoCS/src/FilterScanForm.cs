/*
 * Runs one borderless filter-scan window holding a main scan grid and a second gainers-and-losers
 * grid; SignalsManager keeps each window's settings and server connection under FormID. The
 * constructor sets the title, the hot-list menu and the grid settings, and stores the size and
 * location. Load then applies that state, shows the gainers-and-losers controls or collapses them
 * for a list scan, and connects to the filter server. Menu handlers either open another scan
 * window beside this one or replace this one, and GlobalValues tracks the open windows for free
 * users. Since the form has no border, mouse handlers drag and resize it through Win32 messages,
 * and a shared counter pauses repainting during a resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Data;
using System.Reflection;
using System.IO;
using SignalDemoCS.Utils;
using System.Net;

namespace SignalDemoCS
{
    internal class FilterScanForm : Form
    {
        /// <summary>
        /// Win32 SendMessage lets the form post the same non-client mouse messages a native caption
        /// or border would receive, so its own tool strips can move and resize it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// A left-button press in the non-client area; with HT_CAPTION as the hit-test value,
        /// Windows starts its own drag-move of the window.
        /// </summary>
        internal const int WM_NCLBUTTONDOWN = 0xA1;
        internal const int HT_CAPTION = 0x2;
        /// <summary>
        /// Sent with wParam 0 to stop a control repainting and with 1 to resume, as FreezePainting
        /// does.
        /// </summary>
        internal const int WM_SETREDRAW = 11;
        private const int BorderWidth = 5;

        [System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
        internal static extern bool ReleaseCapture();

        /// <summary>
        /// -1 means no hot list; any other value must be a key of Hotlists, because LoadHotList
        /// indexes the dictionary with it.
        /// </summary>
        internal int HotListID
        {
            get
            {
                return _hotlistID;
            }
            set
            {
                _hotlistID = value;
            }
        }
        internal bool AllowMoving
        {
            get
            {
                return _AllowMoving;
            }
            set
            {
                _AllowMoving = value;
            }
        }
        internal ResizeDirection AllowResizeFlags
        {
            get
            {
                return _AllowResizeFlags;
            }
            set
            {
                _AllowResizeFlags = value;
            }
        }

        /// <summary>
        /// Each direction is a distinct bit, so AllowResizeFlags can combine them and a test like
        /// (flags &amp; dir) == dir checks one direction.
        /// </summary>
        [Flags]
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
        /// <summary>
        /// Key for this window's settings in SignalsManager, and the ID passed to both grids; -1
        /// until the constructor assigns it.
        /// </summary>
        internal int FormID = -1;
        private int _hotlistID = -1;

        private bool _AllowMoving = true;
        private ResizeDirection _AllowResizeFlags = (ResizeDirection.Left | ResizeDirection.TopLeft |
            ResizeDirection.Top | ResizeDirection.TopRight | ResizeDirection.Right | ResizeDirection.BottomRight |
            ResizeDirection.Bottom | ResizeDirection.BottomLeft);
        /// <summary>
        /// Edge or corner under the cursor, set by panel2_MouseMove and read by panel2_MouseDown;
        /// None means a press moves the form instead of resizing it.
        /// </summary>
        private ResizeDirection _resizeDir;
        private SignalActiveX.tsPainter _tsPainter;

        /// <summary>
        /// Values captured in the constructor and applied in FilterScanForm_Load, once the form
        /// exists.
        /// </summary>
        private string SetTitle = "Filter Scan";
        private Size SetSize;
        private Point SetLocation;
        private bool SetListScan = false;
        /// <summary>
        /// Hot-list ID to display name, filled by AddHotListsToToolStrip and used by LoadHotList to
        /// title the window.
        /// </summary>
        private Dictionary<int, string> Hotlists = new Dictionary<int, string>();
        private bool isResizing = false;
        private int mouseThreshold = 10;
        /// <summary>
        /// True while Load applies saved settings, so SendGainersLosers stores checkbox changes
        /// without restarting the scan.
        /// </summary>
        private bool Loading = true;
        /// <summary>
        /// Position in CobrandData.BannerImgs, advanced with wrap-around by timerImageChanger_Tick.
        /// </summary>
        private int _lastDisplayedBannerIndex;
        private int _lastDisplayedBannerID;
        /// <summary>
        /// Static, so nested FreezePainting calls from every FilterScanForm share one count, and
        /// only the outermost pair sends WM_SETREDRAW.
        /// </summary>
        private static int _paintFrozen = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnCloseForm;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem signalScanToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel lblTitle;
        private System.Windows.Forms.ToolStripTextBox txtTitle;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Resize;
        private System.Windows.Forms.ToolStripButton toolStripBtnMinimize;
        private SignalActiveX.ToolStripCheckBox chkIncludeNYSE;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private SignalActiveX.ToolStripCheckBox chkIncludeNASDAQ;
        private System.Windows.Forms.ToolStripLabel lblMinVolume;
        private System.Windows.Forms.ToolStripLabel lblMinLastPrice;
        private System.Windows.Forms.ToolStripTextBox txtMinLastPrice;
        private SignalActiveX.ToolStripCheckBox chkStayOnTop;
        private System.Windows.Forms.ToolStripMenuItem gainersLosersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listScanToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox txtMinVolume;
        private System.Windows.Forms.SplitContainer splitContainerFilterScans;
        private SignalActiveX.ZFilterActiveX zFilterActiveX1;
        private SignalActiveX.ZFilterActiveX GainersLosersActiveX;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem liveChatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contactUsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem videoTutorialToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton4;
        private System.Windows.Forms.ToolStripMenuItem madToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem recentIPOsOnTheMoveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem prePostActiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem earningsActionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem weakStocksMovingLowerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem strongStocksMovingHigherToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cheapStocksOnTheRiseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem daysSinceLast52WeekHighToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gapUpAndMakingNewLowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gapDownAndMakingNewHighsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upgradedAndMakingNewHIghsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fDAAndMakingBigMoveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stockBreakingNewsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripLabel betaLabel;
        private System.Windows.Forms.ToolStripLabel lblVersion;
        private System.Windows.Forms.ToolStripMenuItem cheapStocksFallingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeBidsAndLargeOffersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanSettingsToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label pictureBox2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripLabel lblIncludeNYSE;
        private System.Windows.Forms.ToolStripLabel lblIncludeNasdaq;
        private System.Windows.Forms.ToolStripLabel lblStayOnTop;
        private System.Windows.Forms.ToolStripDropDownButton btnCloseFreeMultiForms;
        private System.Windows.Forms.ToolStripMenuItem closeThisWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeTheApplicationToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripHotLists;
        private System.Windows.Forms.ToolStripMenuItem usersManualToolStripMenuItem;
        private System.Windows.Forms.Timer timerImageChanger;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Panel panel1;

        internal FilterScanForm(int formID, Size size, Point location, string title, bool bListScan, int hotlistID, bool bBrazilScan)
        {
            FormID = formID;
            InitializeComponent();
            // The icon comes from IOIForm's resources under "$this.Icon2" and replaces the one
            // InitializeComponent loaded from this form's resources.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IOIForm));
            Icon = ((Icon)(resources.GetObject("$this.Icon2")));
            // InitializeComponent set both grids to "_filterXC.htm"; these lines replace it with
            // "_filterX.htm".
            this.zFilterActiveX1.XSettingsUrl = @"Settings\_filterX.htm";
            this.GainersLosersActiveX.XSettingsUrl = @"Settings\_filterX.htm";
            toolStripLabel3.Image = SignalDemoCS.Properties.Resources.Zenronex;
            toolStripLabel3.Size = new Size(16, 22);
            // Mono lays a ToolStripTextBox out at its text box's preferred width, which is the width of its
            // text (about 1 pixel when empty). The minimums keep the designer's 100 for free and paid users.
            txtMinVolume.TextBox.MinimumSize = new Size(100, 0);
            txtMinLastPrice.TextBox.MinimumSize = new Size(100, 0);

            // Paid users and fully enabled free users get no ad browser, so it is blanked, hidden
            // and disposed.
            if (SignalsManager.Instance.FreeFullUser || !(SignalsManager.Instance.FreeUser))
            {
                // A null Url means about:blank; Mono's WebBrowser throws on null, so it is named.
                webBrowser1.Url = new Uri("about:blank");
                webBrowser1.Visible = false;
                webBrowser1.Dispose();
            }
            // Free users who are not fully enabled and have cobrand ID 3 lose the hot lists, hot
            // scans, signal scan and breaking news menus; the matching click handlers also return
            // early for this case.
            if (SignalsManager.Instance.FreeUser && !(SignalsManager.Instance.FreeFullUser) && SignalsManager.Instance.GetCobrandID() == 3)
            {
                toolStrip3.Items.Remove(toolStripHotLists);
                toolStrip3.Items.Remove(toolStripDropDownButton2);
                toolStripDropDownButton1.DropDownItems.Remove(signalScanToolStripMenuItem);
                toolStripDropDownButton1.DropDownItems.Remove(stockBreakingNewsToolStripMenuItem);
            }
            else
            {
                AddHotListsToToolStrip();
                HotListID = hotlistID;
            }

            // The designer gave both grids FormID 0; they need this window's ID to read its
            // settings from SignalsManager.
            this.zFilterActiveX1.FormID = formID;
            this.zFilterActiveX1.BrazilScanDisplay = bBrazilScan;
            this.GainersLosersActiveX.FormID = formID;        
            this.GainersLosersActiveX.XSecondGainersLosersGrid = true;
            ToolStripRendering.SetToolStripStyle(new ToolStrip[] { toolStrip3, toolStrip1 });
            // A stored size of width 0 means none was saved, so a default of 1100 x 600 is used.
            if (size.Width == 0)
            {
                size = new Size(1100, 600);
            }

            SetSize = size;
            SetLocation = location;

            // Generic titles are replaced by one that matches the scan type. For example,
            // OpenNewForm passes "Top Gainers and Losers"; upper-cased, it contains "GAINERS AND
            // LOSERS", so a new list-scan window becomes "List Scan".
            string sTitle = title.ToUpper();
            if ((sTitle == "SCAN") || (sTitle.Trim() == "LIST SCAN") || (sTitle.Contains("GAINERS AND LOSERS")) || (sTitle.Contains("GAINERS & LOSERS")))
            {
                if (bBrazilScan)
                {
                    title = "Brazil List Scan";
                }
                else if (bListScan)
                {
                    title = "List Scan";
                }
                else
                {
                    title = "Top Gainers and Losers";
                }
            }

            SetTheTitle(title);
            SetListScan = bListScan;
            // A hot list is loaded only when one was requested; -1 means none.
            if (hotlistID != -1)
            {
                LoadHotList();
            }

            SignalsManager.Instance.SetFilterBrazilScan(formID, bBrazilScan);
        }

        /// <summary>
        /// Builds one menu item per saved hot list. Key 7 gives Tag "HOTLIST7", which
        /// toolStripItem_Click strips back to the number 7.
        /// </summary>
        private void AddHotListsToToolStrip()
        {
            Hotlists = NewZenronexDB.NewZenronexDBDAL.GetHotLists();
            ToolStripMenuItem hotlistItem;
            foreach (KeyValuePair<int, string> hotlist in Hotlists)
            {
                hotlistItem = new ToolStripMenuItem(hotlist.Value);
                hotlistItem.Name = "toolStripHotlist_" + hotlist.Key;
                hotlistItem.Tag = "HOTLIST" + hotlist.Key.ToString();
                hotlistItem.Click += new EventHandler(toolStripItem_Click);
                toolStripHotLists.DropDownItems.Add(hotlistItem);
            }
        }

        /// <summary>
        /// Sets the title everywhere it is shown and records it in SignalsManager so it is saved
        /// with the window's settings.
        /// </summary>
        private void SetTheTitle(string title)
        {
            SetTitle = title;
            lblTitle.Text = title;
            this.Text = title;            
            SignalsManager.Instance.SetFilterFormTitle(FormID, lblTitle.Text);
        }

        /// <summary>
        /// Starts a window drag from a single left click on the top strip or its labels and
        /// checkboxes; the strip raises no drag itself because the form has no border.
        /// </summary>
        private void toolStrip3_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
            {
                // The checkbox items are 25 pixels wide, so a press within X 25 is on the box
                // itself and is left to toggle it rather than start a drag.
                if (sender is ToolStripCheckBox)
                {
                    System.Console.WriteLine("checkbox click: " + e.X.ToString() + "," + e.Y.ToString());
                    if (e.X <= 25)
                    {
                        return;
                    }
                }
                // A maximized window is not dragged.
                if (e.Button == MouseButtons.Left && this.WindowState != FormWindowState.Maximized)
                {
                    MoveForm();
                    if (!SignalsManager.Instance.FreeUser)
                    {
                        // For paid users the title sits on toolStrip3 (moved there by SetMenus),
                        // so a press there while editing may end the edit.
                        if (toolStrip3.Equals(sender) && txtTitle.Visible == true)
                        {
                            toolStrip2_MouseClick(this.toolStrip3, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releasing mouse capture first lets the faked caption press reach Windows, which then
        /// runs its normal move loop.
        /// </summary>
        private void MoveForm()
        {
            FilterScanForm.ReleaseCapture();
            FilterScanForm.SendMessage(this.Handle, FilterScanForm.WM_NCLBUTTONDOWN, FilterScanForm.HT_CAPTION, 0);
        }

        /// <summary>
        /// For free users who are not fully enabled, closing the last window (or the only one the
        /// cobrand allows) exits the application; otherwise the window is unregistered and closed.
        /// </summary>
        private void btnCloseForm_Click(object sender, EventArgs e)
        {
            if (SignalsManager.Instance.FreeUser && !(SignalsManager.Instance.FreeFullUser))
            {
                if (SignalsManager.Instance.GetCobrandMaxForms() == 1 || GlobalValues.GetOpenFormCount() == 1)
                {
                    // Size and location are recorded before SaveAllForms so the saved state holds
                    // the current geometry.
                    SignalsManager.Instance.KillKeepAliveThread();
                    SignalsManager.Instance.SetFilterFormSizeAndLocation(FormID, this.Size, this.Location);
                    SignalsManager.Instance.AppClosing = true;
                    SignalsManager.Instance.SaveAllForms("");
                    GlobalValues.RemoveFreeForm(this, FormID, false, GlobalValues.FilterScanType);
                    Program.ExitApplication(this);
                }
                else
                {
                    GlobalValues.RemoveFreeForm(this, FormID, false, GlobalValues.FilterScanType);
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Calls nest: freeze, freeze raises the count to 2 and sends WM_SETREDRAW 0 once; unfreeze
        /// lowers it to 1 and does nothing; a second unfreeze lowers it to 0, sends WM_SETREDRAW 1
        /// and repaints all child controls.
        /// </summary>
        internal static void FreezePainting(Control ctrl, bool freeze)
        {
            // A freeze counts only if the control has a handle and is visible; otherwise the count
            // is unchanged.
            if (freeze && ctrl != null && ctrl.IsHandleCreated && ctrl.Visible)

                if (_paintFrozen++ == 0)
                    SendMessage(ctrl.Handle, WM_SETREDRAW, 0, 0);
            if (!freeze)
            {
                // An unfreeze with no freeze pending returns at once, so the count never drops
                // below 0.
                if (_paintFrozen == 0) return;
                if (--_paintFrozen == 0 && ctrl != null)
                {
                    SendMessage(ctrl.Handle, WM_SETREDRAW, 1, 0);
                    ctrl.Invalidate(true);	// true for deep invalidation
                }
            }
        }

        /// <summary>
        /// Same caption-press trick as MoveForm, for any window handle.
        /// </summary>
        private void MoveControl(IntPtr hWnd)
        {

            FilterScanForm.ReleaseCapture();
            FilterScanForm.SendMessage(hWnd, FilterScanForm.WM_NCLBUTTONDOWN, FilterScanForm.HT_CAPTION, 0);
        }

        /// <summary>
        /// Maps a direction to the Windows hit-test code for that edge or corner, so the faked
        /// border press starts the matching native resize. None or a combined value leaves -1, and
        /// nothing is sent.
        /// </summary>
        private void ResizeControl(IntPtr hWnd, ResizeDirection direction)
        {
            int value = -1;
            switch (direction)
            {
                case ResizeDirection.Left:
                    value = 10;
                    break;
                case ResizeDirection.TopLeft:
                    value = 13;
                    break;
                case ResizeDirection.Top:
                    value = 12;
                    break;
                case ResizeDirection.TopRight:
                    value = 14;
                    break;
                case ResizeDirection.Right:
                    value = 11;
                    break;
                case ResizeDirection.BottomRight:
                    value = 17;
                    break;
                case ResizeDirection.Bottom:
                    value = 15;
                    break;
                case ResizeDirection.BottomLeft:
                    value = 16;
                    break;
            }
            if (value != -1)
            {
                FilterScanForm.ReleaseCapture();
                FilterScanForm.SendMessage(hWnd, FilterScanForm.WM_NCLBUTTONDOWN, value, 0);
            }
        }

        /// <summary>
        /// Setting the direction also sets the cursor: the two-way arrow for that edge, a diagonal
        /// arrow for a corner, and the default arrow for None.
        /// </summary>
        private ResizeDirection resizeDir
        {
            get
            {
                return _resizeDir;
            }
            set
            {
                _resizeDir = value;
                switch (value)
                {
                    case ResizeDirection.Left:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case ResizeDirection.Right:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case ResizeDirection.Top:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case ResizeDirection.Bottom:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case ResizeDirection.BottomLeft:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                    case ResizeDirection.TopRight:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                    case ResizeDirection.BottomRight:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                    case ResizeDirection.TopLeft:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                    default:
                        this.Cursor = Cursors.Default;
                        break;
                }
            }
        }


        internal static event EventHandler PanelDragging;

        /// <summary>
        /// A left press inside the border band starts a resize in the direction panel2_MouseMove
        /// last recorded, if AllowResizeFlags permits it; anywhere else it drags the form when
        /// AllowMoving is set.
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Is the panel not resizing?
                if (resizeDir == ResizeDirection.None)
                {
                    // Allow it to be moved

                    if (this.AllowMoving)
                    {
                        MoveControl(this.Handle);
                    }
                }
                else if ((this.AllowResizeFlags & resizeDir) == resizeDir)
                {
                    // Is it in a valid resize direction?
                    // Turn off redrawing
                    FreezePainting(this.toolStripContainer1, true);
                    // Start form resizing
                    ResizeControl(this.Handle, resizeDir);
                    // Turn redrawing back on
                    FreezePainting(this.toolStripContainer1, false);
                }
            }
        }


        /// <summary>
        /// Sorts the cursor into a 5-pixel band along each edge, testing corners before edges. For
        /// a 1100 x 600 form, X 1097 and Y 2 is TopRight, and X 1097 and Y 300 is Right.
        /// </summary>
        private void panel2_MouseMove(object sender, MouseEventArgs e)
        {
            // This local value hides the field of the same name.
            int mouseThreshold = 5;
            int mouseVertThreshold = 5;

            // When the matching direction is not allowed, no branch assigns resizeDir, so it keeps
            // its previous value.
            if ((e.Location.X < mouseThreshold) && (e.Location.Y < mouseVertThreshold))
            {
                if ((this.AllowResizeFlags & ResizeDirection.TopLeft) == ResizeDirection.TopLeft)
                {
                    resizeDir = ResizeDirection.TopLeft;
                    return;
                }
            }
            else if ((e.Location.X < mouseThreshold) && (e.Location.Y > (this.Height - mouseVertThreshold)))
            {
                if ((this.AllowResizeFlags & ResizeDirection.BottomLeft) == ResizeDirection.BottomLeft)
                {
                    resizeDir = ResizeDirection.BottomLeft;
                    return;
                }
            }
            else if ((e.Location.X > (this.Width - mouseThreshold)) && (e.Location.Y > (this.Height - mouseVertThreshold)))
            {
                if ((this.AllowResizeFlags & ResizeDirection.BottomRight) == ResizeDirection.BottomRight)
                {
                    resizeDir = ResizeDirection.BottomRight;
                    return;
                }
            }
            else if ((e.Location.X > (this.Width - mouseThreshold)) && (e.Location.Y < mouseVertThreshold))
            {
                if ((this.AllowResizeFlags & ResizeDirection.TopRight) == ResizeDirection.TopRight)
                {
                    resizeDir = ResizeDirection.TopRight;
                    return;
                }
            }
            else if (e.Location.X < mouseThreshold)
            {
                if ((this.AllowResizeFlags & ResizeDirection.Left) == ResizeDirection.Left)
                {
                    resizeDir = ResizeDirection.Left;
                    return;
                }
            }
            else if (e.Location.X > (this.Width - mouseThreshold))
            {
                if ((this.AllowResizeFlags & ResizeDirection.Right) == ResizeDirection.Right)
                {
                    resizeDir = ResizeDirection.Right;
                    return;
                }
            }
            else if (e.Location.Y < mouseVertThreshold)
            {
                if ((this.AllowResizeFlags & ResizeDirection.Top) == ResizeDirection.Top)
                {
                    resizeDir = ResizeDirection.Top;
                    return;
                }
            }
            else if (e.Location.Y > (this.Height - mouseVertThreshold))
            {
                if ((this.AllowResizeFlags & ResizeDirection.Bottom) == ResizeDirection.Bottom)
                {
                    resizeDir = ResizeDirection.Bottom;
                    return;
                }
            }
            else
            {
                // Only a point outside every band resets the direction and the cursor.
                resizeDir = ResizeDirection.None;
            }
        }

        /// <summary>
        /// Opens a signal-scan window. If GlobalValues allows another window, it opens beside this
        /// one, offset by 100 pixels; otherwise it takes this window's place and this one closes.
        /// </summary>
        private void signalScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SignalsManager.Instance.FreeUser && !(SignalsManager.Instance.FreeFullUser) && SignalsManager.Instance.GetCobrandID() == 3)
            {
                return;
            }
            if (GlobalValues.ShouldOpenNewForm())
            {
                int ConfigID = SignalsManager.Instance.AddNewSignalsConfig();
                Form1 form = new Form1(ConfigID, true, false);
                form.SendConfigOnLoad = true;
                form.SetSize = this.Size;
                form.SetLocation = this.Location;
                form.SetLocation.X += 100;
                form.SetLocation.Y += 100;
                GlobalValues.AddFreeForm(form, ConfigID, GlobalValues.SignalScanType);
                SignalsManager.Instance.SetConfigShowSignalScan(true);
                form.Show();
            }
            else
            {
                // Replacing this window stops its filter scan first, and AllowConnect is set so
                // the new window can connect.
                SignalsManager.Instance.StopFilterScan(FormID);
                SignalsManager.Instance.AllowConnect = true;
                int ConfigID = -1;
                // With a one-window cobrand, the first signal config is reused instead of creating
                // another.
                if (SignalsManager.Instance.GetCobrandMaxForms() == 1)
                {
                    ConfigID = SignalsManager.Instance.GetFirstSignalConfig();
                }
                else
                {
                    ConfigID = SignalsManager.Instance.AddNewSignalsConfig();
                }
                
                Form1 form = new Form1(ConfigID, true, false);
                form.SetSize = this.Size;
                form.SetLocation = this.Location;
                form.SendConfigOnLoad = true;
                form.SetTitle = SignalsManager.Instance.GetFormTitle(ConfigID);
                GlobalValues.AddFreeForm(form, ConfigID, GlobalValues.SignalScanType);
                form.Show();
                // The new window is registered and shown before this one is unregistered and
                // closed.
                GlobalValues.RemoveFreeForm(this, this.FormID, true, GlobalValues.FilterScanType);
                SignalsManager.Instance.SetConfigShowSignalScan(true);
                this.Close();
            }
        }

        /// <summary>
        /// Swaps the title label for the text box with all text selected; SaveTitle swaps back.
        /// </summary>
        private void lblTitle_Click(object sender, EventArgs e)
        {
            txtTitle.Text = lblTitle.Text;
            lblTitle.Visible = false;
            txtTitle.Visible = true;
            txtTitle.Focus();
            txtTitle.SelectionLength = txtTitle.Text.Length;
            txtTitle.Select(0, txtTitle.Text.Length);
        }

        private void txtTitle_Leave(object sender, EventArgs e)
        {
            SaveTitle();
        }

        private void txtTitle_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SaveTitle();
            }
        }

        /// <summary>
        /// An empty or blank title reverts to "Filter Scan". Unlike SetTheTitle, this leaves the
        /// SetTitle field unchanged.
        /// </summary>
        private void SaveTitle()
        {
            if (txtTitle.Text.Trim() == "")
            {
                txtTitle.Text = "Filter Scan";
            }

            lblTitle.Text = txtTitle.Text;
            this.Text = txtTitle.Text;
            lblTitle.Visible = true;
            txtTitle.Visible = false;
            SignalsManager.Instance.SetFilterFormTitle(FormID, lblTitle.Text);
        }

        /// <summary>
        /// The title's strip depends on the user type: toolStrip3 for paid users (moved by
        /// SetMenus) and toolStrip1 for free users. A click in its left half toggles title editing;
        /// on a 1390-pixel strip that means X up to 695.
        /// </summary>
        private void toolStrip2_MouseClick(object sender, MouseEventArgs e)
        {
            if ((!(SignalsManager.Instance.FreeUser) && sender.Equals(this.toolStrip3)) ||
                (SignalsManager.Instance.FreeUser && sender.Equals(this.toolStrip1)))
            {
                if (e.X <= ((ToolStrip)sender).Size.Width / 2)
                {
                    if (lblTitle.Visible)
                    {
                        lblTitle_Click(null, null);
                    }
                    else
                    {
                        txtTitle_Leave(this.txtTitle, null);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the state stored by the constructor, then connects. Loading stays true while
        /// SetTopGainersLosers sets the checkboxes, so their CheckedChanged events store settings
        /// without restarting the scan; the single Connect2FilterServer call comes after.
        /// </summary>
        private void FilterScanForm_Load(object sender, EventArgs e)
        {
            // The banner image is downloaded to the temp folder and loaded from there; a failed
            // download or load is ignored, leaving the banner blank.
            if (SignalsManager.Instance.FreeUser && CobrandData.ShowBanner)
            {
                WebClient cln = new WebClient();
                try
                {
                    if (CobrandData.ProgramImage != "")
                    {
                        cln.DownloadFile("http://www.vendor.example/images/banners/" + CobrandData.ProgramImage, Path.Combine(Path.GetTempPath(), "programPic.gif"));
                    }
                }
                catch { }
                try
                {
                    if (CobrandData.ProgramImage != "")
                    {
                        pictureBox2.Image = new Bitmap(Path.Combine(Path.GetTempPath(), "programPic.gif"));
                    }
                }
                catch { }
                madToolStripMenuItem.Text = string.Format("{0} Settings...", CobrandData.ProgramName);
                // Without a program image, the banner row is hidden and given zero height.
                if (CobrandData.ProgramImage == "")
                {
                    pictureBox2.Visible = false;
                    this.tableLayoutPanel1.RowStyles[0].Height = 0;
                }
            }

            SetMenus(SignalsManager.Instance.FreeUser);
            if (SignalsManager.Instance.FreeUser)
            {
                lblVersion.Text = string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }
            else
            {
                lblVersion.Text = "";
            }

            this.Loading = true;
            if (SetSize.Width != 0)
            {
                this.Size = SetSize;
            }
            this.Location = SetLocation;
            if (SetTitle.Length > 0)
            {
                SetTheTitle(SetTitle);
            }
            SignalsManager.Instance.SetFilterFormGainersLosers(FormID, !SetListScan);
            // The side banner panel is shown only to free users with a banner enabled.
            if (!SignalsManager.Instance.FreeUser || !CobrandData.ShowBanner)
            {
                splitContainer1.Panel2Collapsed = true;
            }
            
            // Reset before SetTopGainersLosers, which stops the scan and reloads the
            // gainers-and-losers settings.
            SignalsManager.Instance.ResetFilterSendConfig(FormID);
            SetTopGainersLosers(!SetListScan);

            if (!(SignalsManager.Instance.FreeUser))
            {
                splitContainer1.Panel2Collapsed = true;
            }
            Loading = false;
            // The double-click handlers are attached after connecting, so they cover both grids
            // from then on.
            SignalsManager.Instance.Connect2FilterServer(FormID);
            zFilterActiveX1.OnDGVDoubleClick += new SignalActiveX.ZFilterActiveX.OnDGVDoubleClickHandler(filterScanX1_DblClick);
            GainersLosersActiveX.OnDGVDoubleClick += new SignalActiveX.ZFilterActiveX.OnDGVDoubleClickHandler(filterScanX1_DblClick);
        }

        /// <summary>
        /// For paid users with the matching permission, a double-clicked row's symbol is passed to
        /// the main form's DoubleClickAction.
        /// </summary>
        private void filterScanX1_DblClick(object sender, DGVEventArgs e)
        {
            if (!SignalsManager.Instance.FreeUser)
            {
                if (Zenronex.ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.DisplayBalanceSheetSettings))
                {
                    ((StartupForm)(Program.AppContext.MainForm)).DoubleClickAction(e.Symbol);
                }
            }
        }

        private void txtTitle_Click(object sender, EventArgs e)
        {

        }

        private void toolStripBtn_Resize_Click(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                toolStripBtn_Resize.ToolTipText = "Maximize";
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
                toolStripBtn_Resize.ToolTipText = "Restore";
            }
        }

        private void toolStripBtnMinimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Toggles between normal and maximized; a minimized window is left as it is.
        /// </summary>
        private void toolStrip1_DoubleClick(object sender, EventArgs e)
        {
            Console.WriteLine("Double Click");
            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
            }
        }

        private void chkIncludeNYSE_CheckedChanged(object sender, EventArgs e)
        {
            SendGainersLosers();
        }

        /// <summary>
        /// Switches the window between gainers-and-losers mode (bShow true) and list-scan mode. The
        /// scan is stopped first, the filter controls and second grid are shown or hidden, and in
        /// gainers-and-losers mode the stored filter values are loaded into the controls.
        /// </summary>
        private void SetTopGainersLosers(bool bShow)
        {
            SignalsManager.Instance.StopFilterScan(FormID);
            if (bShow == true)
            {
                // A paid user without an exchange permission gets that checkbox disabled and
                // cleared; free users keep both.
                if (!Zenronex.ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.NASDAQGainersLosers) && !Zenronex.ZenronexUser.Instance.FreeUser)
                {
                    this.chkIncludeNASDAQ.Enabled = false;
                    this.chkIncludeNASDAQ.Checked = false;
                }
                if (!Zenronex.ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.NYSEGainersLosers) && !Zenronex.ZenronexUser.Instance.FreeUser)
                {
                    this.chkIncludeNYSE.Enabled = false;
                    this.chkIncludeNYSE.Checked = false;
                }
            }
            this.chkIncludeNASDAQ.Visible = bShow;
            this.chkIncludeNYSE.Visible = bShow;
            this.lblIncludeNYSE.Visible = bShow;
            this.chkStayOnTop.Visible = bShow;
            this.txtMinLastPrice.Visible = bShow;
            this.txtMinVolume.Visible = bShow;
            this.lblMinLastPrice.Visible = bShow;
            this.lblMinVolume.Visible = bShow;
            this.lblStayOnTop.Visible = bShow;
            this.lblIncludeNasdaq.Visible = bShow;
            // Stay-on-top is reset on every mode switch, so a window never stays topmost across
            // one.
            TopMost = false;
            chkStayOnTop.Checked = false;
            // With more than 2 windows allowed, both menu entries stay and their text shows which
            // one opens a new window. The doubled ampersand shows as a single "&" in WinForms
            // menus. With fewer windows, only the entry for the other mode is shown.
            if (SignalActiveX.Data.CobrandData.MaxFormsAllowed > 2)
            {
                if (bShow == true)
                {
                    this.gainersLosersToolStripMenuItem.Text = "New Gainers && Losers...";
                    this.listScanToolStripMenuItem.Text = "List Scan";
                }
                else
                {
                    this.gainersLosersToolStripMenuItem.Text = "Gainers && Losers";
                    this.listScanToolStripMenuItem.Text = "New List Scan...";
                }
            }
            else
            {
                this.gainersLosersToolStripMenuItem.Visible = !bShow;
                this.listScanToolStripMenuItem.Visible = bShow;
            }

            if (SignalsManager.Instance.FreeUser)
            {
                this.scanSettingsToolStripMenuItem.Visible = !bShow;
            }

            splitContainerFilterScans.Panel2Collapsed = !bShow;
            if (bShow == true)
            {
                this.GainersLosersActiveX.XSecondGainersLosersGrid = true;
                // Blank boxes count as 0. These values are passed by reference as defaults, and
                // GetGainersLosersSettings may replace them with the window's stored settings.
                int MinVolume = System.Convert.ToInt32(this.txtMinVolume.Text == "" ? "0" : this.txtMinVolume.Text);
                double MinLastPrice = System.Convert.ToDouble(this.txtMinLastPrice.Text == "" ? "0" : this.txtMinLastPrice.Text);
                bool IncludeNYSE = this.chkIncludeNYSE.Checked;
                bool IncludeNasdaq = this.chkIncludeNASDAQ.Checked;
                SignalsManager.Instance.GetGainersLosersSettings(FormID, ref IncludeNYSE,
                    ref IncludeNasdaq, ref MinVolume, ref MinLastPrice);
                this.txtMinVolume.Text = MinVolume.ToString();
                this.txtMinLastPrice.Text = MinLastPrice.ToString();
                // Only enabled checkboxes take the stored value, so an exchange the user lacks
                // permission for stays unchecked.
                if (this.chkIncludeNYSE.Enabled)
                {
                    this.chkIncludeNYSE.Checked = IncludeNYSE;
                }
                if (this.chkIncludeNASDAQ.Enabled)
                {
                    this.chkIncludeNASDAQ.Checked = IncludeNasdaq;
                }
            }
            SignalsManager.Instance.SetFilterFormGainersLosers(FormID, bShow);
        }

        private void gainersLosersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenNewForm(true, -1);
        }

        private void listScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenNewForm(false, -1);
        }

        /// <summary>
        /// Also wired to txtMinLastPrice. It accepts digits, backspace (8) and, in the price box
        /// only, '.'. Enter submits the filters and moves focus to the grid. Other keys are
        /// rejected, except that in the price box, when it is empty, it is filled with "0" and the
        /// key passes.
        /// </summary>
        private void txtMinVolume_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || (e.KeyChar == '.' && sender != this.txtMinVolume) || e.KeyChar == 8)
            {
                return;
            }
            if (e.KeyChar == 13 || e.KeyChar == '\r')
            {
                e.Handled = true;
                SendGainersLosers();                
                zFilterActiveX1.Focus();
                return;
            }
            else if (sender != this.txtMinVolume && this.txtMinLastPrice.Text.Trim() == "")
            {
                this.txtMinLastPrice.Text = "0";
                return;
            }
            e.Handled = true;
        }

        private void txtMinLastPrice_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Accepts digits, '.' and backspace; Enter submits the filters and focuses the grid. Other
        /// keys are rejected, and an empty box is first set to "0".
        /// </summary>
        private void txtMinLastPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == '.' && (!this.txtMinLastPrice.Text.Contains("."))) || 
                char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == 8)
            {
                return;
            }
            if (e.KeyChar == 13 || e.KeyChar == '\r')
            {
                e.Handled = true;
                SendGainersLosers();
                zFilterActiveX1.Focus();
                return;
            }
            else if (this.txtMinLastPrice.Text.Trim() == "")
            {
                this.txtMinLastPrice.Text = "0";
            }
            e.Handled = true;
        }

        private void txtMinVolume_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Stores the current filter values for this window; blank boxes become 0. After loading,
        /// the scan is also stopped and reconnected so the server applies the new filters.
        /// </summary>
        private void SendGainersLosers()
        {
            SignalsManager.Instance.SetGainersLosersSettings(FormID, this.chkIncludeNYSE.Checked,
              this.chkIncludeNASDAQ.Checked, System.Convert.ToInt32(this.txtMinVolume.Text.Trim() == "" ? "0" : this.txtMinVolume.Text),
              System.Convert.ToDouble(this.txtMinLastPrice.Text.Trim() == "" ? "0" : this.txtMinLastPrice.Text));
            if (!(Loading))
            {
                SignalsManager.Instance.StopFilterScan(FormID);
                SignalsManager.Instance.Connect2FilterServer(FormID);
            }
        }

        private void chkStayOnTop_Click(object sender, EventArgs e)
        {
            this.TopMost = this.chkStayOnTop.Checked;
        }

        private void zenronexSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SignalsManager.Instance.ChangeZenronexSettings(true, this);
        }

        private void videoTutorialToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void liveChatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://server.iad.liveperson.net/hc/YOUR_SITE_ID/?cmd=file&file=visitorWantsToChat&site=YOUR_SITE_ID&byhref=1&imageUrl=http://server.iad.liveperson.net/hcp/Gallery/ChatButton-Gallery/English/Small/1c");
        }

        private void contactUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/contact-us.cfm");
        }

        /// <summary>
        /// Same open-or-replace flow as the signal scan item. The menu item's Tag must be a key of
        /// Consts.SampleScanTypes, which chooses the preset scan.
        /// </summary>
        private void sampleScanMenu_Click(object sender, EventArgs e)
        {
            if (SignalsManager.Instance.FreeUser && !(SignalsManager.Instance.FreeFullUser) && SignalsManager.Instance.GetCobrandID() == 3)
            {
                return;
            }
            if (GlobalValues.ShouldOpenNewForm())
            {
                int ConfigID = SignalsManager.Instance.AddNewSignalsConfig();
                Form1 form = new Form1(ConfigID, true, false);
                form.SendConfigOnLoad = true;
                form.SetSize = this.Size;
                form.SetLocation = this.Location;
                form.SetLocation.X += 100;
                form.SetLocation.Y += 100;
                GlobalValues.AddFreeForm(form, ConfigID, GlobalValues.SignalScanType);
                form.SampleScanType = Consts.SampleScanTypes[((ToolStripMenuItem)sender).Tag.ToString()];
                form.Show();
            }
            else
            {
                SignalsManager.Instance.StopFilterScan(FormID);
                SignalsManager.Instance.AllowConnect = true;
                int ConfigID = -1;
                if (SignalsManager.Instance.GetCobrandMaxForms() == 1)
                {
                    ConfigID = SignalsManager.Instance.GetFirstSignalConfig();
                }
                else
                {
                    ConfigID = SignalsManager.Instance.AddNewSignalsConfig();
                }
                
                Form1 form = new Form1(ConfigID, true, false);
                form.SetSize = this.Size;
                form.SetLocation = this.Location;
                form.SendConfigOnLoad = true;
                form.SetTitle = SignalsManager.Instance.GetFormTitle(ConfigID);
                GlobalValues.AddFreeForm(form, ConfigID, GlobalValues.SignalScanType);
                form.SampleScanType = Consts.SampleScanTypes[((ToolStripMenuItem)sender).Tag.ToString()];
                form.Show();
                GlobalValues.RemoveFreeForm(this, this.FormID, true, GlobalValues.FilterScanType);
                this.Close();
            }
        }

        private void stockBreakingNewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SignalsManager.Instance.FreeUser && !(SignalsManager.Instance.FreeFullUser) && SignalsManager.Instance.GetCobrandID() == 3)
            {
                return;
            }
            Console.WriteLine("Clicked stocks moving breaking news");
            if (GlobalValues.ShouldOpenNewForm())
            {
                int ConfigID = SignalsManager.Instance.AddNewSignalsConfig();
                // Unlike the other scan items, this creates the Form1 with its second argument
                // false and sets the breaking-news preset. Both "Stocks Moving On Breaking News"
                // items are wired here.
                Form1 form = new Form1(ConfigID, false, false);
                form.SendConfigOnLoad = true;
                form.SetSize = this.Size;
                form.SetLocation = this.Location;
                form.SetLocation.X += 100;
                form.SetLocation.Y += 100;
                GlobalValues.AddFreeForm(form, ConfigID, GlobalValues.SignalScanType);
                form.SampleScanType = SignalsManager.SampleScans.BreakingNews;
                form.Show();
            }
            else
            {
                SignalsManager.Instance.StopFilterScan(FormID);
                SignalsManager.Instance.AllowConnect = true;
                int ConfigID = -1;
                if (SignalsManager.Instance.GetCobrandMaxForms() == 1)
                {
                    ConfigID = SignalsManager.Instance.GetFirstSignalConfig();
                }
                else
                {
                    ConfigID = SignalsManager.Instance.AddNewSignalsConfig();
                }
                Form1 form = new Form1(ConfigID, false, false);
                form.SetSize = this.Size;
                form.SetLocation = this.Location;
                form.SendConfigOnLoad = true;
                form.SetTitle = SignalsManager.Instance.GetFormTitle(ConfigID);
                GlobalValues.AddFreeForm(form, ConfigID, GlobalValues.SignalScanType);
                form.SampleScanType = SignalsManager.SampleScans.BreakingNews;
                form.Show();
                GlobalValues.RemoveFreeForm(this, this.FormID, true, GlobalValues.FilterScanType);
                this.Close();
            }
        }

        /// <summary>
        /// Free users get the full menus. Paid users lose them and the bottom strip, so the title
        /// label and text box move into toolStrip3 at positions 3 and 4, with fonts and buttons
        /// shrunk to fit a strip at most 16 pixels high.
        /// </summary>
        private void SetMenus(bool bFree)
        {
            toolStripDropDownButton1.Visible = bFree;
            toolStripDropDownButton2.Visible = bFree;
            this.madToolStripMenuItem.Visible = bFree;
            this.toolStripHotLists.Visible = bFree;
            if (!(bFree))
            {
                this.btnCloseFreeMultiForms.Visible = false;

                this.toolStrip1.Items.Remove(this.lblTitle);
                this.toolStrip1.Items.Remove(this.txtTitle);
                this.toolStrip1.Visible = false;
                this.toolStripDropDownButton2.Visible = false;
                this.toolStripDropDownButton4.Visible = false;
                this.toolStripDropDownButton3.Visible = false;
                this.toolStripDropDownButton1.Visible = false;
                this.lblTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
                this.txtTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
                this.chkIncludeNASDAQ.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.chkIncludeNYSE.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.lblIncludeNYSE.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.lblIncludeNasdaq.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.lblStayOnTop.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.lblMinLastPrice.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.lblMinVolume.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.txtMinLastPrice.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.txtMinVolume.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.txtMinVolume.Height = 14;
                this.txtMinLastPrice.Height = 14;
                this.chkStayOnTop.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular);
                this.chkStayOnTop.CheckBoxControl.MaximumSize = new Size(0, 14);
                this.chkIncludeNYSE.CheckBoxControl.MaximumSize = new Size(0, 14);
                this.chkIncludeNASDAQ.CheckBoxControl.MaximumSize = new Size(0, 14);
                this.toolStripBtn_Resize.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
                this.toolStripBtnMinimize.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
                this.btnCloseForm.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
                this.toolStripBtn_Resize.AutoSize = false;
                this.toolStripBtnMinimize.AutoSize = false;
                this.btnCloseForm.AutoSize = false;
                this.toolStripBtn_Resize.Size = new Size(16, 14);
                this.toolStripBtnMinimize.Size = new Size(16, 14);
                this.btnCloseForm.Size = new Size(16, 14);

                this.toolStrip3.Items.Insert(3, this.lblTitle);
                this.toolStrip3.Items.Insert(4, this.txtTitle);
                this.toolStrip3.MaximumSize = new Size(0,16);
            }
            else
            {
                SignalsManager.Instance.AddVideoMenuOptions(videoTutorialToolStripMenuItem);
                // When the cobrand allows several windows, the plain close button gives way to a
                // dropdown offering to close this window or the whole application.
                if (SignalsManager.Instance.GetCobrandMaxForms() > 1)
                {
                    this.btnCloseForm.Visible = false;
                    this.btnCloseFreeMultiForms.Visible = true;
                }
                else
                {
                    this.btnCloseForm.Visible = true;
                    this.btnCloseFreeMultiForms.Visible = false;
                }
            }            
        }

        private void FilterScanForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            IntPtr handle = Program.GetCurrentProcess();
            Program.SetProcessWorkingSetSize(handle, -1, -1);
        }

        private void scanSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.zFilterActiveX1.SetScanConfig();
        }

        /// <summary>
        /// The banner timer is stopped and released before closing; a paid user's window is also
        /// removed from the main form's filter-scan list.
        /// </summary>
        private void FilterScanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerImageChanger.Enabled = false;
            timerImageChanger.Dispose();
            timerImageChanger = null;
            if (!(SignalsManager.Instance.FreeUser))
            {
                ((StartupForm)(Program.AppContext.MainForm)).RemoveFilterScan(FormID);
            }
        }

        /// <summary>
        /// Banner activity 2 opens the custom signal request dialog modally; any other value opens
        /// the vendor site in the browser.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            switch (CobrandData.BannerImgs[_lastDisplayedBannerIndex].BannerActivity)
            {
                case 2: 
                    CustomSignalRequestForm form= new CustomSignalRequestForm();
                    form.ShowDialog(this);
                    break;
                default:
                    System.Diagnostics.Process.Start("http://www.vendor.example");
                    break;
            }
        }

        /// <summary>
        /// Opens the cobrand logo address from SignalsManager in the default browser; on hover,
        /// free users see that address as a tooltip.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(SignalsManager.Instance.GetCobrandLogoURL());
        }

        private void pictureBox2_MouseHover(object sender, EventArgs e)
        {
            if (SignalsManager.Instance.FreeUser)
            {
                this.toolTip1.SetToolTip(this.pictureBox2, SignalsManager.Instance.GetCobrandLogoURL());
            }
        }

        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
        }

        private void FilterScanForm_Paint(object sender, PaintEventArgs e)
        {
        }

        private void toolStripContainer1_Paint(object sender, PaintEventArgs e)
        {
            // The rectangle spans the whole form, and the 90-degree gradient runs from silver at
            // the top to black at the bottom.
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            System.Drawing.Drawing2D.LinearGradientBrush lgb =
                new System.Drawing.Drawing2D.LinearGradientBrush(rect,
                Color.Silver, Color.Black, 90F);
            e.Graphics.FillRectangle(lgb, rect);
        }

        /// <summary>
        /// Routes tagged menu items. Every "HOTLISTn" tag becomes one "HOTLIST" case, where the
        /// number is read back from the full tag. Untagged or unknown tags do nothing.
        /// </summary>
        private void toolStripItem_Click(object sender, EventArgs e)
        {
            string tag = ((ToolStripItem)sender).Tag.ToString();
            if (tag.StartsWith("HOTLIST"))
            {
                tag = "HOTLIST";
            }
            switch (tag)
            {
                // Closing the last registered window exits the application unless the user is a
                // fully enabled free user.
                case "CLOSEWINDOW": GlobalValues.RemoveFreeForm(this, this.FormID, false, GlobalValues.FilterScanType);
                    if (GlobalValues.GetOpenFormCount() == 0 && !SignalsManager.Instance.FreeFullUser)
                    {
                        Program.ExitApplication(this);
                    }
                    else
                    {
                        this.Close();
                    }
                    break;
                // Sizes and locations are saved, and AppClosing set, before forms are saved and
                // the application exits.
                case "CLOSEAPP": GlobalValues.SaveAllFormsSizeAndLocation();
                    SignalsManager.Instance.AppClosing = true;
                    SignalsManager.Instance.SaveAllForms("");
                    Program.ExitApplication(this);
                    break;
                case "HOTLIST":
                    {
                        // Text after "HOTLIST" is the ID: "HOTLIST7" gives 7. A non-numeric tail
                        // would make Convert.ToInt32 throw.
                        string hlID = ((ToolStripItem)sender).Tag.ToString();
                        int ind = hlID.IndexOf("HOTLIST");
                        hlID = hlID.Substring(ind + ("HOTLIST").Length);
                        this.HotListID = System.Convert.ToInt32(hlID);
                        // A list-scan window loads the hot list itself; a gainers-and-losers
                        // window opens a list-scan window for it.
                        if (this.SetListScan)
                        {
                            LoadHotList();
                        }
                        else
                        {
                            OpenNewForm(false, this.HotListID);
                        }                        
                        break;
                    }
                case "USERSMANUAL":
                    {
                        System.Diagnostics.Process.Start("http://www.vendor.example/download/GettingStartedImages/gettingstarted.htm");
                        break;
                    }
                default: break;
            }
        }

        /// <summary>
        /// HotListID must be a key of Hotlists; the window takes the list's name as its title and
        /// the main grid loads the list.
        /// </summary>
        private void LoadHotList()
        {
            this.SetTheTitle(this.Hotlists[this.HotListID]);
            this.zFilterActiveX1.LoadHotlist(this.HotListID);
        }

        /// <summary>
        /// A new window gets the opposite scan flag: bGainersLosers true creates a window with list
        /// scan false. Free users get the open-beside-or-replace flow. Paid users always get a
        /// list-scan window with no hot list, using the stored size, location and title of a new
        /// filter config, and it is added to the main form's FilterScanList.
        /// </summary>
        private void OpenNewForm(bool bGainersLosers, int iHotList)
        {
            if (SignalsManager.Instance.FreeUser)
            {
                if (GlobalValues.ShouldOpenNewForm())
                {
                    Point pLocation = this.Location;
                    pLocation.X += 100;
                    pLocation.Y += 100;
                    int filterID = SignalsManager.Instance.AddNewFilterConfig(false);
                    FilterScanForm form = new FilterScanForm(filterID, this.Size, pLocation, this.Text, !bGainersLosers, iHotList, false);
                    form.Show();
                    GlobalValues.AddFreeForm(form, filterID, GlobalValues.FilterScanType);
                }
                else
                {
                    // Replacing reuses this window's FormID, so the new window keeps the same
                    // stored settings; this window is unregistered and its scan stopped first.
                    GlobalValues.RemoveFreeForm(this, this.FormID, true, GlobalValues.FilterScanType);
                    SignalsManager.Instance.StopFilterScan(this.FormID);
                    FilterScanForm form = new FilterScanForm(this.FormID, this.Size, this.Location, this.Text, !bGainersLosers, iHotList, false);
                    GlobalValues.AddFreeForm(form, this.FormID, GlobalValues.FilterScanType);
                    form.Show();
                    this.Close();
                }
            }
            else
            {
                int filterID = SignalsManager.Instance.AddNewFilterConfig(false);
                FilterScanForm form = new FilterScanForm(filterID, SignalsManager.Instance.GetFilterFormSize(filterID),
                    SignalsManager.Instance.GetFilterFormLocation(filterID), SignalsManager.Instance.GetFilterFormTitle(filterID), true,
                -1, false);

            ((StartupForm)(Program.AppContext.MainForm)).FilterScanList.Add(filterID, form);
             form.Show();
            }
        }

        private void zFilterActiveX1_OnToolbarItemSelect(object sender, EventArgs e)
        {
            toolStripItem_Click(sender, e);
        }

        /// <summary>
        /// Advances the banner index every 30 seconds with wrap-around: with 3 banners it goes 0,
        /// 1, 2, 0. The timer is off while the tick runs. With one banner or none it returns
        /// without turning the timer back on, so rotation stops for good.
        /// </summary>
        private void timerImageChanger_Tick(object sender, EventArgs e)
        {

            timerImageChanger.Enabled = false;
            if (CobrandData.BannerImgs.Count <= 1)
            {
                return;
            }

                try
                {
                    if (_lastDisplayedBannerIndex == CobrandData.BannerImgs.Count - 1)
                    {
                        _lastDisplayedBannerIndex = 0;
                    }
                    else
                    {
                        _lastDisplayedBannerIndex++;
                    }
                    _lastDisplayedBannerID = CobrandData.BannerImgs[_lastDisplayedBannerIndex].BannerID;
                }
                catch { }

                timerImageChanger.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Form layout. The form has no border and relies on the handlers wired here: mouse events
        /// on toolStripContainer1, whose 5-pixel padding is the resize band, and on the labels and
        /// checkboxes of toolStrip3, which drag the form. Both filter boxes use
        /// txtMinVolume_KeyPress, both exchange checkboxes use chkIncludeNYSE_CheckedChanged, and
        /// the banner timer starts enabled with a 30-second interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterScanForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lblTitle = new System.Windows.Forms.ToolStripLabel();
            this.txtTitle = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.lblVersion = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainerFilterScans = new System.Windows.Forms.SplitContainer();
            this.zFilterActiveX1 = new SignalActiveX.ZFilterActiveX();
            this.GainersLosersActiveX = new SignalActiveX.ZFilterActiveX();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.Label();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnCloseFreeMultiForms = new System.Windows.Forms.ToolStripDropDownButton();
            this.closeThisWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeTheApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCloseForm = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.signalScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gainersLosersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stockBreakingNewsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripBtn_Resize = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnMinimize = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.recentIPOsOnTheMoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.prePostActiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.earningsActionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.weakStocksMovingLowerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.strongStocksMovingHigherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cheapStocksOnTheRiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cheapStocksFallingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.daysSinceLast52WeekHighToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gapUpAndMakingNewLowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gapDownAndMakingNewHighsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradedAndMakingNewHIghsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fDAAndMakingBigMoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeBidsAndLargeOffersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripHotLists = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.scanSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.madToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.liveChatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoTutorialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usersManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.chkIncludeNYSE = new SignalActiveX.ToolStripCheckBox();
            this.lblIncludeNYSE = new System.Windows.Forms.ToolStripLabel();
            this.chkIncludeNASDAQ = new SignalActiveX.ToolStripCheckBox();
            this.lblIncludeNasdaq = new System.Windows.Forms.ToolStripLabel();
            this.lblMinVolume = new System.Windows.Forms.ToolStripLabel();
            this.txtMinVolume = new System.Windows.Forms.ToolStripTextBox();
            this.lblMinLastPrice = new System.Windows.Forms.ToolStripLabel();
            this.txtMinLastPrice = new System.Windows.Forms.ToolStripTextBox();
            this.chkStayOnTop = new SignalActiveX.ToolStripCheckBox();
            this.betaLabel = new System.Windows.Forms.ToolStripLabel();
            this.lblStayOnTop = new System.Windows.Forms.ToolStripLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timerImageChanger = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainerFilterScans.Panel1.SuspendLayout();
            this.splitContainerFilterScans.Panel2.SuspendLayout();
            this.splitContainerFilterScans.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.BottomToolStripPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseClick);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1390, 435);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.toolStripContainer1.Size = new System.Drawing.Size(1400, 490);
            this.toolStripContainer1.TabIndex = 9;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.BackgroundImage = SignalDemoCS.Properties.Resources.Tb_default;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip3);
            this.toolStripContainer1.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripContainer1_Paint);
            this.toolStripContainer1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseMove);
            this.toolStripContainer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblTitle,
            this.txtTitle,
            this.toolStripLabel4,
            this.lblVersion});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1390, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseClick);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(78, 22);
            this.lblTitle.Text = "Filter Scan";
            this.lblTitle.Click += new System.EventHandler(this.lblTitle_Click);
            // 
            // txtTitle
            // 
            this.txtTitle.BackColor = System.Drawing.Color.Black;
            this.txtTitle.ForeColor = System.Drawing.Color.White;
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(300, 25);
            this.txtTitle.Visible = false;
            this.txtTitle.Leave += new System.EventHandler(this.txtTitle_Leave);
            this.txtTitle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtTitle_KeyUp);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel4.Image = SignalDemoCS.Properties.Resources.Resize;
            this.toolStripLabel4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel4.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(15, 22);
            this.toolStripLabel4.Text = "toolStripLabel2";
            // 
            // lblVersion
            // 
            this.lblVersion.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(46, 22);
            this.lblVersion.Text = "Version";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainerFilterScans);
            this.splitContainer1.Panel1MinSize = 1;
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(1390, 435);
            this.splitContainer1.SplitterDistance = 1069;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 15;
            // 
            // splitContainerFilterScans
            // 
            this.splitContainerFilterScans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerFilterScans.IsSplitterFixed = true;
            this.splitContainerFilterScans.Location = new System.Drawing.Point(0, 0);
            this.splitContainerFilterScans.Name = "splitContainerFilterScans";
            this.splitContainerFilterScans.Panel1.Controls.Add(this.zFilterActiveX1);
            this.splitContainerFilterScans.Panel1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.splitContainerFilterScans.Panel2.Controls.Add(this.GainersLosersActiveX);
            this.splitContainerFilterScans.Panel2.Padding = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.splitContainerFilterScans.Size = new System.Drawing.Size(1069, 435);
            this.splitContainerFilterScans.SplitterDistance = 533;
            this.splitContainerFilterScans.SplitterWidth = 5;
            this.splitContainerFilterScans.TabIndex = 4;
            // 
            // zFilterActiveX1
            // 
            this.zFilterActiveX1.AutoSize = true;
            this.zFilterActiveX1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.zFilterActiveX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zFilterActiveX1.FormID = 0;
            this.zFilterActiveX1.Location = new System.Drawing.Point(3, 3);
            this.zFilterActiveX1.Name = "zFilterActiveX1";
            this.zFilterActiveX1.Size = new System.Drawing.Size(530, 429);
            this.zFilterActiveX1.TabIndex = 4;
            this.zFilterActiveX1.XAsynThread = true;
            this.zFilterActiveX1.XAutoRefresh = true;
            this.zFilterActiveX1.XSecondGainersLosersGrid = false;
            this.zFilterActiveX1.XSettingsUrl = "Settings\\_filterXC.htm";
            this.zFilterActiveX1.XTimerInterval = 1000;
            this.zFilterActiveX1.OnToolbarItemSelect += new SignalActiveX.ZSignalActiveX.OnTBItemSelectHandler(this.zFilterActiveX1_OnToolbarItemSelect);
            // 
            // GainersLosersActiveX
            // 
            this.GainersLosersActiveX.AutoSize = true;
            this.GainersLosersActiveX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.GainersLosersActiveX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GainersLosersActiveX.FormID = 0;
            this.GainersLosersActiveX.Location = new System.Drawing.Point(0, 3);
            this.GainersLosersActiveX.Name = "GainersLosersActiveX";
            this.GainersLosersActiveX.Size = new System.Drawing.Size(528, 429);
            this.GainersLosersActiveX.TabIndex = 0;
            this.GainersLosersActiveX.XAsynThread = true;
            this.GainersLosersActiveX.XMenuAutoRefresh = false;
            this.GainersLosersActiveX.XMenuScanSettings = false;
            this.GainersLosersActiveX.XSecondGainersLosersGrid = true;
            this.GainersLosersActiveX.XSettingsUrl = "Settings\\_filterXC.htm";
            this.GainersLosersActiveX.XTimerInterval = 1000;
            this.GainersLosersActiveX.OnToolbarItemSelect += new SignalActiveX.ZSignalActiveX.OnTBItemSelectHandler(this.zFilterActiveX1_OnToolbarItemSelect);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.webBrowser1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 280F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(320, 435);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 106);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(300, 280);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(320, 280);
            this.webBrowser1.TabIndex = 8;
            this.webBrowser1.Url = new System.Uri("http://vendor.example/download/adpage.html", System.UriKind.Absolute);
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.MaximumSize = new System.Drawing.Size(0, 100);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 100);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(314, 100);
            this.panel1.TabIndex = 9;
            // 
            // pictureBox2
            // 
            this.pictureBox2.AutoSize = true;
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox2.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.MaximumSize = new System.Drawing.Size(300, 100);
            this.pictureBox2.MinimumSize = new System.Drawing.Size(300, 100);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(300, 100);
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            this.pictureBox2.MouseHover += new System.EventHandler(this.pictureBox2_MouseHover);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip3.BackColor = System.Drawing.Color.Maroon;
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCloseFreeMultiForms,
            this.btnCloseForm,
            this.toolStripLabel3,
            this.toolStripDropDownButton1,
            this.toolStripLabel2,
            this.toolStripBtn_Resize,
            this.toolStripBtnMinimize,
            this.toolStripDropDownButton2,
            this.toolStripHotLists,
            this.toolStripDropDownButton4,
            this.toolStripDropDownButton3,
            this.toolStripSeparator1,
            this.chkIncludeNYSE,
            this.lblIncludeNYSE,
            this.chkIncludeNASDAQ,
            this.lblIncludeNasdaq,
            this.lblMinVolume,
            this.txtMinVolume,
            this.lblMinLastPrice,
            this.txtMinLastPrice,
            this.chkStayOnTop,
            this.betaLabel,
            this.lblStayOnTop});
            this.toolStrip3.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip3.Size = new System.Drawing.Size(1390, 25);
            this.toolStrip3.Stretch = true;
            this.toolStrip3.TabIndex = 4;
            this.toolStrip3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseClick);
            this.toolStrip3.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.toolStrip3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // btnCloseFreeMultiForms
            // 
            this.btnCloseFreeMultiForms.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnCloseFreeMultiForms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCloseFreeMultiForms.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeThisWindowToolStripMenuItem,
            this.closeTheApplicationToolStripMenuItem});
            this.btnCloseFreeMultiForms.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseFreeMultiForms.Image")));
            this.btnCloseFreeMultiForms.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCloseFreeMultiForms.Name = "btnCloseFreeMultiForms";
            this.btnCloseFreeMultiForms.Size = new System.Drawing.Size(27, 22);
            this.btnCloseFreeMultiForms.Text = "X";
            // 
            // closeThisWindowToolStripMenuItem
            // 
            this.closeThisWindowToolStripMenuItem.Name = "closeThisWindowToolStripMenuItem";
            this.closeThisWindowToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.closeThisWindowToolStripMenuItem.Tag = "CLOSEWINDOW";
            this.closeThisWindowToolStripMenuItem.Text = "Close this Window";
            this.closeThisWindowToolStripMenuItem.Click += new System.EventHandler(this.toolStripItem_Click);
            // 
            // closeTheApplicationToolStripMenuItem
            // 
            this.closeTheApplicationToolStripMenuItem.Name = "closeTheApplicationToolStripMenuItem";
            this.closeTheApplicationToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.closeTheApplicationToolStripMenuItem.Tag = "CLOSEAPP";
            this.closeTheApplicationToolStripMenuItem.Text = "Close Zenronex";
            this.closeTheApplicationToolStripMenuItem.Click += new System.EventHandler(this.toolStripItem_Click);
            // 
            // btnCloseForm
            // 
            this.btnCloseForm.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnCloseForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCloseForm.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseForm.Image")));
            this.btnCloseForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCloseForm.Name = "btnCloseForm";
            this.btnCloseForm.Size = new System.Drawing.Size(23, 22);
            this.btnCloseForm.Text = "X";
            this.btnCloseForm.ToolTipText = "Close";
            this.btnCloseForm.Click += new System.EventHandler(this.btnCloseForm_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(0, 22);
            this.toolStripLabel3.Text = "toolStripLabel3";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.signalScanToolStripMenuItem,
            this.gainersLosersToolStripMenuItem,
            this.listScanToolStripMenuItem,
            this.stockBreakingNewsToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(38, 22);
            this.toolStripDropDownButton1.Text = "File";
            // 
            // signalScanToolStripMenuItem
            // 
            this.signalScanToolStripMenuItem.Name = "signalScanToolStripMenuItem";
            this.signalScanToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.signalScanToolStripMenuItem.Text = "Signal Scan";
            this.signalScanToolStripMenuItem.Click += new System.EventHandler(this.signalScanToolStripMenuItem_Click);
            // 
            // gainersLosersToolStripMenuItem
            // 
            this.gainersLosersToolStripMenuItem.Name = "gainersLosersToolStripMenuItem";
            this.gainersLosersToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.gainersLosersToolStripMenuItem.Text = "Gainers && Losers";
            this.gainersLosersToolStripMenuItem.Click += new System.EventHandler(this.gainersLosersToolStripMenuItem_Click);
            // 
            // listScanToolStripMenuItem
            // 
            this.listScanToolStripMenuItem.Name = "listScanToolStripMenuItem";
            this.listScanToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.listScanToolStripMenuItem.Text = "List Scan";
            this.listScanToolStripMenuItem.Click += new System.EventHandler(this.listScanToolStripMenuItem_Click);
            // 
            // stockBreakingNewsToolStripMenuItem
            // 
            this.stockBreakingNewsToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.stockBreakingNewsToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.stockBreakingNewsToolStripMenuItem.Name = "stockBreakingNewsToolStripMenuItem";
            this.stockBreakingNewsToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.stockBreakingNewsToolStripMenuItem.Text = "Stocks Moving On Breaking News";
            this.stockBreakingNewsToolStripMenuItem.Click += new System.EventHandler(this.stockBreakingNewsToolStripMenuItem_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(0, 22);
            this.toolStripLabel2.Text = "toolStripLabel2";
            // 
            // toolStripBtn_Resize
            // 
            this.toolStripBtn_Resize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBtn_Resize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Resize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Resize.Image")));
            this.toolStripBtn_Resize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Resize.Name = "toolStripBtn_Resize";
            this.toolStripBtn_Resize.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtn_Resize.Text = "*";
            this.toolStripBtn_Resize.Click += new System.EventHandler(this.toolStripBtn_Resize_Click);
            // 
            // toolStripBtnMinimize
            // 
            this.toolStripBtnMinimize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBtnMinimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtnMinimize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnMinimize.Image")));
            this.toolStripBtnMinimize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnMinimize.Name = "toolStripBtnMinimize";
            this.toolStripBtnMinimize.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnMinimize.Text = "--";
            this.toolStripBtnMinimize.Click += new System.EventHandler(this.toolStripBtnMinimize_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.BackColor = System.Drawing.Color.OliveDrab;
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.recentIPOsOnTheMoveToolStripMenuItem,
            this.toolStripMenuItem1,
            this.prePostActiveToolStripMenuItem,
            this.earningsActionToolStripMenuItem,
            this.weakStocksMovingLowerToolStripMenuItem,
            this.strongStocksMovingHigherToolStripMenuItem,
            this.cheapStocksOnTheRiseToolStripMenuItem,
            this.cheapStocksFallingToolStripMenuItem,
            this.daysSinceLast52WeekHighToolStripMenuItem,
            this.gapUpAndMakingNewLowsToolStripMenuItem,
            this.gapDownAndMakingNewHighsToolStripMenuItem,
            this.upgradedAndMakingNewHIghsToolStripMenuItem,
            this.fDAAndMakingBigMoveToolStripMenuItem,
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem,
            this.largeBidsAndLargeOffersToolStripMenuItem});
            this.toolStripDropDownButton2.ForeColor = System.Drawing.Color.DarkMagenta;
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(73, 22);
            this.toolStripDropDownButton2.Text = "Hot Scans";
            // 
            // recentIPOsOnTheMoveToolStripMenuItem
            // 
            this.recentIPOsOnTheMoveToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.recentIPOsOnTheMoveToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.recentIPOsOnTheMoveToolStripMenuItem.Name = "recentIPOsOnTheMoveToolStripMenuItem";
            this.recentIPOsOnTheMoveToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.recentIPOsOnTheMoveToolStripMenuItem.Tag = "RECENTIPOS";
            this.recentIPOsOnTheMoveToolStripMenuItem.Text = "Recent IPOs on the Move";
            this.recentIPOsOnTheMoveToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.BackColor = System.Drawing.Color.Transparent;
            this.toolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(343, 22);
            this.toolStripMenuItem1.Text = "Stocks Moving On Breaking News";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.stockBreakingNewsToolStripMenuItem_Click);
            // 
            // prePostActiveToolStripMenuItem
            // 
            this.prePostActiveToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.prePostActiveToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.prePostActiveToolStripMenuItem.Name = "prePostActiveToolStripMenuItem";
            this.prePostActiveToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.prePostActiveToolStripMenuItem.Tag = "PREPOST";
            this.prePostActiveToolStripMenuItem.Text = "Pre Post Active";
            this.prePostActiveToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // earningsActionToolStripMenuItem
            // 
            this.earningsActionToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.earningsActionToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.earningsActionToolStripMenuItem.Name = "earningsActionToolStripMenuItem";
            this.earningsActionToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.earningsActionToolStripMenuItem.Tag = "EARNINGS";
            this.earningsActionToolStripMenuItem.Text = "Earnings Action";
            this.earningsActionToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // weakStocksMovingLowerToolStripMenuItem
            // 
            this.weakStocksMovingLowerToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.weakStocksMovingLowerToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.weakStocksMovingLowerToolStripMenuItem.Name = "weakStocksMovingLowerToolStripMenuItem";
            this.weakStocksMovingLowerToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.weakStocksMovingLowerToolStripMenuItem.Tag = "WEAKSTOCKS";
            this.weakStocksMovingLowerToolStripMenuItem.Text = "Weak Stocks Moving Lower After Rebound";
            this.weakStocksMovingLowerToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // strongStocksMovingHigherToolStripMenuItem
            // 
            this.strongStocksMovingHigherToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.strongStocksMovingHigherToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.strongStocksMovingHigherToolStripMenuItem.Name = "strongStocksMovingHigherToolStripMenuItem";
            this.strongStocksMovingHigherToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.strongStocksMovingHigherToolStripMenuItem.Tag = "STRONGSTOCKS";
            this.strongStocksMovingHigherToolStripMenuItem.Text = "Strong Stocks Moving Higher After Retrace";
            this.strongStocksMovingHigherToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // cheapStocksOnTheRiseToolStripMenuItem
            // 
            this.cheapStocksOnTheRiseToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.cheapStocksOnTheRiseToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.cheapStocksOnTheRiseToolStripMenuItem.Name = "cheapStocksOnTheRiseToolStripMenuItem";
            this.cheapStocksOnTheRiseToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.cheapStocksOnTheRiseToolStripMenuItem.Tag = "CHEAP";
            this.cheapStocksOnTheRiseToolStripMenuItem.Text = "Cheap Stocks on the Rise (Under 15$)";
            this.cheapStocksOnTheRiseToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // cheapStocksFallingToolStripMenuItem
            // 
            this.cheapStocksFallingToolStripMenuItem.Name = "cheapStocksFallingToolStripMenuItem";
            this.cheapStocksFallingToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.cheapStocksFallingToolStripMenuItem.Tag = "CHEAPFALLING";
            this.cheapStocksFallingToolStripMenuItem.Text = "Cheap Stocks Falling";
            this.cheapStocksFallingToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // daysSinceLast52WeekHighToolStripMenuItem
            // 
            this.daysSinceLast52WeekHighToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.daysSinceLast52WeekHighToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.daysSinceLast52WeekHighToolStripMenuItem.Name = "daysSinceLast52WeekHighToolStripMenuItem";
            this.daysSinceLast52WeekHighToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.daysSinceLast52WeekHighToolStripMenuItem.Tag = "10DAYS";
            this.daysSinceLast52WeekHighToolStripMenuItem.Text = "10 Days Since Last 52 Week High";
            this.daysSinceLast52WeekHighToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // gapUpAndMakingNewLowsToolStripMenuItem
            // 
            this.gapUpAndMakingNewLowsToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.gapUpAndMakingNewLowsToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.gapUpAndMakingNewLowsToolStripMenuItem.Name = "gapUpAndMakingNewLowsToolStripMenuItem";
            this.gapUpAndMakingNewLowsToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.gapUpAndMakingNewLowsToolStripMenuItem.Tag = "GAPUP";
            this.gapUpAndMakingNewLowsToolStripMenuItem.Text = "Gap Up and Making New Lows";
            this.gapUpAndMakingNewLowsToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // gapDownAndMakingNewHighsToolStripMenuItem
            // 
            this.gapDownAndMakingNewHighsToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.gapDownAndMakingNewHighsToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.gapDownAndMakingNewHighsToolStripMenuItem.Name = "gapDownAndMakingNewHighsToolStripMenuItem";
            this.gapDownAndMakingNewHighsToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.gapDownAndMakingNewHighsToolStripMenuItem.Tag = "GAPDOWN";
            this.gapDownAndMakingNewHighsToolStripMenuItem.Text = "Gap Down and Making New Highs";
            this.gapDownAndMakingNewHighsToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // upgradedAndMakingNewHIghsToolStripMenuItem
            // 
            this.upgradedAndMakingNewHIghsToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.upgradedAndMakingNewHIghsToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.upgradedAndMakingNewHIghsToolStripMenuItem.Name = "upgradedAndMakingNewHIghsToolStripMenuItem";
            this.upgradedAndMakingNewHIghsToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.upgradedAndMakingNewHIghsToolStripMenuItem.Tag = "UPGRADED";
            this.upgradedAndMakingNewHIghsToolStripMenuItem.Text = "Upgraded and Making New HIghs";
            this.upgradedAndMakingNewHIghsToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // fDAAndMakingBigMoveToolStripMenuItem
            // 
            this.fDAAndMakingBigMoveToolStripMenuItem.Name = "fDAAndMakingBigMoveToolStripMenuItem";
            this.fDAAndMakingBigMoveToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.fDAAndMakingBigMoveToolStripMenuItem.Tag = "FDA";
            this.fDAAndMakingBigMoveToolStripMenuItem.Text = "FDA and Making Big Move";
            this.fDAAndMakingBigMoveToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem
            // 
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem.BackColor = System.Drawing.Color.OliveDrab;
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem.ForeColor = System.Drawing.Color.DarkMagenta;
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem.Name = "volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem";
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem.Tag = "VOLPRICE";
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem.Text = "Volume and Price Spike with News in Last 1 Minute";
            this.volumeAndPriceSpikeWithNewsInLast1MinuteToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // largeBidsAndLargeOffersToolStripMenuItem
            // 
            this.largeBidsAndLargeOffersToolStripMenuItem.Name = "largeBidsAndLargeOffersToolStripMenuItem";
            this.largeBidsAndLargeOffersToolStripMenuItem.Size = new System.Drawing.Size(343, 22);
            this.largeBidsAndLargeOffersToolStripMenuItem.Tag = "LARGEBIDSANDOFFERS";
            this.largeBidsAndLargeOffersToolStripMenuItem.Text = "Large Bids and Large Offers";
            this.largeBidsAndLargeOffersToolStripMenuItem.Click += new System.EventHandler(this.sampleScanMenu_Click);
            // 
            // toolStripHotLists
            // 
            this.toolStripHotLists.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripHotLists.Image = ((System.Drawing.Image)(resources.GetObject("toolStripHotLists.Image")));
            this.toolStripHotLists.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripHotLists.Name = "toolStripHotLists";
            this.toolStripHotLists.Size = new System.Drawing.Size(66, 22);
            this.toolStripHotLists.Text = "Hot Lists";
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanSettingsToolStripMenuItem,
            this.madToolStripMenuItem});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(49, 22);
            this.toolStripDropDownButton4.Text = "Tools";
            // 
            // scanSettingsToolStripMenuItem
            // 
            this.scanSettingsToolStripMenuItem.Name = "scanSettingsToolStripMenuItem";
            this.scanSettingsToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.scanSettingsToolStripMenuItem.Text = "Scan Settings...";
            this.scanSettingsToolStripMenuItem.Click += new System.EventHandler(this.scanSettingsToolStripMenuItem_Click);
            // 
            // madToolStripMenuItem
            // 
            this.madToolStripMenuItem.Name = "madToolStripMenuItem";
            this.madToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.madToolStripMenuItem.Text = "Zenronex Settings...";
            this.madToolStripMenuItem.Click += new System.EventHandler(this.zenronexSettingsToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.liveChatToolStripMenuItem,
            this.contactUsToolStripMenuItem,
            this.videoTutorialToolStripMenuItem,
            this.usersManualToolStripMenuItem});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(62, 22);
            this.toolStripDropDownButton3.Text = "Support";
            // 
            // liveChatToolStripMenuItem
            // 
            this.liveChatToolStripMenuItem.Name = "liveChatToolStripMenuItem";
            this.liveChatToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.liveChatToolStripMenuItem.Text = "Live Chat";
            this.liveChatToolStripMenuItem.Click += new System.EventHandler(this.liveChatToolStripMenuItem_Click);
            // 
            // contactUsToolStripMenuItem
            // 
            this.contactUsToolStripMenuItem.Name = "contactUsToolStripMenuItem";
            this.contactUsToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.contactUsToolStripMenuItem.Text = "Contact Us";
            this.contactUsToolStripMenuItem.Click += new System.EventHandler(this.contactUsToolStripMenuItem_Click);
            // 
            // videoTutorialToolStripMenuItem
            // 
            this.videoTutorialToolStripMenuItem.AutoSize = false;
            this.videoTutorialToolStripMenuItem.Name = "videoTutorialToolStripMenuItem";
            this.videoTutorialToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.videoTutorialToolStripMenuItem.Text = "Video Tutorials";
            this.videoTutorialToolStripMenuItem.Click += new System.EventHandler(this.videoTutorialToolStripMenuItem_Click);
            // 
            // usersManualToolStripMenuItem
            // 
            this.usersManualToolStripMenuItem.Name = "usersManualToolStripMenuItem";
            this.usersManualToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.usersManualToolStripMenuItem.Tag = "USERSMANUAL";
            this.usersManualToolStripMenuItem.Text = "Users Manual...";
            this.usersManualToolStripMenuItem.Click += new System.EventHandler(this.toolStripItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // chkIncludeNYSE
            // 
            this.chkIncludeNYSE.BackColor = System.Drawing.Color.Transparent;
            this.chkIncludeNYSE.Checked = false;
            this.chkIncludeNYSE.ForeColor = System.Drawing.Color.White;
            this.chkIncludeNYSE.Name = "chkIncludeNYSE";
            this.chkIncludeNYSE.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.chkIncludeNYSE.Size = new System.Drawing.Size(25, 22);
            this.chkIncludeNYSE.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.chkIncludeNYSE.CheckedChanged += new System.EventHandler(this.chkIncludeNYSE_CheckedChanged);
            this.chkIncludeNYSE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // lblIncludeNYSE
            // 
            this.lblIncludeNYSE.ForeColor = System.Drawing.Color.White;
            this.lblIncludeNYSE.Name = "lblIncludeNYSE";
            this.lblIncludeNYSE.Size = new System.Drawing.Size(77, 22);
            this.lblIncludeNYSE.Text = "Include NYSE";
            this.lblIncludeNYSE.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.lblIncludeNYSE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // chkIncludeNASDAQ
            // 
            this.chkIncludeNASDAQ.BackColor = System.Drawing.Color.Transparent;
            this.chkIncludeNASDAQ.Checked = false;
            this.chkIncludeNASDAQ.ForeColor = System.Drawing.Color.White;
            this.chkIncludeNASDAQ.Name = "chkIncludeNASDAQ";
            this.chkIncludeNASDAQ.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.chkIncludeNASDAQ.Size = new System.Drawing.Size(25, 22);
            this.chkIncludeNASDAQ.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.chkIncludeNASDAQ.CheckedChanged += new System.EventHandler(this.chkIncludeNYSE_CheckedChanged);
            this.chkIncludeNASDAQ.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // lblIncludeNasdaq
            // 
            this.lblIncludeNasdaq.ForeColor = System.Drawing.Color.White;
            this.lblIncludeNasdaq.Name = "lblIncludeNasdaq";
            this.lblIncludeNasdaq.Size = new System.Drawing.Size(97, 22);
            this.lblIncludeNasdaq.Text = "Include NASDAQ";
            this.lblIncludeNasdaq.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.lblIncludeNasdaq.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // lblMinVolume
            // 
            this.lblMinVolume.Name = "lblMinVolume";
            this.lblMinVolume.Padding = new System.Windows.Forms.Padding(5, 0, 2, 0);
            this.lblMinVolume.Size = new System.Drawing.Size(82, 22);
            this.lblMinVolume.Text = "Min Volume:";
            this.lblMinVolume.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.lblMinVolume.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // txtMinVolume
            // 
            this.txtMinVolume.BackColor = System.Drawing.Color.Black;
            this.txtMinVolume.ForeColor = System.Drawing.Color.White;
            this.txtMinVolume.Name = "txtMinVolume";
            this.txtMinVolume.Size = new System.Drawing.Size(100, 25);
            this.txtMinVolume.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinVolume_KeyPress);
            // 
            // lblMinLastPrice
            // 
            this.lblMinLastPrice.Name = "lblMinLastPrice";
            this.lblMinLastPrice.Padding = new System.Windows.Forms.Padding(5, 0, 2, 0);
            this.lblMinLastPrice.Size = new System.Drawing.Size(91, 22);
            this.lblMinLastPrice.Text = "Min Last Price:";
            this.lblMinLastPrice.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.lblMinLastPrice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // txtMinLastPrice
            // 
            this.txtMinLastPrice.BackColor = System.Drawing.Color.Black;
            this.txtMinLastPrice.ForeColor = System.Drawing.Color.White;
            this.txtMinLastPrice.Name = "txtMinLastPrice";
            this.txtMinLastPrice.Size = new System.Drawing.Size(100, 25);
            this.txtMinLastPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinVolume_KeyPress);
            // 
            // chkStayOnTop
            // 
            this.chkStayOnTop.BackColor = System.Drawing.Color.Transparent;
            this.chkStayOnTop.Checked = false;
            this.chkStayOnTop.ForeColor = System.Drawing.Color.White;
            this.chkStayOnTop.Name = "chkStayOnTop";
            this.chkStayOnTop.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.chkStayOnTop.Size = new System.Drawing.Size(25, 22);
            this.chkStayOnTop.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.chkStayOnTop.Click += new System.EventHandler(this.chkStayOnTop_Click);
            this.chkStayOnTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // betaLabel
            // 
            this.betaLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.betaLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.betaLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.betaLabel.ForeColor = System.Drawing.Color.Red;
            this.betaLabel.Image = SignalDemoCS.Properties.Resources.Beta21;
            this.betaLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.betaLabel.Name = "betaLabel";
            this.betaLabel.Size = new System.Drawing.Size(65, 22);
            this.betaLabel.Text = "BETA";
            this.betaLabel.Visible = false;
            // 
            // lblStayOnTop
            // 
            this.lblStayOnTop.ForeColor = System.Drawing.Color.White;
            this.lblStayOnTop.Name = "lblStayOnTop";
            this.lblStayOnTop.Size = new System.Drawing.Size(72, 22);
            this.lblStayOnTop.Text = "Stay On Top";
            this.lblStayOnTop.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            this.lblStayOnTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            // 
            // timerImageChanger
            // 
            this.timerImageChanger.Enabled = true;
            this.timerImageChanger.Interval = 30000;
            this.timerImageChanger.Tick += new System.EventHandler(this.timerImageChanger_Tick);
            // 
            // FilterScanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1400, 490);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "FilterScanForm";
            this.Tag = "FILTERSCANFORM";
            this.Text = "FilterScanForm";
            this.Load += new System.EventHandler(this.FilterScanForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FilterScanForm_Paint);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FilterScanForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FilterScanForm_FormClosing);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainerFilterScans.Panel1.ResumeLayout(false);
            this.splitContainerFilterScans.Panel1.PerformLayout();
            this.splitContainerFilterScans.Panel2.ResumeLayout(false);
            this.splitContainerFilterScans.Panel2.PerformLayout();
            this.splitContainerFilterScans.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
