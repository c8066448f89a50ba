/*
 * A user control that wraps a docked rich text box, forwards its text, font and colors to that
 * box, and gives it a styled right-click menu. On load it reads an assembly file from disk into
 * memory, loads it and calls a settings method by reflection, passing the control. It then copies
 * its own colors and font to the inner box and wires the single menu item. That item loads the
 * same assembly file again and shows one of its types as a modal dialog. A painter object styles
 * the menu with a black or a white theme, chosen by a flag shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Zenronex.Data;

namespace SignalActiveX
{
    public partial class CustomTextBox : UserControl
    {
        /// <summary>
        /// Registered with the context menu in the constructor; every theme change writes its
        /// colors here.
        /// </summary>
        private tsPainter _tsPainter;

        //Black or White ContextMenu style
        private static bool _blackContextMenu = true;

        /// <summary>
        /// The backing field is static, so setting this on one control changes the flag for every
        /// instance, but only this instance's menu is restyled.
        /// </summary>
        [Category("Configuration")]
        [Browsable(true)]
        [DefaultValue(true), Description("Black Context Menu")]
        public bool XBlackContextMenu
        {
            get
            {
                return _blackContextMenu;
            }
            set
            {
                _blackContextMenu = value;

                // Needs _tsPainter to exist already, which is why the constructor creates it
                // before assigning this property.
                BlackWhiteContextMenu();
            }
        }

        /// <summary>
        /// Both properties pass straight through to the inner rich text box and keep no state of
        /// their own.
        /// </summary>
        public bool Multiline { get { return richTextBox1.Multiline; } set { richTextBox1.Multiline = value; } }
        public bool WordWrap { get { return richTextBox1.WordWrap; } set { richTextBox1.WordWrap = value; } }

        /// <summary>
        /// The text lives only in the inner rich text box, so the base control's own text is never
        /// read or written.
        /// </summary>
        public override string Text
        {
            get { return richTextBox1.Text; }
            set { richTextBox1.Text = value; }
        }
        public CustomTextBox()
        {
            InitializeComponent();

            // create a menu painter
            _tsPainter = new tsPainter();

            // The menu is registered before the theme is applied, so the first styling pass
            // already reaches it.
            _tsPainter.Add(cmsNewsStoryBody);

            // set tooltip delay and visible times
            _tsPainter.ToolTipDelayTime = 1500;
            _tsPainter.ToolTipVisibleTime = 2000;

            // Each new instance resets the shared flag to black, overriding a white choice made on
            // any other instance.
            XBlackContextMenu = true;
       }
        private void richTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri uri;
            if (!Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri))
            {
                if (!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + e.LinkText, UriKind.Absolute, out uri))
                {
                    return;
                }
            }

            // Only these five schemes are launched; any other scheme, such as file, does nothing.
            if (uri.Scheme == Uri.UriSchemeHttp
                || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeFtp
                || uri.Scheme == Uri.UriSchemeMailto
                || uri.Scheme == Uri.UriSchemeNews)
            {
                Process.Start(uri.AbsoluteUri);
            }
        }
        /// <summary>
        /// Does nothing when the file is absent. Otherwise it loads the file's bytes as an
        /// assembly, creates the named type with its parameterless constructor and invokes the
        /// named method. That method gets two arguments: a label string and a three-slot array that
        /// holds this control in its middle slot. Any exception along the way is caught and
        /// ignored, so the control keeps its current settings.
        /// </summary>
        private void ZApplyXMLSettings()
        {
            string xfn = Path.Combine(Application.StartupPath, "BraraVo.dll");
            FileInfo fInfo = new FileInfo(xfn);

            if (fInfo.Exists)
            {
                try
                {
                    BinaryReader b = new BinaryReader(File.Open(xfn, System.IO.FileMode.Open));
                    // The file length is cast to int, so the whole file must fit in a single
                    // array.
                    byte[] ba = b.ReadBytes((int)fInfo.Length);
                    b.Close();

                    Assembly asm = Assembly.Load(ba);
                    Type T1 = asm.GetType("BraraVo.ExStuff");


                    object[] args = new object[]{
						"News Story",
						new object[]{
								null
								, this
								, null
						}
					};

                    object obj = Activator.CreateInstance(T1);
                    T1.InvokeMember("ExApplyXMLSettings", BindingFlags.InvokeMethod, null, obj, args);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Settings from the assembly are applied first, then the control's colors and font are
        /// copied to the inner box, so the box matches whatever the settings left on the control.
        /// </summary>
        private void CustomTextBox_Load(object sender, EventArgs e)
        {
            ZApplyXMLSettings();
            richTextBox1.BackColor = this.BackColor;
            richTextBox1.ForeColor = this.ForeColor;
            richTextBox1.Font = this.Font;


            // init adds a new Click handler each time it runs, so it must run only once per
            // control.
            init();
            tsmFontColor.Visible = true;
        }
        private void init()
        {
            tsmFontColor.Click += (sender, e) =>
            {
                ToolStripMenuItem tsm = sender as ToolStripMenuItem;
                if (tsm != null)
                {
                    // Closes the item's drop-down before the modal dialog opens.
                    tsm.HideDropDown();
                }

                const string XdllFileNameAndPath = @"BraraVo.dll";
                // The path comes from UserInfo.RunDirectory, not the startup path used by
                // ZApplyXMLSettings, so the two lookups can hit different folders.
                string XdllFileName = Path.Combine(UserInfo.RunDirectory, XdllFileNameAndPath);
                FileInfo Xfi1 = new FileInfo(XdllFileName);
                if (Xfi1.Exists)
                {
                    BinaryReader Xbr = new BinaryReader(File.Open(XdllFileName, FileMode.Open));
                    byte[] Xba1 = Xbr.ReadBytes((int)Xfi1.Length);
                    Xbr.Close();

                    Assembly XasmLb = Assembly.Load(Xba1);
                    Type XtLb1 = XasmLb.GetType("BraraVo.BraraVoPropDialog");
                    string XsType = "News Story";
                    // The control goes in slot 1 of the inner array and a string from
                    // SignalsManager in slot 3. The dialog type must have a constructor that
                    // accepts these two arguments.
                    object[] XargsLb1 = new object[]{
                                        XsType,
                                        new object[]{
                                                null
                                                , this
                                                , null
                                                , SignalsManager.Instance.CommAppData.ToString()
                                        }
                                    };
                    object XobjLb1 = Activator.CreateInstance(XtLb1, XargsLb1);

                    Form XfoLb1 = null;
                    // An object that is not a Form is created but never shown.
                    if (XobjLb1 is Form)
                    {
                        XfoLb1 = (Form)XobjLb1;
                        XfoLb1.ShowDialog();
                    }
                }
            };
        }

        /// <summary>
        /// The point comes from the rich text box's own mouse event, so it is already in that box's
        /// client coordinates.
        /// </summary>
        private void richTextBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cmsNewsStoryBody.Show(richTextBox1, new Point(e.X, e.Y));
            }
        }

        private void CustomTextBox_ForeColorChanged(object sender, EventArgs e)
        {
            richTextBox1.ForeColor = this.ForeColor;
        }

        private void CustomTextBox_FontChanged(object sender, EventArgs e)
        {
            richTextBox1.Font = this.Font;
        }

        private void CustomTextBox_BackColorChanged(object sender, EventArgs e)
        {
            richTextBox1.BackColor = this.BackColor;
        }
        /// <summary>
        /// The two branches exclude each other. A property set in only one branch, such as the
        /// gradient blend or MenuImageMarginGradientEnd, keeps its old value after switching back
        /// to the other theme.
        /// </summary>
        private void BlackWhiteContextMenu()
        {
            if (_blackContextMenu)
            {
                _tsPainter.ButtonGradientBegin = Color.FromArgb(0, 0, 0);
                _tsPainter.ButtonGradientEnd = Color.FromArgb(138, 138, 138);
                _tsPainter.DropArrowColor = Color.Lime;
                _tsPainter.SeperatorInnerColor = Color.FromArgb(255, 207, 207, 207);
                _tsPainter.SeperatorOuterColor = Color.FromArgb(255, 47, 47, 47);
                _tsPainter.MenuStripBorderColor = Color.FromArgb(138, 138, 138);
                _tsPainter.ToolStripBorderColor = Color.FromArgb(138, 138, 138);
                _tsPainter.StatusStripBorderColor = Color.FromArgb(138, 138, 138);

                _tsPainter.MenuStyle = MenuType.Custom;

                _tsPainter.MenuBackGroundColor = Color.FromArgb(0, 0, 0);
                _tsPainter.MenuForeColor = Color.White;
                _tsPainter.MenuFocusedForeColor = Color.LightSkyBlue;
                // The first argument is alpha, so this color is fully transparent.
                _tsPainter.MenuImageMarginGradientBegin = Color.FromArgb(0, 42, 42, 42);

                _tsPainter.MenuItemForeColor = Color.White;
                _tsPainter.MenuItemFocusedForeColor = Color.LightSkyBlue;
            }

            if (!_blackContextMenu)
            {
                Blend blend = new Blend();

                // set a gradient blend
                blend.Positions = new float[] { 0f, 0.4f, 0.5f, 0.8f, 1f };
                // At 40% of the length the gradient is 20% of the way to its end color. It reaches
                // the full end color at 80% and falls back to 60% at the far edge.
                blend.Factors = new float[] { 0f, 0.2f, 0.5f, 1.0f, 0.6f };

                // assign the same gradient blend to all menus
                _tsPainter.ToolStripGradientBlend = blend;
                _tsPainter.StatusStripGradientBlend = blend;
                _tsPainter.MenuStripGradientBlend = blend;

                _tsPainter.MenuBackGroundColor = Color.FromArgb(255, 245, 245, 245);
                _tsPainter.MenuForeColor = Color.Black;
                _tsPainter.MenuFocusedForeColor = Color.LimeGreen;
                _tsPainter.MenuImageMarginGradientBegin = Color.FromArgb(255, 245, 245, 245);
                _tsPainter.MenuImageMarginGradientEnd = Color.FromArgb(255, 245, 245, 245);
                _tsPainter.MenuItemForeColor = Color.Black;
                _tsPainter.MenuItemFocusedForeColor = Color.LimeGreen;

                _tsPainter.MenuStyle = MenuType.Vista;
                _tsPainter.ButtonBorderColor = Color.FromArgb(116, 116, 116);
                _tsPainter.ButtonGradientBegin = Color.FromArgb(116, 116, 116);
                _tsPainter.ButtonGradientEnd = Color.Silver;
                _tsPainter.ButtonForeColor = Color.White;
                _tsPainter.ButtonFocusedForeColor = Color.CornflowerBlue;
            }

            // Invalidate followed by Refresh makes the menu repaint at once with the new colors.
            cmsNewsStoryBody.Invalidate();
            cmsNewsStoryBody.Refresh();
        }
    }
}
