/*
 * Extends RichTextBox with a line-number gutter, a track line under the caret's line, font-sized
 * tab stops, tab auto-indent on Enter, padding applied as the Win32 formatting rectangle, nested
 * redraw suspension and page printing through EM_FORMATRANGE. The gutter is a second, disabled
 * RichTextBox docked left inside this control. Its text is rewritten with the visible line numbers
 * when it is switched on, on vertical scroll and on resize, and its width follows the left
 * padding. The track line is drawn after each WM_PAINT, and OnSelectionChanged invalidates the
 * bands it occupies when the caret moves. The Font setter recomputes the line heights that both
 * paths use, and the constructor touches Handle, so the window handle exists once construction
 * ends.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;

namespace QuadaVan.Controls
{
    public class RichTextBoxEx : RichTextBox, ISupportBeginUpdate
    {
        #region DllImport
        /// <summary>
        /// Constants in windows
        /// </summary>
        private const uint IMF_DUALFONT = 0X00000080;
        private const uint WM_USER = 0X00000400;
        /// <summary>
        /// Language options are read and written back with EM_GETLANGOPTIONS/EM_SETLANGOPTIONS so
        /// that only the IMF_DUALFONT bit changes.
        /// </summary>
        private const uint EM_SETLANGOPTIONS = (WM_USER + 120);
        private const uint EM_GETLANGOPTIONS = (WM_USER + 121);

        [DllImport("user32.dll")]
        private static extern uint SendMessageA(IntPtr hWnd,
        uint wMsg, uint wParam, uint lParam);
        // Declare WinApi SetTabStops messaage with lParam as array of integers.
        private const int EM_SETTABSTOPS = 0x00CB;
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);

        #region Declare GetRect & SetRect

        // Structure containing area defined by 4 integers
        protected struct APIRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// Setting Width or Height moves Right or Bottom and keeps Left and Top fixed.
            /// </summary>
            public int Width
            {
                get { return (Right - Left); }
                set { Right = Left + value; }
            }

            public int Height
            {
                get { return (Bottom - Top); }
                set { Bottom = Top + value; }
            }
        }
        // Declare WinAPI GetRect & SetRect messages
        // For case where lParam is not used or is simple integer
        private const int GetRect = 178;
        private const int SetRect = 179;
        // For case where lParam is a complex structure pointer
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, ref APIRect lParam);
        #endregion
        #region Declare "scroll line to what it is"

        // Declare WinApi methods
        private const int EM_SCROLL = 0x00B5;
        #endregion
        #region Declare "scroll line by each"

        private const uint EM_GETTHUMB = 0x00BE;

        [DllImport("USER32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        #endregion
        #region Declare "print tab"

        /// <summary>
        /// Multiplies PrintPageEventArgs bounds, given in hundredths of an inch, into twips for
        /// EM_FORMATRANGE: 100 * 14.4 = 1440.
        /// </summary>
        private const double anInch = 14.4;

        private const int EM_FORMATRANGE = 0x0400 + 57;

        #endregion
        #region A lot of struct for print method

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        } 

        [StructLayout(LayoutKind.Sequential)]
        private struct CHARRANGE
        {
            public Int32 cpMin; // First character of range (0 for start of doc)
            public Int32 cpMax; // Last character of range (-1 for end of doc)
        };
        private struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        } 
        #endregion

        #endregion

        internal enum KeyDownState : int
        {
            None = 0,
            UpLast = 1,
            IsPressing = 2,
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Gutter that shows line numbers; it is created in InitializeComponent before any property
        /// setter touches it.
        /// </summary>
        private System.Windows.Forms.RichTextBox _leftText;

        /// <summary>
        /// While true, OnVScroll and OnHScroll skip the base handlers, so no Scroll events are
        /// raised and the gutter is not renumbered.
        /// </summary>
        bool _suspendScroll;

        /// <summary>
        /// Pen for the track line; its color is also the gutter's text color.
        /// </summary>
        Pen _penTrack;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _leftText = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // The gutter starts hidden; under Mono a child hidden only after it is added leaves
            // an unpainted block over the text.
            _leftText.Visible = false;
            this.Controls.Add(_leftText);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The order matters: InitializeComponent creates the gutter that the Font and ColorTrack
        /// code update, and Font must be set before TabSpaceLength, which reads Font.Size. The
        /// BeginUpdate/EndUpdate pair stops ShowTrackLine from invalidating mid-setup and repaints
        /// once at the end.
        /// </summary>
        public RichTextBoxEx()
        {
            _suspendScroll = false;
            _paddingLeftCount = 0;
            _paddingTopCount = 0;
            _padding = new Padding(0);

            this.SuspendLayout();
            InitializeComponent();
            BeginUpdate();
            this.BorderStyle = BorderStyle.None;

            this.HideSelection = true;
            _showLineIndex = false;
            SetLeftTextBox();

            this.AcceptsTab = true;

            AutoWordSelection = true;
            this.AllowDrop = true;

            this.WordWrap = false;

            // Reassigning the same font runs the overridden setter, which computes the line
            // heights, copies the font to the gutter and clears the dual-font option.
            this.Font = this.Font;
            _penTrack = new Pen(System.Drawing.SystemColors.HotTrack);
            _leftText.ForeColor = _penTrack.Color;

            AutoIndent = true;
            TabSpaceLength = 4;
            ShowTrackLine = true;


            EndUpdate();
            this.ResumeLayout(false);
        } 

        #region Property

        #region colorTrack
        [System.ComponentModel.DefaultValue("LightSteelBlue")]
        public Color ColorTrack
        {
            get
            {
                return _penTrack.Color;
            }
            // Also recolors the gutter's numbers so they match the line.
            set
            {
                _penTrack.Color = value;
                if (_leftText != null)
                {
                    _leftText.ForeColor = value;
                }
            }
        }
        #endregion

        #region TabSpaceLength
        int _tabSpaceLength;
        int _tabWidth;
        /// <summary>
        /// Converts a count of spaces into pixel tab stops. For example, Font.Size 9 gives
        /// (int)(9*72/96) = 6, so a value of 4 makes stops at 24, 48, ... up to 768 for all 32
        /// stops. Values of zero or less are ignored.
        /// </summary>
        public int TabSpaceLength
        {
            set
            {
                if (value > 0 && Font != null)
                {
                    _tabSpaceLength = value;
                    _tabWidth = value * (int)(Font.Size * 72 / 96);
                    int[] actTab = new int[32];
                    for (int i = 0; i < 32; i++)
                    {
                        actTab[i] = _tabWidth * (i + 1);
                    }

                    // The stops are applied to the whole text by selecting it all. The caret is
                    // then put back at its old start, so any selected length is collapsed.
                    int keepPos = this.SelectionStart;
                    SelectAll();
                    SelectionTabs = actTab;

                    
                    Select(keepPos, 0);
                }
            }
            get
            {
                return _tabSpaceLength;
            }
        }

        /// <summary>
        /// Tells the designer to serialize only when the length differs from the 4 set in the
        /// constructor.
        /// </summary>
        public bool ShouldSerializeTabSpaceLength()
        {
            return _tabSpaceLength != 4;
        }
        #endregion

        #region SelfIndent
        bool _autoIndent;
        [System.ComponentModel.DefaultValue(true)]
        public bool AutoIndent
        {
            set
            {
                _autoIndent = value;
            }
            get
            {
                return _autoIndent;
            }
        }
        #endregion

        [System.ComponentModel.Browsable(false)]
        private int LineIndex
        {
            get
            {
                return this.GetLineFromCharIndex(this.SelectionStart);
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(500, 300);
            }
        }

        public override System.Drawing.Font Font
        {
            set
            {
                // Line heights are computed after base.Font is assigned, so Font.Height below is
                // read from the new font. For example, Font.Height 15 gives ceil(15*1.15+1) = 19
                // pixels per painted line.
                base.Font = value;
                if (_leftText != null )
                {
                    _leftText.Font = value;
                }
                Size s = TextRenderer.MeasureText("#", value);
                _lineHeight = s.Height+2;
                _lineHeightForPaint = (int)(Math.Ceiling(Font.Height * 1.15 + 1));
                SetNoAutoFont();
            }
            get
            {
                return base.Font;
            }
        }
        /// <summary>
        /// Clears only the IMF_DUALFONT bit and keeps the other language options as the control
        /// reports them.
        /// </summary>
        private void SetNoAutoFont()
        {
            uint lOption = 0;
            lOption = SendMessageA(this.Handle, EM_GETLANGOPTIONS, 0, lOption);
            lOption &= ~IMF_DUALFONT;
            SendMessageA(this.Handle, EM_SETLANGOPTIONS, 0, lOption);
        }

        #region Padding
        float _paddingLeftCount;
        [System.ComponentModel.Browsable(false)]
        private float PaddingLeftCount
        {
            get{
                return _paddingLeftCount;
            }
            set{
                _paddingLeftCount = value;
                _padding.Left = (int)(value * Font.Size * 72 / 96);
                if (_leftText != null && _showLineIndex)
                {
                    _leftText.Width = Math.Max(_padding.Left, 0);
                }
                SetPadding(_padding);
            }
        }
        public bool ShouldSerializePaddingLeftCount()
        {
            return _paddingLeftCount != 6;
        }

        int _paddingTopCount;
        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private int PaddingTopCount
        {
            get{
                return _paddingTopCount;
            }
            set{
                _paddingTopCount =  value;
                _padding.Top = value * (int)(Font.Size);
                SetPadding(_padding);
            }
        }

        public bool ShouldSerializePaddingTopCount()
        {
            return _paddingTopCount != 0;
        }
        


        Padding _padding;
        [System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.Padding Padding
        {
            set
            {
                _padding = value;
                SetPadding(_padding);
            }
            get
            {
                return _padding;
            }
        }
        public bool ShouldSerializePaddint()
        {
            return _padding.All != 0;
        }
        private Padding GetPadding()
        {
            // Turns the formatting rectangle back into padding as its distance from each client
            // edge.
            APIRect rc = new APIRect();
            SendMessage(this.Handle, GetRect, System.IntPtr.Zero, ref rc);
            Size SzNew = ClientSize;
            return new Padding(rc.Left, rc.Top,
              SzNew.Width - rc.Right, SzNew.Height - rc.Bottom);
        }
        /// <summary>
        /// Left and top are used as given, and right and bottom are measured in from the client
        /// size. For example, a 500x300 client with left padding 40 gives the rectangle (40, 0,
        /// 500, 300).
        /// </summary>
        private void SetPadding(Padding value)
        {
            APIRect rc = new APIRect();
            rc.Left = value.Left;
            rc.Top = value.Top;
            Size SzNew = ClientSize;

            rc.Right = SzNew.Width - value.Right;
            rc.Bottom = SzNew.Height - value.Bottom;

            SendMessage(
                this.Handle,
                SetRect,
                System.IntPtr.Zero,
                ref rc);
        }
        #endregion

        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new float ZoomFactor
        {
            set{
            }
            get{
                return base.ZoomFactor;
            }
        }

        bool _showTrackLine;

        [System.ComponentModel.DefaultValue(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
        public bool ShowTrackLine
        {
            // Inside a BeginUpdate block the repaint is left to the final EndUpdate.
            set{
                _showTrackLine = value;
                if (UpdateDepth == 0)
                {
                    this.Invalidate();
                }
            }
            get{
                return _showTrackLine;
            }
        }
        
        bool _showLineIndex;
        
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowLineIndex
        {
            // _showLineIndex is set first because PaddingLeftCount and SetLeftText only act on the
            // gutter while it is true. Turning the gutter on sets the padding count to 6 and fills
            // in the numbers; turning it off clears the padding before hiding the gutter.
            set
            {
                if (value != _showLineIndex)
                {
                    _showLineIndex = value;

                    if (value)
                    {
                        _leftText.Visible = true;
                        PaddingLeftCount = 6;
                        SetLeftText();
                    }
                    else
                    {
                        PaddingLeftCount = 0;
                        _leftText.Visible = false;
                    }
                }
            }
            get
            {
                return _showLineIndex;
            }
        }

        private void ResetAutoFont()
        {
            uint lOption = 0;
            lOption = SendMessageA(this.Handle, EM_GETLANGOPTIONS, 0, lOption);
            lOption &= ~IMF_DUALFONT;
            SendMessageA(this.Handle, EM_SETLANGOPTIONS, 0, lOption);
        }

        #endregion

        private int GetIndexFromLandC(int line, int col)
        {
            int lineHeadIndex = this.GetFirstCharIndexFromLine(line);
            return lineHeadIndex + col;
        }

        public void SetSeclectionIndex(int line, int col)
        {
            int index = GetIndexFromLandC(line, col);
            // Only indexes inside the text are applied, so a position at or past Text.Length
            // leaves the caret where it is.
            if (index >= 0 && index < this.Text.Length)
            {
                this.SelectionStart = index;
            }
        }

        private int GetCurrentScrollLine()
        {
            // Returns whatever EM_GETTHUMB reports for the control, cast to int.
            int firstVisibleLine =
                (int)SendMessageA(this.Handle, EM_GETTHUMB, 0, 0);

            return firstVisibleLine;
        }

        #region leftText

        /// <summary>
        /// Sets up the gutter as a disabled, read-only box docked to the left with no scroll bars
        /// and centered text. It has no scroll bars of its own, so it lines up with the text only
        /// because SetLeftText rewrites its numbers.
        /// </summary>
        private void SetLeftTextBox()
        {

            _leftText.BackColor = System.Drawing.SystemColors.Control;
            _leftText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _leftText.Cursor = System.Windows.Forms.Cursors.Arrow;
            _leftText.DetectUrls = false;
            _leftText.Dock = System.Windows.Forms.DockStyle.Left;
            _leftText.Enabled = false;
            _leftText.Location = new System.Drawing.Point(0, 0);
            _leftText.Name = "_leftText";
            _leftText.ReadOnly = true;
            _leftText.ScrollBars = RichTextBoxScrollBars.None;
            _leftText.Size = new System.Drawing.Size(25, 25);
            _leftText.TabIndex = 0;
            _leftText.Text = "";
            _leftText.Visible = _showLineIndex;
            _leftText.BringToFront();

            _leftText.Width = _padding.Left-1;
            _leftText.Font = this.Font;
            _leftText.SelectAll();
            _leftText.SelectionAlignment = HorizontalAlignment.Center;
            _leftText.Select(0, 0);
        }

        private void SetLeftText()
        {
            if (_leftText != null && _showLineIndex)
            {
                // The first and last visible lines are found from the characters at the top-left
                // corner and at the bottom edge of the control.
                int firstIndex =
                    GetCharIndexFromPosition(new Point(0, 0));
                int firstLine = GetLineFromCharIndex(firstIndex);

                int endIndex = this.GetCharIndexFromPosition(new Point(0, this.Height));
                int endLine = this.GetLineFromCharIndex(endIndex);

                float visibleLines = 1;
                if (_lineHeight > 0)
                {
                    visibleLines = Math.Max(this.Height / _lineHeightForPaint, endLine - firstLine);
                }
                // Gutter numbers are one-based while line indexes start at zero.
                firstLine += 1;

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < visibleLines; i++)
                {
                    sb.AppendLine((firstLine++).ToString());
                } 


                _leftText.Text = sb.ToString();

                // Replacing the text resets its formatting, so the font and centering are applied
                // again each time.
                _leftText.Font = this.Font;
                _leftText.SelectAll();
                _leftText.SelectionAlignment = HorizontalAlignment.Center;
                _leftText.Select(0, 0);
            }
        }
        #endregion

        protected override void OnVScroll(EventArgs e)
        {
            if (!_suspendScroll)
            {
                base.OnVScroll(e);
                SetLeftText();
            } 
        }
        protected override void OnHScroll(EventArgs e)
        {
            if (!_suspendScroll)
            {
                base.OnHScroll(e);
            }
        }

        int _lineHeight;
        int _lineBuf;
        int _lineHeightForPaint;
        /// <summary>
        /// After the caret moves, invalidates thin bands so that the track line is erased at its
        /// old place and drawn at the new one. The y position is the caret's top plus an estimated
        /// line height, from the selection font when one exists.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            Point p = this.GetPositionFromCharIndex(this.SelectionStart);
            if (SelectionFont != null)
            {
                p.Y += (int)(Math.Ceiling(SelectionFont.Height * 1.15 + 1));
            }
            else
            {
                p.Y += _lineHeightForPaint;
            }
            // The band recorded last time is always part of the repaint region.
            Region r = new Region(_rectBuf); 

            // When the caret has left its line, the band under the previous line's first character
            // is added as well.
            if (_lineBuf != LineIndex)
            {
                Point pp = this.GetPositionFromCharIndex(GetIndexFromLandC(_lineBuf, 0));
                pp.Y += _lineHeightForPaint;
                r.Union(new Rectangle(0, pp.Y - 2, this.Width, 4));
            }
 
            // This band and line are recorded so the next selection change can erase them.
            _rectBuf = new Rectangle(0, p.Y - 2, this.Width, 4);
            _lineBuf = this.LineIndex;
            r.Union(_rectBuf);
            Invalidate(r);
        }
        
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The formatting rectangle's right and bottom depend on ClientSize, so it is reapplied
            // here, and the gutter is resized and renumbered for the new height.
            SetPadding(_padding);
            if (_leftText != null)
            {
                _leftText.Height = this.Height;
            }
            SetLeftText();
        }

        /// <summary>
        /// True between the start and end of an IME composition; painting of the track line is
        /// skipped in that time.
        /// </summary>
        bool _isUsingIME;

        protected override void WndProc(ref Message m)
        {
            // Base processing runs first, so the track line is drawn on top of what the text box
            // has painted.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 269://WM_IME_STARTCOMPOSITION,0x10D,269
                    _isUsingIME = true;
                    break;
                case 270://WM_IME_ENDCOMPOSITION,0x10E,270
                    _isUsingIME = false;
                    break;
                // On each WM_PAINT outside IME composition, OnPaint is called with a Graphics from
                // CreateGraphics covering the whole client area, so the clip test there passes
                // whenever the point lies inside the client.
                case 15://0x0F==15
                    if (!_isUsingIME)
                    {
                        using (Graphics g = this.CreateGraphics())
                        {
                            this.OnPaint(new PaintEventArgs(g, this.ClientRectangle));
                        }

                    }
                    break;

            }
        }

        Rectangle _rectBuf;
        /// <summary>
        /// Does not call the base OnPaint; it only draws the horizontal track line when its point
        /// lies in the clip rectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_showTrackLine)
            {
                Point p = this.GetPositionFromCharIndex(this.SelectionStart);
                if (SelectionFont != null)
                {
                    p.Y += (int)(Math.Ceiling(SelectionFont.Height * 1.15 + 1));
                }
                else
                {
                    p.Y += _lineHeightForPaint;
                }
                if (e.ClipRectangle.Contains(p))
                {
                    _rectBuf = new Rectangle(0, p.Y, this.Width - 1, p.Y);
                    e.Graphics.DrawLine(_penTrack, 0, p.Y, this.Width - 1, p.Y);
                }

            }
        }


        #region BeginUpdate,EndUpdate
         
        /// <summary>
        /// Nesting depth of BeginUpdate calls; only the outermost pair switches redrawing off and
        /// on.
        /// </summary>
        int _updateCount;

        const uint WM_SETREDRAW = 0x000B;
        public void BeginUpdate()
        { 
            if ((_updateCount++) == 0)
            {
                // WM_SETREDRAW with 0 stops the window from redrawing until the matching outermost
                // EndUpdate.
                SendMessageA(Handle, WM_SETREDRAW, 0, 0);
            }
        }

        public void EndUpdate()
        { 
            // Calling EndUpdate more times than BeginUpdate throws instead of letting the counter
            // go negative.
            if (_updateCount == 0)
            {
                throw new InvalidOperationException(
                "BeginUpdate,ResumePaint");
            }
            if ((--_updateCount)==0)
            {
                SendMessageA(Handle, WM_SETREDRAW, 1, 0);
                // Invalidate(true) also repaints child controls, which includes the gutter.
                Invalidate(true);
            }
        }

        public int UpdateDepth
        {
            get 
            {
                return _updateCount;
            }
        }
        #endregion

        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {

            switch (keyData)
            {
                case Keys.Enter://Keys.Return:
                    // Auto-indent copies only the leading tabs of the caret's line, which is read
                    // before Enter is processed, and spaces end the count. For example, "\t\tfoo"
                    // gives two tabs.
                    if (this.Lines.Length > 0 && _autoIndent)
                    {
                        
                        int index = LineIndex;
                        string lastLineStr = this.Lines[index] as String;
                        int i = 0;
                        for (i = 0; i < lastLineStr.Length; i++)
                        {
                            if (lastLineStr[i] != '\t')
                            {
                                break;
                            }
                        }
                        if (i > 0)
                        {
                            string tabStr = new string('\t', i);
                            // SendKeys.Send queues the tabs as keystrokes, so they are typed after
                            // the Enter itself and land on the new line.
                            SendKeys.Send(tabStr);
                        }

                    }
                    break;


            }
            return base.ProcessCmdKey(ref m, keyData);
        }


        #region PrintArea

        /// <summary>
        /// Renders characters charFrom to charTo into the margin area of the printer page. The
        /// return value is EM_FORMATRANGE's result, the index of the first character that did not
        /// fit, which can be passed back as charFrom for the next page.
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            RECT rectTo = new RECT();
            rectTo.Top = (int)(e.MarginBounds.Top * anInch);
            rectTo.Bottom = (int)(e.MarginBounds.Bottom * anInch);
            rectTo.Left = (int)(e.MarginBounds.Left * anInch);
            rectTo.Right = (int)(e.MarginBounds.Right * anInch);

            RECT rectPage = new RECT();
            rectPage.Top = (int)(e.PageBounds.Top * anInch);
            rectPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
            rectPage.Left = (int)(e.PageBounds.Left * anInch);
            rectPage.Right = (int)(e.PageBounds.Right * anInch);

            // Get device context of output device.
            IntPtr hDC = e.Graphics.GetHdc();

            FORMATRANGE fmtRange = new FORMATRANGE();
            fmtRange.chrg.cpMax = charTo;               // Indicate character from to character to 
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hDC;                    // Use the same DC for measuring and rendering
            fmtRange.hdcTarget = hDC;              // Point at printer hDC
            fmtRange.rc = rectTo;             // Indicate the area on page to print
            fmtRange.rcPage = rectPage;           // Indicate whole size of page

            IntPtr res = IntPtr.Zero;

            IntPtr wparam = IntPtr.Zero;
            // A wParam of 1 tells EM_FORMATRANGE to draw the text rather than only measure it.
            wparam = new IntPtr(1);

            // Get the pointer to the FORMATRANGE structure in memory
            IntPtr lparam = IntPtr.Zero;
            // The structure is copied into unmanaged memory so it can be passed by pointer. The
            // memory is freed and the HDC released only after SendMessage returns.
            lparam = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(
                System.Runtime.InteropServices.Marshal.SizeOf(fmtRange));
            System.Runtime.InteropServices.Marshal.StructureToPtr(fmtRange, lparam, false);

            res = SendMessage(this.Handle, EM_FORMATRANGE, wparam, lparam);

            // Free the block of memory allocated
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(lparam);

            // Release the device context handle obtained by a previous call
            e.Graphics.ReleaseHdc(hDC);

            return res.ToInt32();
        }
        #endregion 
    }
}
