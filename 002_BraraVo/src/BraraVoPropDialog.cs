/*
 * Shows a borderless dialog that lets the user edit the grid colours and fonts stored in one
 * section of an XML profile file, then write them back and have them applied to the caller's
 * controls. The constructor picks the controls and the profile path out of the caller's object
 * array and opens the profile. The Load event then fills the section combo and picks the section
 * named by the screen string, which builds the property grid. Apply writes each known grid item
 * back into the profile and hands the same controls to utility.ApplyXMLSettings. The profile
 * array, the file path and the screen name are static, so the most recently built dialog's values
 * are the ones in effect.
 */
namespace BraraVo
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using BraraVo.Properties;

    /// <summary>
    /// Borderless form whose dragging, border drawing and working-set trimming go through Win32
    /// calls. The property grid is rebuilt from the profile each time the section changes.
    /// </summary>
    public class BraraVoPropDialog : Form
    {
        /// <summary>
        /// Set in the constructor to this form's handle. Because it is static, it points at the
        /// latest dialog created.
        /// </summary>
        public static IntPtr hFORM_Main = IntPtr.Zero;
        public static IntPtr hBACK_BtnSys = IntPtr.Zero;
        public static IntPtr hBackGround = IntPtr.Zero;
        public DialogResult returnStatus = DialogResult.Cancel;
        private ArrayList conStatusInfoList = new ArrayList();
        public string sUsername = string.Empty;
        public string sPassword = string.Empty;
        private IContainer components;
        private const int PROFILE_XML = 0;
        private Font DefaultStateFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        private Color DefaultColor = Color.Black;
        private Color ActiveItemStateColor = Color.Black;
        private Button BTN_Apply;
        private Button BTN_Close;
        private PictureBox pictureBox1;
        internal PropGridEx.PropGridEx propGrid;
        private ComboBox cboSection;
        /// <summary>
        /// Single-slot profile array shared by all instances; SelectedProfile always reads slot 0.
        /// The slot stays null when the XML file does not exist.
        /// </summary>
        private static BraraVoProfile[] m_profiles = null;
        private object _empty = Missing.Value;
        private static string _appscreen = "";
        /// <summary>
        /// Static, so a directory passed to one dialog stays in effect for later dialogs that do
        /// not pass one.
        /// </summary>
        public static string FilePath = Application.StartupPath + @"\mad.xml";
        private DataGridView dgv;
        private DataGridView dgv2;
        private UserControl ctrl;
        private BraraVoCustomTabControl tabCtrl;

        /// <summary>
        /// obj is read by position: [0] must be a DataGridView and [1] a Form or a UserControl.
        /// [3], when present, is the directory holding mad.xml, and [4], when present, is a second
        /// DataGridView. A wrong type at any of these positions makes the cast throw.
        /// </summary>
        public BraraVoPropDialog(string appscreen, object[] obj)
        {
            // Reading Handle forces the window handle to be created here, before
            // InitializeComponent runs.
            hFORM_Main = this.Handle;
            object[] objArray = obj;

            dgv = (DataGridView)objArray[0];
            if (objArray.Length >= 5)
            {
                dgv2 = (DataGridView)objArray[4];
            }
            if (objArray[1] is Form)
            {
                Form tmpForm = (Form)objArray[1];
            }
            else
            {
                ctrl = (UserControl)objArray[1];
            }

            _appscreen = appscreen;

            InitializeComponent();

            // The path is replaced before the profile is opened below, so with four or more
            // elements the file is looked up in obj[3]'s directory instead of the startup folder.
            if (objArray.Length >= 4)
            {
                FilePath = objArray[3].ToString() + @"\mad.xml";
            }

            // Any failure while opening the profile is shown in a message box rather than thrown,
            // so the dialog is still built. If the file is missing, slot 0 stays null, and the
            // profile calls in LoadSettings then end up in its catch block.
            try
            {
                m_profiles = new BraraVoProfile[1];
                if (File.Exists(FilePath))
                {
                    m_profiles[0] = new BraraVoXml(FilePath);
                }
            }
            catch (Exception exception1)
            {
                MessageBox.Show(exception1.Message.ToString());
            }
        }

        /// <summary>
        /// On message 514 the mouse capture is released before the message reaches the base
        /// handler. All other messages pass straight through.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 514:
                    Win32.ReleaseCapture();
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Forces a full garbage collection and waits for finalizers. On NT-based systems it then
        /// passes -1 for both limits to SetProcessWorkingSetSize, which asks the OS to trim as much
        /// of the working set as it can.
        /// </summary>
        public void FlushMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        [DllImport("user32.dll")]
        public static extern int SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(int uAction, int uParam, bool lpvParam, int fuWinIni);

        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);

        /// <summary>
        /// Draws a 3-pixel red frame directly on the window's device context, sized from the window
        /// rectangle minus the pen width. For a 200x100 window the rectangle is drawn at 0,0 with
        /// size 197x97. Nothing is drawn if no DC is returned.
        /// </summary>
        public static void CreateBorder(IntPtr hWnd)
        {
            Win32.Rect rect = new Win32.Rect();
            Win32.GetWindowRect(hWnd, ref rect);
            IntPtr windowDC = Win32.GetWindowDC(hWnd);
            if (windowDC != IntPtr.Zero)
            {
                using (Pen pen = new Pen(Color.Red, 3f))
                {
                    using (Graphics graphics = Graphics.FromHdc(windowDC))
                    {
                        graphics.DrawRectangle(pen, 0, 0, (rect.right - rect.left) - 3, (rect.bottom - rect.top) - 3);
                    }
                }
            }
            Win32.ReleaseDC(hWnd, windowDC);
        }

        /// <summary>
        /// Invalidates the whole window with background erase and forces an immediate paint. It
        /// then calls RedrawWindow with flag value 1409, which clears anything drawn by
        /// CreateBorder.
        /// </summary>
        public static void BorderRefresh(IntPtr hWnd)
        {
            Win32.InvalidateRect(hWnd, IntPtr.Zero, 1);
            Win32.UpdateWindow(hWnd);
            Win32.RedrawWindow(hWnd, IntPtr.Zero, IntPtr.Zero, 1409);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup; most sizes and positions come from the form's resource file
        /// through ComponentResourceManager. The close button carries DialogResult.Cancel, so it
        /// closes a modal showing, while Apply has no DialogResult and leaves the form open.
        /// Controls are added front to back, so pictureBox1, added last, sits behind the others as
        /// the background. Load is wired to LoadSettings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(BraraVoPropDialog));
            this.BTN_Apply = new Button();
            this.BTN_Close = new Button();
            this.pictureBox1 = new PictureBox();
            this.cboSection = new ComboBox();
            this.propGrid = new PropGridEx.PropGridEx();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.BTN_Apply.BackgroundImage = Resources.prop_apply;
            manager.ApplyResources(this.BTN_Apply, "BTN_Apply");
            this.BTN_Apply.Name = "BTN_Apply";
            this.BTN_Apply.UseVisualStyleBackColor = true;
            this.BTN_Apply.Click += new EventHandler(this.BTN_Apply_Click);
            this.BTN_Close.BackgroundImage = Resources.prop_close;
            manager.ApplyResources(this.BTN_Close, "BTN_Close");
            this.BTN_Close.DialogResult = DialogResult.Cancel;
            this.BTN_Close.Name = "BTN_Close";
            this.BTN_Close.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = Resources.propback;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.cboSection.BackColor = Color.DimGray;
            this.cboSection.DropDownStyle = ComboBoxStyle.DropDownList;
            manager.ApplyResources(this.cboSection, "cboSection");
            this.cboSection.ForeColor = Color.White;
            this.cboSection.FormattingEnabled = true;
            this.cboSection.Name = "cboSection";
            this.cboSection.SelectedIndexChanged += new EventHandler(this.cboSection_SelectedIndexChanged);
            manager.ApplyResources(this.propGrid, "propGrid");
            this.propGrid.BackColor = Color.Black;
            this.propGrid.CategoryForeColor = Color.Yellow;
            this.propGrid.CommandsForeColor = Color.White;
            this.propGrid.CommandsLinkColor = Color.Lime;
            this.propGrid.DocCommentDescription.AccessibleName = manager.GetString("propGrid.DocCommentDescription.AccessibleName");
            this.propGrid.DocCommentDescription.AutoEllipsis = true;
            this.propGrid.DocCommentDescription.BackColor = Color.Transparent;
            this.propGrid.DocCommentDescription.Cursor = Cursors.Default;
            this.propGrid.DocCommentDescription.Font = (Font)manager.GetObject("propGrid.DocCommentDescription.Font");
            this.propGrid.DocCommentDescription.ForeColor = Color.White;
            this.propGrid.DocCommentDescription.ImeMode = (ImeMode)manager.GetObject("propGrid.DocCommentDescription.ImeMode");
            this.propGrid.DocCommentDescription.Location = (Point)manager.GetObject("propGrid.DocCommentDescription.Location");
            this.propGrid.DocCommentDescription.Name = "";
            this.propGrid.DocCommentDescription.Size = (Size)manager.GetObject("propGrid.DocCommentDescription.Size");
            this.propGrid.DocCommentDescription.TabIndex = (int)manager.GetObject("propGrid.DocCommentDescription.TabIndex");
            this.propGrid.DocCommentDescription.TextAlign = (ContentAlignment)manager.GetObject("propGrid.DocCommentDescription.TextAlign");
            this.propGrid.DocCommentImage = Resources.prop_helpbk;
            this.propGrid.DocCommentTitle.AutoSize = (bool)manager.GetObject("propGrid.DocCommentTitle.AutoSize");
            this.propGrid.DocCommentTitle.BackColor = Color.Black;
            this.propGrid.DocCommentTitle.Cursor = Cursors.Default;
            this.propGrid.DocCommentTitle.Font = (Font)manager.GetObject("propGrid.DocCommentTitle.Font");
            this.propGrid.DocCommentTitle.ForeColor = Color.White;
            this.propGrid.DocCommentTitle.ImeMode = (ImeMode)manager.GetObject("propGrid.DocCommentTitle.ImeMode");
            this.propGrid.DocCommentTitle.Location = (Point)manager.GetObject("propGrid.DocCommentTitle.Location");
            this.propGrid.DocCommentTitle.Name = "";
            this.propGrid.DocCommentTitle.Size = (Size)manager.GetObject("propGrid.DocCommentTitle.Size");
            this.propGrid.DocCommentTitle.TabIndex = (int)manager.GetObject("propGrid.DocCommentTitle.TabIndex");
            this.propGrid.DocCommentTitle.UseMnemonic = false;
            this.propGrid.HelpBackColor = Color.DarkGray;
            this.propGrid.HelpForeColor = Color.Lime;
            this.propGrid.LineColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.propGrid.Name = "propGrid";
            this.propGrid.PropertySort = PropertySort.Categorized;
            this.propGrid.SelectedObject = manager.GetObject("propGrid.SelectedObject");
            this.propGrid.ShowCustomProperties = true;
            this.propGrid.ToolbarVisible = false;
            this.propGrid.ToolStrip.AccessibleName = manager.GetString("propGrid.ToolStrip.AccessibleName");
            this.propGrid.ToolStrip.AccessibleRole = AccessibleRole.ToolBar;
            this.propGrid.ToolStrip.AllowMerge = false;
            this.propGrid.ToolStrip.AutoSize = (bool)manager.GetObject("propGrid.ToolStrip.AutoSize");
            this.propGrid.ToolStrip.BackColor = Color.Black;
            this.propGrid.ToolStrip.CanOverflow = false;
            this.propGrid.ToolStrip.Dock = (DockStyle)manager.GetObject("propGrid.ToolStrip.Dock");
            this.propGrid.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.propGrid.ToolStrip.Location = (Point)manager.GetObject("propGrid.ToolStrip.Location");
            this.propGrid.ToolStrip.Name = "";
            this.propGrid.ToolStrip.Padding = (Padding)manager.GetObject("propGrid.ToolStrip.Padding");
            this.propGrid.ToolStrip.Size = (Size)manager.GetObject("propGrid.ToolStrip.Size");
            this.propGrid.ToolStrip.Stretch = true;
            this.propGrid.ToolStrip.TabIndex = (int)manager.GetObject("propGrid.ToolStrip.TabIndex");
            this.propGrid.ToolStrip.TabStop = true;
            this.propGrid.ToolStrip.Text = manager.GetString("propGrid.ToolStrip.Text");
            this.propGrid.ToolStrip.Visible = (bool)manager.GetObject("propGrid.ToolStrip.Visible");
            this.propGrid.ViewBackColor = Color.Black;
            this.propGrid.ViewForeColor = Color.Lime;
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            base.Controls.Add(this.cboSection);
            base.Controls.Add(this.propGrid);
            base.Controls.Add(this.BTN_Close);
            base.Controls.Add(this.BTN_Apply);
            base.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            base.Name = "BraraVoPropDialog";
            base.Load += new EventHandler(this.BraraVoPropDialog_Load);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// With the left button, releases capture and sends message 0xa1 with wParam 2 to this
        /// form's own handle. This is how mouse input on the background picture is handed to the
        /// window itself.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Win32.ReleaseCapture();
                Win32.SendMessage(this.Handle, 0xa1, 2, 0);
            }
        }

        /// <summary>
        /// Always returns slot 0. This is null when the constructor found no profile file.
        /// </summary>
        private BraraVoProfile SelectedProfile
        {
            get
            {
                return m_profiles[0];
            }
        }

        /// <summary>
        /// Fills the section combo from the profile and selects the section whose name exactly
        /// equals the screen string passed to the constructor. If none matches, nothing is selected
        /// and the grid is not loaded. With duplicate names the last match ends up selected.
        /// </summary>
        private void LoadSettings()
        {
            using (Cursor cursor = Cursors.WaitCursor)
            {
                Cursor.Current = cursor;
                this.cboSection.Items.Clear();
                try
                {
                    string[] sectionNames = this.SelectedProfile.GetSectionNames();
                    if (sectionNames != null)
                    {
                        this.cboSection.Items.AddRange((object[])sectionNames);
                        _appscreen.Trim();

                        for (int i = 0; i < sectionNames.Length; i++)
                        {
                            if ((sectionNames[i].ToString()) == _appscreen)
                            {
                                // Setting SelectedIndex after the Items.Clear above raises
                                // SelectedIndexChanged, which already loads the grid. The explicit
                                // load that follows rebuilds it again, which gives the same items
                                // because LoadPropertyGrid clears first.
                                this.cboSection.SelectedIndex = i;
                                string[] entryNames = this.SelectedProfile.GetEntryNames(this.cboSection.Text);
                                if (entryNames != null)
                                {
                                    this.LoadPropertyGrid(this.cboSection.Text.Trim(), entryNames);
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(string.Concat(new object[] { exception }));
                }
            }
        }

        /// <summary>
        /// Writes every grid item whose name is one of the ten known keys back into the current
        /// combo section, colours through Color2String and fonts through Font2String. Any other
        /// item names are skipped. Each value is cast to Color or Font according to its name, so a
        /// key's item must hold that type.
        /// </summary>
        private void SaveSettings()
        {
            string section = this.cboSection.Text.Trim();
            for (int i = 0; i < this.propGrid.Item.Count; i++)
            {
                switch (this.propGrid.Item[i].Name)
                {
                    case "Header BackColor":
                        this.SelectedProfile.SetValue(section, "Header BackColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Header ForeColor":
                        this.SelectedProfile.SetValue(section, "Header ForeColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Row BackColor":
                        this.SelectedProfile.SetValue(section, "Row BackColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Row ForeColor":
                        this.SelectedProfile.SetValue(section, "Row ForeColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Alternating Row BackColor":
                        this.SelectedProfile.SetValue(section, "Alternating Row BackColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Alternating Row ForeColor":
                        this.SelectedProfile.SetValue(section, "Alternating Row ForeColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Selected Row BackColor":
                        this.SelectedProfile.SetValue(section, "Selected Row BackColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Selected Row ForeColor":
                        this.SelectedProfile.SetValue(section, "Selected Row ForeColor", Color2String((Color)this.propGrid.Item[i].Value));
                        break;

                    case "Default Font":
                        this.SelectedProfile.SetValue(section, "Default Font", Font2String((Font)this.propGrid.Item[i].Value));
                        break;

                    case "Header Font":
                        this.SelectedProfile.SetValue(section, "Header Font", Font2String((Font)this.propGrid.Item[i].Value));
                        break;
                }
            }
            // Runs after all values are handed to the profile.
            this.FlushMemory();
        }

        /// <summary>
        /// Formats only the red, green and blue channels as hex after a "0x" prefix, dropping
        /// alpha. For example, R=255, G=128, B=0 gives "0xFF8000".
        /// </summary>
        private static string Color2String(Color color)
        {
            string str = string.Format("0x{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            string str2 = str.TrimEnd(new char[0]);
            return str2.Replace("\0", "");
        }

        /// <summary>
        /// Strips trailing whitespace and embedded NUL characters. An empty result returns the
        /// supplied default; anything else is parsed by ColorConverter, which throws on text it
        /// cannot read.
        /// </summary>
        private static Color String2Color(string sColor, Color dColor)
        {
            string str = sColor.TrimEnd(new char[0]);
            str = str.Replace("\0", "");
            if (str == null || str.Length == 0)
            {
                return dColor;
            }
            return (Color)new ColorConverter().ConvertFromString(str);
        }

        /// <summary>
        /// Uses FontConverter, so the text has the converter's "name, size" form that String2Font
        /// reads back. Trailing whitespace and NUL characters are removed.
        /// </summary>
        private static string Font2String(Font font)
        {
            string str = new FontConverter().ConvertToString(font);
            string str2 = str.TrimEnd(new char[0]);
            return str2.Replace("\0", "");
        }

        /// <summary>
        /// An empty string, after trimming and removing NULs, yields the same 8.25-point default
        /// font as DefaultStateFont. Otherwise FontConverter parses the text.
        /// </summary>
        private static Font String2Font(string sFont)
        {
            Font font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            string str = sFont.TrimEnd(new char[0]);
            str = str.Replace("\0", "");
            if (str.Length == 0)
            {
                return font;
            }
            return (Font)new FontConverter().ConvertFromString(str);
        }

        /// <summary>
        /// Order matters: the grid values are written into the profile first, and only then does
        /// ApplyXMLSettings apply the screen's settings to the controls.
        /// </summary>
        private void BTN_Apply_Click(object sender, EventArgs e)
        {
            SaveSettings();
            utility getCurrentUtilities = utility.GetCurrentUtilities;
            // Positional array read by ApplyXMLSettings: grid, user control, tab control, second
            // grid.
            object[] args = new object[] { this.dgv, this.ctrl, this.tabCtrl, this.dgv2 };
            getCurrentUtilities.ApplyXMLSettings(_appscreen, args);
        }

        /// <summary>
        /// Reloads the grid for the newly chosen section. Errors, including a null profile, are
        /// shown in a message box instead of propagating.
        /// </summary>
        private void cboSection_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (Cursor cursor = Cursors.WaitCursor)
            {
                Cursor.Current = cursor;
                try
                {
                    string[] entryNames = this.SelectedProfile.GetEntryNames(this.cboSection.Text);
                    if (entryNames != null)
                    {
                        this.LoadPropertyGrid(this.cboSection.Text.Trim(), entryNames);
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(string.Concat(new object[] { exception }));
                }
            }
        }

        /// <summary>
        /// Clears the grid, then adds one item for each entry name that is one of the ten known
        /// keys; unknown names are ignored. The section name becomes each item's category. Empty
        /// stored colours fall back to MidnightBlue, and empty fonts to the 8.25-point default.
        /// </summary>
        private void LoadPropertyGrid(string section, string[] entries)
        {
            this.propGrid.ShowCustomProperties = true;
            this.propGrid.Item.Clear();
            string argName = "";
            argName = section;
            for (int i = 0; i < entries.Length; i++)
            {
                if (entries[i] == "Header BackColor")
                {
                    this.propGrid.Item.Add("Header BackColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Header BackColor is the back color of the headings of the columns above the data.", true);
                }
                if (entries[i] == "Header ForeColor")
                {
                    this.propGrid.Item.Add("Header ForeColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Header ForeColor is the forecolor of font for the headings of the columns above the data.", true);
                }
                if (entries[i] == "Row BackColor")
                {
                    this.propGrid.Item.Add("Row BackColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Row BackColor is the default back color of the rows of data.", true);
                }
                if (entries[i] == "Row ForeColor")
                {
                    this.propGrid.Item.Add("Row ForeColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Row ForeColor is the default forecolor of the text in the rows of data.", true);
                }
                if (entries[i] == "Alternating Row BackColor")
                {
                    this.propGrid.Item.Add("Alternating Row BackColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Alternating Row BackColor is the back color of every other row of data.", true);
                }
                if (entries[i] == "Alternating Row ForeColor")
                {
                    this.propGrid.Item.Add("Alternating Row ForeColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Alternating Row ForeColor is the forecolor of the text in every other row of data.", true);
                }
                if (entries[i] == "Selected Row BackColor")
                {
                    this.propGrid.Item.Add("Selected Row BackColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Selected Row BackColor", true);
                }
                if (entries[i] == "Selected Row ForeColor")
                {
                    this.propGrid.Item.Add("Selected Row ForeColor", String2Color(this.SelectedProfile.GetValue(argName, entries[i], ""), Color.MidnightBlue), false, argName, "Selected Row ForeColor", true);
                }

                // Font entries go through String2Font, which has its own built-in default, so no
                // fallback is passed here.
                if (entries[i] == "Default Font")
                {
                    this.propGrid.Item.Add("Default Font", String2Font(this.SelectedProfile.GetValue(argName, entries[i], "")), false, argName, "Default Font", true);
                }
                if (entries[i] == "Header Font")
                {
                    this.propGrid.Item.Add("Header Font", String2Font(this.SelectedProfile.GetValue(argName, entries[i], "")), false, argName, "Header Font", true);
                }
            }
            // Fixes the label column at 160 pixels after the items are added, then repaints.
            this.propGrid.MoveSplitterTo(160);
            this.propGrid.Refresh();
        }

        /// <summary>
        /// Runs after the constructor has opened the profile, so the combo and grid are filled only
        /// once the form is loading.
        /// </summary>
        private void BraraVoPropDialog_Load(object sender, EventArgs e)
        {
            this.LoadSettings();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
        }
    }
}
