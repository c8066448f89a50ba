/*
 * Button that paints a filled triangle over its normal face. OnPaint lets the base draw first,
 * then fills the three points from GetArrowPoints in ForeColor, or in the gray text color when the
 * button is disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	/// <summary>
	/// Button painted as a triangle pointing in AllowType's direction, in ForeColor.
	/// </summary>
	public class ButtonArrow : System.Windows.Forms.Button
	{
		public enum Allowtype { Up, Down, Left, Right }

		private Allowtype _allowType = Allowtype.Up;

		public Allowtype AllowType
		{
			get { return _allowType; }
			set
			{
				_allowType = value;
				// Queues a repaint so a changed direction shows without other input.
				this.Invalidate();
			}
		}

		/// <summary>
		/// The triangle fills the middle half of the shorter side.
		/// </summary>
		internal Point[] GetArrowPoints()
		{
			Rectangle r = this.ClientRectangle;
			int cx = r.Width / 2;
			int cy = r.Height / 2;
			// s is a quarter of the shorter side and at least 1. A 40×24 client gives cx 20, cy 12
			// and s 6, so Up is (14,15), (26,15), (20,9).
			int s = Math.Max(1, Math.Min(r.Width, r.Height) / 4);
			switch (_allowType)
			{
				case Allowtype.Up:
					return new Point[] { new Point(cx - s, cy + s / 2), new Point(cx + s, cy + s / 2), new Point(cx, cy - s / 2) };
				case Allowtype.Down:
					return new Point[] { new Point(cx - s, cy - s / 2), new Point(cx + s, cy - s / 2), new Point(cx, cy + s / 2) };
				case Allowtype.Left:
					return new Point[] { new Point(cx + s / 2, cy - s), new Point(cx + s / 2, cy + s), new Point(cx - s / 2, cy) };
				// Covers Right and any value outside the enum.
				default:
					return new Point[] { new Point(cx - s / 2, cy - s), new Point(cx - s / 2, cy + s), new Point(cx + s / 2, cy) };
			}
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			using (SolidBrush b = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.GrayText))
			{
				pevent.Graphics.FillPolygon(b, GetArrowPoints());
			}
		}
	}
}
