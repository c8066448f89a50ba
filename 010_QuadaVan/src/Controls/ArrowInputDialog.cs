/*
 * Shows a borderless, half-transparent 100×100 pad of eight arrow buttons that raises ClickedArrow
 * as scroll steps. Pressing an arrow reads the direction template in its Tag, raises the event
 * once, clips the cursor to that button and starts a 100 ms timer. The timer repeats the step
 * until ResetState runs, which happens on release, on hiding, on deactivation or when the pointer
 * leaves the pad. RefleshScrollPoint stores a position that OnPaint draws as orange crosshair
 * lines in the centre square between the inner arrows.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

namespace QuadaVan.Controls
{
	public class ArrowInputDialog : Form
	{
		private System.ComponentModel.IContainer components;
		private ButtonArrow buttonArrowUp;
		private ButtonArrow buttonArrowDown;
		private ButtonArrow buttonArrowRight;
		private ButtonArrow buttonArrowLeft;

		private ButtonArrow buttonArrowUpL;
		private ButtonArrow buttonArrowDownL;
		private ButtonArrow buttonArrowLeftL;
		private ButtonArrow buttonArrowRightL;

		private System.Windows.Forms.Timer _timer;
		/// <summary>
		/// Snapshot of the pressed arrow's template, read by each timer tick, which has no sender
		/// to tell it which button is held.
		/// </summary>
		private Orientation _oriTemp;
		private int _direTemp;
		private bool _islTemp;
		private MouseEventHandler _eventDown;
		private MouseEventHandler _eventUp;

		/// <summary>
		/// The pen is disposed and the owner dropped even when disposing is false; designer
		/// components are released only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_pointPen != null)
			{
				_pointPen.Dispose();
				_pointPen = null;
			}
			_owner = null;

			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonArrowDown = new ButtonArrow();
			this.buttonArrowUp = new ButtonArrow();
			this.buttonArrowLeft = new ButtonArrow();
			this.buttonArrowRight = new ButtonArrow();
			this.buttonArrowUpL = new ButtonArrow();
			this.buttonArrowDownL = new ButtonArrow();
			this.buttonArrowLeftL = new ButtonArrow();
			this.buttonArrowRightL = new ButtonArrow();
			this.SuspendLayout();
			// 
			// buttonArrowDown
			// 
			this.buttonArrowDown.AllowType = ButtonArrow.Allowtype.Down;
			this.buttonArrowDown.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowDown.Location = new System.Drawing.Point(30, 60);
			this.buttonArrowDown.Margin = new System.Windows.Forms.Padding(0);
			this.buttonArrowDown.Name = "buttonArrowDown";
			this.buttonArrowDown.Size = new System.Drawing.Size(40, 17);
			this.buttonArrowDown.TabIndex = 0;
			this.buttonArrowDown.UseVisualStyleBackColor = true;
			// 
			// buttonArrowUp
			// 
			this.buttonArrowUp.AllowType = ButtonArrow.Allowtype.Up;
			this.buttonArrowUp.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowUp.Location = new System.Drawing.Point(30, 23);
			this.buttonArrowUp.Margin = new System.Windows.Forms.Padding(0);
			this.buttonArrowUp.Name = "buttonArrowUp";
			this.buttonArrowUp.Size = new System.Drawing.Size(40, 17);
			this.buttonArrowUp.TabIndex = 0;
			this.buttonArrowUp.UseVisualStyleBackColor = true;
			// 
			// buttonArrowLeft
			// 
			this.buttonArrowLeft.AllowType = ButtonArrow.Allowtype.Left;
			this.buttonArrowLeft.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowLeft.Location = new System.Drawing.Point(23, 30);
			this.buttonArrowLeft.Margin = new System.Windows.Forms.Padding(0);
			this.buttonArrowLeft.Name = "buttonArrowLeft";
			this.buttonArrowLeft.Size = new System.Drawing.Size(17, 40);
			this.buttonArrowLeft.TabIndex = 0;
			this.buttonArrowLeft.UseVisualStyleBackColor = true;
			// 
			// buttonArrowRight
			// 
			this.buttonArrowRight.AllowType = ButtonArrow.Allowtype.Right;
			this.buttonArrowRight.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowRight.Location = new System.Drawing.Point(60, 30);
			this.buttonArrowRight.Margin = new System.Windows.Forms.Padding(0);
			this.buttonArrowRight.Name = "buttonArrowRight";
			this.buttonArrowRight.Size = new System.Drawing.Size(17, 40);
			this.buttonArrowRight.TabIndex = 0;
			this.buttonArrowRight.UseVisualStyleBackColor = true;
			// 
			// buttonArrowUpL
			// 
			this.buttonArrowUpL.AllowType = ButtonArrow.Allowtype.Up;
			this.buttonArrowUpL.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowUpL.Location = new System.Drawing.Point(30, 0);
			this.buttonArrowUpL.Name = "buttonArrowUpL";
			this.buttonArrowUpL.Size = new System.Drawing.Size(40, 23);
			this.buttonArrowUpL.TabIndex = 1;
			this.buttonArrowUpL.UseVisualStyleBackColor = true;
			//
			// buttonArrowDownL
			//
			this.buttonArrowDownL.AllowType = ButtonArrow.Allowtype.Down;
			this.buttonArrowDownL.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowDownL.Location = new System.Drawing.Point(30, 77);
			this.buttonArrowDownL.Name = "buttonArrowDownL";
			this.buttonArrowDownL.Size = new System.Drawing.Size(40, 23);
			this.buttonArrowDownL.TabIndex = 2;
			this.buttonArrowDownL.UseVisualStyleBackColor = true;
			//
			// buttonArrowLeftL
			//
			this.buttonArrowLeftL.AllowType = ButtonArrow.Allowtype.Left;
			this.buttonArrowLeftL.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowLeftL.Location = new System.Drawing.Point(0, 30);
			this.buttonArrowLeftL.Name = "buttonArrowLeftL";
			this.buttonArrowLeftL.Size = new System.Drawing.Size(23, 40);
			this.buttonArrowLeftL.TabIndex = 3;
			this.buttonArrowLeftL.UseVisualStyleBackColor = true;
			
			//
			// buttonArrowRightL
			//
			this.buttonArrowRightL.AllowType = ButtonArrow.Allowtype.Right;
			this.buttonArrowRightL.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.buttonArrowRightL.Location = new System.Drawing.Point(77, 30);
			this.buttonArrowRightL.Name = "buttonArrowRightL";
			this.buttonArrowRightL.Size = new System.Drawing.Size(23, 40);
			this.buttonArrowRightL.TabIndex = 3;
			this.buttonArrowRightL.UseVisualStyleBackColor = true;
			// 
			// AutoScrollInputer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(128,128,255);
			this.ClientSize = new System.Drawing.Size(100, 100);
			this.Controls.Add(this.buttonArrowRightL);
			this.Controls.Add(this.buttonArrowLeftL);
			this.Controls.Add(this.buttonArrowDownL);
			this.Controls.Add(this.buttonArrowUpL);
			this.Controls.Add(this.buttonArrowDown);
			this.Controls.Add(this.buttonArrowUp);
			this.Controls.Add(this.buttonArrowLeft);
			this.Controls.Add(this.buttonArrowRight);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

			this.Name = "ArrowInputDialog";
			this.Opacity = 0.5;
			this.Text = "AutoScrollInputer";
			this.TransparencyKey = System.Drawing.Color.FromArgb(128,128,255);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// While no handler is attached, a press neither raises anything nor starts the timer, but
		/// the cursor is still clipped to the button.
		/// </summary>
		private ClickedArrowEventHandler _clickedArrow = null;
		/// <summary>
		/// 点击事件
		/// </summary>
		public event ClickedArrowEventHandler ClickedArrow
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_clickedArrow += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_clickedArrow -= value;
			}
		}

		public ArrowInputDialog()
		{
			this.ShowInTaskbar = false;
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InitializeComponent();
			_timer = new System.Windows.Forms.Timer();
			_timer.Tick += new EventHandler(_timer_Tick);
			_timer.Interval = 100;
			// Direction is +1 for down or right and -1 for up or left; IsLarge is true only for
			// the outer L buttons.
			buttonArrowDown.Tag = new ClickedArrowEventArgs(Orientation.Vertical, 1, false);
			buttonArrowUp.Tag = new ClickedArrowEventArgs(Orientation.Vertical, -1, false);
			buttonArrowRight.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, 1, false);
			buttonArrowLeft.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, -1, false);
			buttonArrowDownL.Tag = new ClickedArrowEventArgs(Orientation.Vertical, 1, true);
			buttonArrowUpL.Tag = new ClickedArrowEventArgs(Orientation.Vertical, -1, true);
			buttonArrowRightL.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, 1, true);
			buttonArrowLeftL.Tag = new ClickedArrowEventArgs(Orientation.Horizontal, -1, true);
			this._eventUp = new MouseEventHandler(this.EventArrow_MouseUp);
			this._eventDown = new MouseEventHandler(this.EventArrow_MouseDown);
			this.buttonArrowDown.MouseDown += this._eventDown;
			this.buttonArrowUp.MouseDown += this._eventDown;
			this.buttonArrowRight.MouseDown += this._eventDown;
			this.buttonArrowLeft.MouseDown += this._eventDown;
			this.buttonArrowDown.MouseUp += this._eventUp;
			this.buttonArrowUp.MouseUp += this._eventUp;
			this.buttonArrowRight.MouseUp += this._eventUp;
			this.buttonArrowLeft.MouseUp += this._eventUp;

			this.buttonArrowDownL.MouseDown += this._eventDown;
			this.buttonArrowUpL.MouseDown += this._eventDown;
			this.buttonArrowRightL.MouseDown += this._eventDown;
			this.buttonArrowLeftL.MouseDown += this._eventDown;
			this.buttonArrowDownL.MouseUp += this._eventUp;
			this.buttonArrowUpL.MouseUp += this._eventUp;
			this.buttonArrowRightL.MouseUp += this._eventUp;
			this.buttonArrowLeftL.MouseUp += this._eventUp;

			_pointPen = new Pen(Color.Orange);
			_pointPen.Width = 2.0f;
		}

		/// <summary>
		/// Stops repeating and releases the cursor clip set on mouse-down.
		/// </summary>
		private void ResetState()
		{
			_timer.Stop();
			Cursor.Clip = Rectangle.Empty;
		}

		private void EventArrow_MouseUp(object sender, MouseEventArgs e)
		{
			ResetState();
		}

		private void EventArrow_MouseDown(object sender, MouseEventArgs e)
		{
			ButtonArrow _arrow = sender as ButtonArrow;
			if (_clickedArrow != null)
			{
				ClickedArrowEventArgs c = _arrow.Tag as ClickedArrowEventArgs;
				// Shift turns a small-arrow press into a large step; _islTemp keeps only the
				// button's own flag, so Shift is read again on each tick.
				bool isl = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
				_direTemp = c.Direction;
				_oriTemp = c.Orientation;
				_islTemp = c.IsLarge;
				isl = _islTemp || isl;
				_clickedArrow(this, new ClickedArrowEventArgs(c.Orientation, c.Direction, isl));
				_timer.Start();
			}
			// Location is in client coordinates, so PointToScreen gives the screen rectangle
			// Cursor.Clip needs; while clipped, the pointer cannot leave the pressed button.
			Rectangle rect = new Rectangle(PointToScreen(_arrow.Location), _arrow.Size);
			Cursor.Clip = rect;
		}

		private void _timer_Tick(object sender, EventArgs e)
		{
			if (_clickedArrow != null)
			{
				bool isl = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
				isl = _islTemp || isl;
				// Invoke raises the handlers on the dialog's UI thread, using the same
				// Shift-or-large rule as the first step.
				this.Invoke(_clickedArrow, new Object[] { this, new ClickedArrowEventArgs(_oriTemp, _direTemp, isl) });
			}
		}

		public void Show(IWin32Window owner)
		{  
			base.Show(owner);
			_owner = owner;
		}

		private void OwnerActivate()
		{
			if (_owner != null)
			{
				Control c = _owner as Control;
				if (c is Form)
				{  
					c.SuspendLayout();
					(c as Form).Activate();
					c.Focus();
					c.ResumeLayout();
				}
				else
				{
					if (c.TopLevelControl is Form)
					{
						Form f = c.TopLevelControl as Form;
						f.SuspendLayout();
						(c.TopLevelControl as Form).Focus();
						c.Select();
						c.Focus();
						f.ResumeLayout();
					}
				}
			}
		}


		/// <summary>
		/// Runs on both show and hide, so the pad never reappears with the timer running or the
		/// cursor clipped.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			ResetState();
			base.OnVisibleChanged(e);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			this.ResetState();
			this.Hide();
			base.OnDeactivate(e);
		}

		/// <summary>
		/// Coordinates outside 0..Width-1 or 0..Height-1 mean the pointer has left the client area;
		/// the pad then hides instead of passing the move on.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.X < 0 || e.X > this.Width - 1 ||
				e.Y < 0 || e.Y > this.Height - 1)
			{
				ResetState();
				this.Hide();
			}
			else
			{
				base.OnMouseMove(e);
			}
		}


		/// <summary>
		/// The getter reads only the inner left arrow; the setter changes all four horizontal
		/// buttons together.
		/// </summary>
		public bool ArrowVisibleHorizontal
		{
			get
			{
				return this.buttonArrowLeft.Visible;
			}
			set
			{
				this.buttonArrowLeft.Visible = value;
				this.buttonArrowRight.Visible = value;
				this.buttonArrowLeftL.Visible = value;
				this.buttonArrowRightL.Visible = value;
			}
		}

		public bool ArrowVisibleVertical
		{
			get
			{
				return this.buttonArrowUp.Visible;
			}
			set
			{
				this.buttonArrowUp.Visible = value;
				this.buttonArrowDown.Visible = value;
				this.buttonArrowUpL.Visible = value;
				this.buttonArrowDownL.Visible = value;
			}
		}

		private Rectangle _pointCurrent = new Rectangle();
		private Pen _pointPen = null;
		private IWin32Window _owner = null;

		/// <summary>
		/// Repaints only when asked and visible, and then only the centre square between the inner
		/// arrows, which is 40,40 to 60,60 with the designer layout.
		/// </summary>
		public void RefleshScrollPoint(Rectangle rect, bool doinvalidate)
		{
			this._pointCurrent = rect;
			if (doinvalidate && this.Visible)
			{
				Rectangle rectinvalide = Rectangle.FromLTRB(this.buttonArrowLeft.Right,
					this.buttonArrowUp.Bottom,
					this.buttonArrowRight.Left,
					this.buttonArrowDown.Top);
				this.Invalidate(rectinvalide, false);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Y/Height is scaled over the gap between the up and down arrows: the gap is 60-40+1 =
			// 21, so Y=50 and Height=100 give 0.5*21+40+1.5 = 52, a line from x 41 to 59. A zero
			// Height skips both the line and the division.
			if (this._pointCurrent.Height > 0)
			{
				int right = buttonArrowRight.Left - 1;
				int left = buttonArrowLeft.Right + 1;
				int Y = (int)((double)this._pointCurrent.Y / (double)this._pointCurrent.Height *
					(buttonArrowDown.Top - buttonArrowUp.Bottom + 1) + buttonArrowUp.Bottom + 1.5);
				e.Graphics.DrawLine(this._pointPen, left, Y, right, Y);
			}
			// Same mapping, with X/Width scaled across the gap between the left and right arrows.
			if (this._pointCurrent.Width > 0)
			{
				int bottom = buttonArrowDown.Top - 1;
				int top = buttonArrowUp.Bottom + 1;
				int X = (int)((double)this._pointCurrent.X / (double)this._pointCurrent.Width *
					(buttonArrowRight.Left - buttonArrowLeft.Right + 1) + buttonArrowLeft.Right + 1.5);
				e.Graphics.DrawLine(this._pointPen, X, top, X, bottom);
			}
		}


	}
}
