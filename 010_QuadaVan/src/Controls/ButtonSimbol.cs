/*
 * A Button whose caption is drawn by hand. The string in Text2 is painted twice: first as a solid
 * shadow offset by ShadowDepth, then, only while the control is enabled, in a two-color linear
 * gradient on top. Text is pinned to an empty string, so the base button paints its body and
 * border but no caption of its own. The gradient brush, its pen and the layout rectangle are
 * rebuilt from the current size whenever a face color, the gradient mode or the size changes; the
 * shadow brush is rebuilt when ColorShadow changes. SuspendPaint lets a caller change the shadow,
 * color and gradient properties without a repaint after each one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace QuadaVan.Controls
{
	/// <summary>
	/// ButtonSimbol の概要の説明です。
	/// </summary>
	public class ButtonSimbol : System.Windows.Forms.Button, ILinearGradientButton
	{
		/// <summary>
		/// Layout rectangle for both text passes. CreateFaceBrush sets it to the full client area,
		/// so it matches the size at the last brush rebuild.
		/// </summary>
		private System.Drawing.RectangleF _rgnStop;
		/// <summary>
		/// Offset of the shadow pass in pixels; (0,0) turns the shadow pass off in DoPaintTo.
		/// </summary>
		private System.Drawing.SizeF _depthShadow;
		/// <summary>
		/// While true, the ShadowDepth, color and GradientMode setters skip Invalidate.
		/// </summary>
		private bool _suspend;

        private bool _selectable;

		private string _text2;
		private System.Drawing.Color _colorFace1;
		private System.Drawing.Color _colorFace2;
		private System.Drawing.Color _colorShadow;//背面の色

		/// <summary>
		/// Brush and pen pairs: each pen is built from its brush, and both are disposed and
		/// replaced together.
		/// </summary>
		private System.Drawing.Drawing2D.LinearGradientBrush _brushFace = null;
		private System.Drawing.Drawing2D.LinearGradientMode _gradiendMode;
		private System.Drawing.SolidBrush _brushBack = null;		
		private System.Drawing.Pen _penFace = null;		
		private System.Drawing.Pen _penBack = null;	
	
		private System.Drawing.StringFormat _sf;

		private System.ComponentModel.IContainer components;

		public ButtonSimbol()
		{
			InitializeComponent();
			_rgnStop	= new System.Drawing.RectangleF();
			_colorFace1 = System.Drawing.Color.WhiteSmoke;
			_colorFace2 = System.Drawing.Color.Chartreuse;
			_colorShadow= System.Drawing.Color.DimGray;
			_depthShadow= new System.Drawing.SizeF(0.5f,0.5f);
			_gradiendMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			// The alignment and flag changes below act on this clone, and Align and AlignVertical
			// later change the same instance.
			_sf			= System.Drawing.StringFormat.GenericTypographic.Clone() as System.Drawing.StringFormat;
			_sf.Alignment = StringAlignment.Center;
			_sf.LineAlignment = StringAlignment.Center;
			// NoClip lets text, including the offset shadow, draw past the layout rectangle;
			// NoWrap keeps Text2 on one line.
			_sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap | System.Drawing.StringFormatFlags.NoClip;

			Text2		= "";
			_suspend	= false;
            this.Selectable = false;
			// Both brushes must exist before the first paint, because DoPaintTo uses them without
			// null checks.
			CreateFaceBrush();
			CreateBackBrush();
		}
		public bool SuspendPaint
		{
			get
			{
				return this._suspend;
			}
			set
			{
				// Only the change from false to true invalidates, queuing one repaint; turning
				// suspension off does not repaint.
				if( value && !this._suspend )
				{
					this._suspend = value;
					this.Invalidate();
					return;
				}
				this._suspend = value;
			}
		}

        /// <summary>
        /// Selectableプロパティを追加する。
        /// ボタンでフォーカスを受け取らない様にする。
        /// </summary>
        [DefaultValue(false),Category("x1")]
        public bool Selectable
        {
            get
            {
                return this._selectable;
            }
            set
            {
                // ControlStyles.Selectable decides whether WinForms gives the control focus; the
                // field only mirrors the flag for the getter.
                this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, value);
                this._selectable = value;
            }
        }
        //==========
		[Category("x2")]
		public System.Drawing.SizeF ShadowDepth
		{
			get
			{
				return this._depthShadow;
			}
			set
			{
				this._depthShadow = value;
				if( !this._suspend )
					this.Invalidate();
			}
		}
		/// <summary>
		/// Designer serialization hook: ShadowDepth is written out only when it differs from the
		/// constructor default of 0.5 by 0.5. The other ShouldSerialize methods follow the same
		/// rule for their own defaults.
		/// </summary>
		public bool ShouldSerializeShadowDepth()
		{
			return !(this._depthShadow.Equals( new SizeF( 0.5f,0.5f)));
		}
		//==========
		[Category("x2")]
		public System.Drawing.Color ColorFace1
		{
			get
			{
				return this._colorFace1;
			}
			set
			{
				this._colorFace1 = value;
				CreateFaceBrush();
				if( !this._suspend )
					this.Invalidate();
			}
		}
		public bool ShouldSerializeColorFace1()
		{
			return (this._colorFace1 != System.Drawing.Color.WhiteSmoke);
		}
		//==========
		[Category("x2")]
		public System.Drawing.Color ColorFace2
		{
			get
			{
				return this._colorFace2;
			}
			set
			{
				this._colorFace2 = value;
				CreateFaceBrush();
				if( !this._suspend )
					this.Invalidate();
			}
		}
		public bool ShouldSerializeColorFace2()
		{
			return (this._colorFace2 != System.Drawing.Color.Chartreuse);
		}
		//==========
		[Category("x2")]
		public System.Drawing.Color ColorShadow
		{
			get
			{
				return this._colorShadow;
			}
			set
			{
				this._colorShadow = value;
				CreateBackBrush();
				if( !this._suspend )
					this.Invalidate();
			}
		}
		public bool ShouldSerializeColorShadow()
		{
			return (this._colorShadow != System.Drawing.Color.DimGray);
		}
		//==========
		[Category("x2")]
		public System.Drawing.Drawing2D.LinearGradientMode GradientMode
		{
			get
			{
				return this._gradiendMode;
			}
			set
			{
				this._gradiendMode = value;
				CreateFaceBrush();
				if( !this._suspend )
					this.Invalidate();
			}
		}
		public bool ShouldSerializeGradientMode()
		{
			return !(this._gradiendMode == System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
		}
		//==========
		public System.Drawing.StringAlignment Align
		{
			get
			{
				return this._sf.Alignment;
			}
			set
			{
				// Takes effect on the next paint, whatever the state of SuspendPaint.
				this._sf.Alignment = value;
				this.Invalidate();
			}
		}
		//==========
		public System.Drawing.StringAlignment AlignVertical
		{
			get
			{
				return _sf.LineAlignment;
			}
			set
			{
				_sf.LineAlignment = value;
				Invalidate();
			}
		}
		//==========
		public bool ShouldSerializeAlignVertical()
		{
			return !(_sf.LineAlignment == StringAlignment.Center);
		}
		//==========
		public bool ShouldSerializeAlign()
		{
			return !(_sf.Alignment == StringAlignment.Center);
		}
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size( 32,24 );
			}
		}
		public string Text2
		{
			get
			{
				return _text2;
			}
			set
			{
				// Clearing base.Text keeps the stock button renderer from drawing a second caption
				// under the hand-drawn one.
				_text2 = value;
				base.Text = "";
				Invalidate();
			}
		}
		/// <summary>
		/// Any text assigned through Text, including by the designer, is discarded; the caption
		/// lives only in Text2.
		/// </summary>
		public override string Text
		{
			get
			{
				return "";
			}
			set
			{
				base.Text = "";
			}
		}
		/// <summary>
		/// Sizes the gradient to the whole client rectangle, so the color sweep spans the button
		/// rather than just the glyphs.
		/// </summary>
		private void CreateFaceBrush()
		{
			
			if( this._brushFace != null )
			{
				this._brushFace.Dispose();
				this._brushFace = null;

				if( this._penFace != null )
					this._penFace.Dispose();
				this._penFace = null;
			}
			
			// Create gradient brushes.
			
			Rectangle rect = new Rectangle( 0, 0, this.Width, this.Height );
			// Math.Max keeps the brush rectangle at least 1 by 1 when the control is sized to
			// zero; _rgnStop below keeps the real size.
			this._brushFace = new System.Drawing.Drawing2D.LinearGradientBrush( 
				new Rectangle( 0, 0, Math.Max( 1, rect.Width ), Math.Max( 1, rect.Height ) ), this._colorFace1, 
				this._colorFace2, this._gradiendMode );
			_rgnStop = new RectangleF( rect.X, rect.Y, rect.Width, rect.Height );
			// The blend reshapes the sweep: at 25% of the way along the gradient, the color is
			// already 70% of the way from ColorFace1 to ColorFace2, and it reaches ColorFace2 only
			// at the end.
			Blend b = new Blend();
			b.Factors = new float[]{0.0f, 0.7f, 1.0f};
			b.Positions = new float[]{0.0f, 0.25f, 1.0f};

			this._brushFace.Blend = b;
			this._brushFace.GammaCorrection= true;
			this._penFace = new Pen( this._brushFace );
		}
		private void CreateBackBrush()
		{
			if( this._brushBack != null )
			{
				this._brushBack.Dispose();
				this._brushBack = null;

				if( this._penBack != null )
					this._penBack.Dispose();
				this._penBack = null;
			}
			this._brushBack = new SolidBrush( this._colorShadow );
			this._penBack = new Pen( this._brushBack );
		}
		/// <summary>
		/// Releases both brush and pen pairs; it is called from Dispose.
		/// </summary>
		private void DisposeItems()
		{
			if( this._brushBack != null )
			{
				this._brushBack.Dispose();
				this._brushBack = null;

				if( this._penBack != null )
					this._penBack.Dispose();
				this._penBack = null;
			}
			
			if( this._brushFace != null )
			{
				this._brushFace.Dispose();
				this._brushFace = null;

				if( this._penFace != null )
					this._penFace.Dispose();
				this._penFace = null;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// The brush and _rgnStop are rebuilt from the new Width and Height before
			// base.OnResize raises Resize.
			CreateFaceBrush();
			this.Invalidate();
			base.OnResize (e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// base.OnPaint draws the button body first, and the text passes then paint over it.
			base.OnPaint (e);
			System.Drawing.Graphics g = e.Graphics;
			g.PixelOffsetMode	= System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			g.SmoothingMode		= System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			DoPaintTo( g );
		}
		/// <summary>
		/// Public, so the same caption can be rendered onto another Graphics. Unlike OnPaint, it
		/// sets no quality modes itself.
		/// </summary>
		public void DoPaintTo( Graphics g )
		{
			
			// The shadow is drawn first so the gradient text lands on top; a ShadowDepth of (2,2)
			// shows as a two-pixel rim to the right and below.
			if( this._depthShadow.Width != 0 || this._depthShadow.Height != 0 )
			{
				RectangleF rect = _rgnStop;
				rect.Offset( _depthShadow.Width, _depthShadow.Height );
				g.DrawString( _text2, Font, this._brushBack, rect, _sf );
			}
			// A disabled button shows only the shadow pass, or nothing at all if ShadowDepth is
			// zero.
			if( this.Enabled )
			{
				g.DrawString( _text2, Font, this._brushFace, this._rgnStop, _sf );
			}

		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Brushes and pens are released only when disposing is true.
				DisposeItems();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
