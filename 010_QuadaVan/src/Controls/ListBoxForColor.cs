/*
 * An owner-drawn list box that paints each Color item as a swatch followed by the color's name,
 * keeping one cached SolidBrush per color. Items that are not Color values go to base.OnDrawItem,
 * which raises DrawItem for any handlers.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace QuadaVan.Controls
{
	/// <summary>
	/// ListBoxForColor の概要の説明です。
	/// </summary>
	public class ListBoxForColor : System.Windows.Forms.ListBox
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Brush cache keyed by Color. Entries are created on first use and are only ever added,
		/// never removed.
		/// </summary>
		private Dictionary<Color, Brush> _brushes;
		private Brush _textBrush;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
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

		public ListBoxForColor()
		{
			this.DrawMode = DrawMode.OwnerDrawFixed;

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this._brushes = new Dictionary<Color, Brush>();

			// The initial text brush sits outside the cache, while later ForeColor changes take a
			// cached brush.
			this._textBrush = new SolidBrush( this.ForeColor );
		}
		private Brush GetBrush( Color col )
		{
			if( this._brushes.ContainsKey( col ) )
				return this._brushes[col];
			Brush brsh = new SolidBrush( col );
			this._brushes.Add( col, brsh );
			return brsh;
		}


		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				this._textBrush = GetBrush( value );
			}
		}
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			int n = e.Index;
			// The index is -1 when an empty list is painted, so it is checked before Items is
			// indexed.
			if( n >= 0 && this.Items.Count > 0 && this.Items[n] is Color )
			{
				Color col = (Color)this.Items[n];
                int w, h;
                // The swatch takes a fifth of the row width, at least 1. A 100 by 16 row gives a
                // 20 by 14 swatch at (X+1, Y+1), with the name starting at X+23.
                w = e.Bounds.Width / 5;
                if (w < 1)
                    w = 1;
                h = e.Bounds.Height - 2;
                // Rows shorter than 3 pixels keep the full height instead of a zero or negative
                // one.
                if (h < 1)
                    h = e.Bounds.Height;
				
				Graphics g = e.Graphics;
				e.DrawBackground();
				// The focus rectangle is drawn only for the selected index, not from e.State.
				if( this.SelectedIndex == n )
					e.DrawFocusRectangle();
				Rectangle rc	= new Rectangle( e.Bounds.X + 1, 
									e.Bounds.Y + 1, 
									w,
									h );
				g.FillRectangle( GetBrush( col ), rc );
				// The outline is skipped on narrow swatches; with w = Width/5, that means rows
				// under 30 pixels wide.
				if( rc.Width > 5 )
					g.DrawRectangle( Pens.Black, rc );
				g.DrawString( col.Name, 
					Font, this._textBrush, 
					e.Bounds.X + w +3, 
					e.Bounds.Y + 1 );

			}
			else
			{
				base.OnDrawItem (e);
			}
		}
	}
}
