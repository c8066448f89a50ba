/*
 * A borderless, semi-transparent form that marks where a dragged dock item would land. It draws a
 * meshed frame and an outlined caption that says whether the drop floats, docks, merges or
 * cancels. Callers move and relabel it with SetBoundsAndText or ShowTextType. For FloatOn, both
 * multiply the opacity by FloatOnOpacityRate with a cap, and for other types they restore the last
 * value set through Opacity. The caption follows the mouse cursor but stays inside a 10-pixel
 * margin and is moved off the cursor's rectangle. Drag-enter of a tab page or pane is given the
 * Move effect.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	/// <summary>
	/// Summary description for SDockDummyForm.
	/// </summary>
	internal sealed class SDockDummyForm : System.Windows.Forms.Form
	{
        public enum TextType { FloatOn, DockWith, MergeInto, Cancel  };

		private System.ComponentModel.IContainer components;
        private Pen _pen;
        private Pen _penText;
        private Brush _brush;
        /// <summary>
        /// Static and shared by every instance: it is created on the first construction, and
        /// Dispose of any instance disposes it and sets it to null, after which the next
        /// constructor creates it again.
        /// </summary>
        static StringFormat _sf;

        Control _owner;
        bool _suspend;
        /// <summary>
        /// Opacity last set through the Opacity property; the FloatOn boost is computed from it,
        /// and other text types return to it.
        /// </summary>
        double _lastOpacity;
        double _floatOnOpacityRate = 2;
        TextType _textType;

        string _textToScr;
        string _textToCli;
        string _textToMerge;
        string _textCancel;

        bool _supendTextDraw;
        /// <summary>
        /// Empty until SetCursorSize is called, in which case GetTextPoint assumes a 32x32 cursor.
        /// </summary>
        Size _cursorSize;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // The pens, brush and string format are released whether disposing is true or false.
            _owner = null;
            if (_pen != null) _pen.Dispose();
            _pen = null;
            if (_brush != null) _brush.Dispose();
            _brush = null;
            if (_penText != null) _penText.Dispose();
            _penText= null;
            if (_sf != null) _sf.Dispose();
            _sf = null;

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SDockDummyForm";
            this.Opacity = 0.2;
            this.ShowIcon=false;
            this.ShowInTaskbar=false;
            this.Text = "SDockDummyForm";
		    this.ResumeLayout(false);
		}
		#endregion

        public SDockDummyForm(Control owner, string name, Color foreCol, Color backCol)
        {
            _owner = owner;

            this.SuspendLayout();
		    InitializeComponent();
            this.Text = name;
            this.ForeColor = foreCol;
            // The caption font's pixel height, scaled by 1.1, is used as the new font's size.
            this.Font = new Font(SystemFonts.CaptionFont.FontFamily, SystemFonts.CaptionFont.Height * 1.1f);
            _textToScr = "FloatOn...";
            _textToCli = "DockWith...";
            _textToMerge = "MergeInto...";
            _textCancel = "Cancel";
            //背景
            Color newBack = MergeColor(backCol, Color.Black, 0.5);
            this.BackColor = newBack;
            //文字色
            _brush = new SolidBrush(Color.White);

            _penText = new Pen(Color.Black, 1f);
            _penText.Alignment = PenAlignment.Inset;
            //枠
            using (TextureBrush bru = SDockDummyForm.CreateMeshBrush(foreCol, newBack))
            {
                // The texture brush is disposed when the using block ends, right after the 5-pixel
                // frame pen is made from it.
                _pen = new Pen(bru, 5);
            }
            //文字配置設定用形式
            if (_sf == null)
            {
                _sf = StringFormat.GenericTypographic.Clone() as StringFormat;
                _sf.Alignment = StringAlignment.Center;
                _sf.LineAlignment = StringAlignment.Center;
            }

            // Manual placement lets the bounds set by callers take effect instead of a
            // system-chosen position.
            StartPosition = FormStartPosition.Manual;
            this.AllowDrop = true;
            this.ResumeLayout();
        }

        /// <summary>強制描画を停止するかどうか</summary>
        internal bool SupendInvalidate
        {
            get { return _suspend; }
            set
            {
                _suspend = value;
            }
        }

        [DefaultValue("FloatOn...")]
        public string TipTextFloating
        {
            get { return _textToScr; }
            set { _textToScr = value; }
        }
        [DefaultValue("DockWith...")]
        public string TipTextDocking
        {
            get { return _textToCli; }
            set { _textToCli = value; }
        }
        [DefaultValue("MergeInto...")]
        public string TipTextMerge
        {
            get { return _textToMerge; }
            set { _textToMerge = value; }
        }
        [DefaultValue("Cancel")]
        public string TipTextCancel
        {
            get { return _textCancel; }
            set { _textCancel = value; }
        }

        /// <summary>新しいOpacity値</summary>
        public new double Opacity
        {
            get { return base.Opacity; }
            // Stores the value as well as applying it, so a later switch away from FloatOn can
            // restore it.
            set { base.Opacity = value; _lastOpacity = value; }
        }

        #region いろいろ
        /// <summary>２つの色を合成する</summary>
        internal static Color MergeColor(Color col1, Color col2, double rate)
        {
            // Per-channel weighted blend with full alpha; rate 1 gives col1 and rate 0 gives col2,
            // and a rate between 0 and 1 keeps each channel in 0..255.
            return Color.FromArgb(
                (int)(rate * col1.R + (1 - rate) * col2.R),
                (int)(rate * col1.G + (1 - rate) * col2.G),
                (int)(rate * col1.B + (1 - rate) * col2.B));
        }

        /// <summary>現在のドロップ可能が示す文章タイプ</summary>
        public TextType ShowTextType
        {
            get { return _textType; }
            set
            {
                if (_textType != value)
                {
                    if (value == TextType.FloatOn)
                    {
                        _textType = value;
                        // Example with rate 2: a last opacity of 0.2 gives 0.4; 0.3 gives 0.6,
                        // which is above 0.5 and so becomes 0.5; 0.7 gives 1.4, which falls back
                        // to 0.7.
                        double op = _lastOpacity * _floatOnOpacityRate;
                        if (op > 0.5) op = Math.Max(_lastOpacity, 0.5);
                        base.Opacity = op;

                    }
                    else if (base.Opacity != _lastOpacity)
                    {
                        _textType = value;
                        base.Opacity = _lastOpacity;
                    }
                    else
                    {
                        _textType = value;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>表示テキストと位置の設定 でちらつき防止</summary>
        public void SetBoundsAndText(Rectangle bounds, TextType ttype)
        {
            bool invalid = false;
            if (_textType != ttype)
            {
                if (ttype == TextType.FloatOn)
                {
                    _textType = ttype;
                    double op = _lastOpacity * _floatOnOpacityRate;
                    if (op > 0.5) op = Math.Max(_lastOpacity, 0.5);
                    base.Opacity = op;
                    invalid = true;
                }
                else if (_textType == TextType.FloatOn)
                {
                    _textType = ttype;
                    base.Opacity = _lastOpacity;
                    invalid = true;
                }
                else
                {
                    _textType = ttype;
                    invalid = true;
                }

            }
            if (!Bounds.Equals(bounds))
            {
                // Changing the bounds or showing the form clears the flag, so the explicit
                // Invalidate at the end is skipped in those cases.
                invalid = false;
                Bounds = bounds;
            }
            if (!Visible)
            {
                //描画させるため
                invalid = false;
                // Invalidate is queued before the form becomes visible, so the first display
                // paints the current text type.
                Invalidate();
                Visible = true;

            }
            if (invalid)
            {
                Invalidate();
            }
        }


        /// <summary>FloatOn表示のときにOpacityに掛ける倍率</summary>
        public double FloatOnOpacityRate
        {
            get { return _floatOnOpacityRate; }
            set { _floatOnOpacityRate = value; }
        }

        /// <summary>表示し、必要ならオーナーのFormをアクティブにする</summary>
        internal void Show(IWin32Window owner, bool dontActivate)
        {
            base.Show(owner);
            // When dontActivate is true and the owner is a Form, the owner is activated again
            // after the show.
            if (dontActivate && owner is Form)
            {
                (owner as Form).Activate();
            }
        }
        public void Show(IWin32Window owner, double opacity)
        {
            // Starting at zero before the show, then setting the value through the property,
            // records it in _lastOpacity.
            base.Opacity = 0;
            base.Show(owner);
            Opacity = opacity;
        }
        #endregion
        #region 描画
        /// <summary>文章描画をサスペンドするor描画させる</summary>
		public bool SupendTextDraw
		{
			get { return _supendTextDraw; }
			set {_supendTextDraw = value;}
		}


        /// <summary>描画</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            // Insets by half the pen width plus one on each side; with the 5-pixel pen, (int)5/2
            // is 2, so each side moves in by 3.
            rect.Inflate(-(int)_pen.Width / 2 - 1, -(int)_pen.Width / 2 - 1);
            Graphics g = e.Graphics;
            g.DrawRectangle(_pen, rect);
            if (!this._supendTextDraw)
            {
                string text = null;
                switch (_textType)
                {
                    case TextType.FloatOn: text = _textToScr; break;
                    case TextType.DockWith: text = _textToCli; break;
                    case TextType.MergeInto: text = _textToMerge; break;
                    default: text = _textCancel; break;
                }

                RectangleF textPoint = GetTextPoint(text, g);
                GraphicsPath gpath = new GraphicsPath();
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The text is turned into a path so it can get a 1-pixel black outline and a white
                // fill.
                gpath.AddString(text,
                    Font.FontFamily, (int)FontStyle.Regular,
                    Font.Size, textPoint, StringFormat.GenericDefault);
                g.DrawPath(_penText, gpath);
                g.FillPath(_brush, gpath);

            }
        }

        /// <summary>カーソルから描画する文章の位置を取得する</summary>
        private RectangleF GetTextPoint(string text, Graphics g)
        {
            Point pt = PointToClient(Cursor.Position);
            SizeF szf = g.MeasureString(text, this.Font);
            // Clamps the cursor position to 10 pixels from each edge, allowing for the text size;
            // with a width of 300 and a 100-pixel-wide text, x ranges over 10..190, so a cursor at
            // 250 gives 190. Text wider than the range yields 10.
            float x = Math.Max(10, Math.Min(ClientSize.Width - 10 - szf.Width, pt.X));
            float y = Math.Max(10, Math.Min(ClientSize.Height - 10 - szf.Height, pt.Y));
            //カーソル
            Cursor cursor = Cursor.Current;
            //カーソルサイズ
            if (_cursorSize.IsEmpty)
            {
                _cursorSize = new Size(32, 32);
            }
            Rectangle rectCursor = new Rectangle(
                    pt.X - cursor.HotSpot.X,
                    pt.Y - cursor.HotSpot.Y,
                    _cursorSize.Width, _cursorSize.Height);
            Rectangle rectText = new Rectangle((int)x, (int)y, (int)szf.Width, (int)szf.Height);
            //カーソルとテキストが重なるとき
            if (rectCursor.IntersectsWith(rectText))
            {
                //下配置
                if (rectCursor.Bottom + szf.Height < ClientSize.Height - 10)
                {
                    // When the text overlaps the cursor, it tries positions in this order: below,
                    // above, left, right. Below starts one text height under the cursor's bottom
                    // edge.
                    return new RectangleF(x, rectCursor.Bottom + szf.Height, szf.Width, szf.Height);
                }
                else if (rectCursor.Y - szf.Height > 10)
                {
                    return new RectangleF(x, rectCursor.Y - szf.Height, szf.Width, szf.Height);
                }
                else if (rectCursor.Left - szf.Width > 10)
                {
                    return new RectangleF(rectCursor.Left - szf.Width, y, szf.Width, szf.Height);
                }
                else if (rectCursor.Right + szf.Width < ClientSize.Width - 10)
                {
                    // If no side fits, control falls through to the clamped position, even though
                    // it overlaps the cursor.
                    return new RectangleF(rectCursor.Right, y, szf.Width, szf.Height);
                }
            }

            return new RectangleF(x, y, szf.Width, szf.Height);
        }

        /// <summary>網目状のブラシを作る</summary>
        public static TextureBrush CreateMeshBrush(Color col1, Color col2)
        {
            // A 2x2 tile with col2 on one diagonal and col1 elsewhere repeats as a checkerboard
            // mesh.
            using (Bitmap bmp = new Bitmap(2, 2))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(col1);
                bmp.SetPixel(0, 0, col2);
                bmp.SetPixel(1, 1, col2);
                return new TextureBrush(bmp);
            }
        }

        #endregion

        #region ドラッグ
        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

            // Tab pages are recognised by type; any other drag data is read through GetDragData
            // and must be an SDockPane.
            if (drgevent.Data.GetDataPresent(typeof(SDockTabPage)))
            {
                drgevent.Effect = DragDropEffects.Move;
                return;
            }

            object obj = this.GetDragData(drgevent);

            if (obj is SDockPane)
            {
                drgevent.Effect = DragDropEffects.Move;
                return;
            }
        }

        private object GetDragData(System.Windows.Forms.DragEventArgs drgevent)
        {
            string[] formats = drgevent.Data.GetFormats(); 

            // Only data offered in exactly one format is read; anything else yields null, and the
            // effect stays as the base handler left it.
            if ((formats == null) || (formats.Length != 1))
                return (null);
            
            return drgevent.Data.GetData(formats[0]);
        }

        protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
        }
        public void SetCursorSize(Size sz)
        {
            // Replaces the 32x32 default used to build the cursor rectangle in GetTextPoint.
            _cursorSize = sz;
        }

        #endregion
    }
}
