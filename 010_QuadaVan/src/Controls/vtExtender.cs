/*
 * Restyles ToolStrips. Add installs one shared Renderer on a strip, walks its items and their
 * drop-downs, and hooks ItemAdded so that later items are handled too. The Renderer keeps no
 * colours of its own and reads every value from the extender while painting, so a changed property
 * shows on each strip's next repaint. Tooltips go through one owner-drawn ToolTip: entering an
 * item that has tooltip text starts a timer, the tick shows the text under the item, and leaving
 * stops both. Popup and Draw size and paint the gradient box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	/// <summary>
	/// Gives the ToolStrips handed to Add (menus, context menus, tool and status strips, and the
	/// drop-downs under them) one renderer that paints with the colours set here, read at paint
	/// time, and its own gradient tooltips shown after ToolTipDelayTime for ToolTipVisibleTime.
	/// MenuStyle selects how a selected item or pressed button is highlighted.
	/// </summary>
	public class vtExtender : Component
	{
		/// <summary>
		/// Strips already handled. Add returns early for them, so handlers are never attached twice
		/// and the recursion through drop-downs ends.
		/// </summary>
		private List<ToolStrip> _strips = new List<ToolStrip>();
		/// <summary>
		/// A single renderer, shared by every strip.
		/// </summary>
		private Renderer _renderer;
		private ToolTip _toolTip;
		private Timer _tipTimer;
		/// <summary>
		/// The item under the mouse whose tooltip is pending or shown; it is null once the mouse
		/// leaves.
		/// </summary>
		private ToolStripItem _tipItem;

		public vtExtender()
		{
			_renderer = new Renderer(this);
			_toolTip = new ToolTip();
			// Owner drawing lets Popup set the size and Draw paint the box.
			_toolTip.OwnerDraw = true;
			_toolTip.Popup += new PopupEventHandler(ToolTip_Popup);
			_toolTip.Draw += new DrawToolTipEventHandler(ToolTip_Draw);
			_tipTimer = new Timer();
			_tipTimer.Tick += new EventHandler(TipTimer_Tick);
			// The timer's Interval is the tooltip delay; ToolTipDelayTime reads and writes it
			// directly.
			_tipTimer.Interval = 500;
		}

		public vtExtender(IContainer container)
			: this()
		{
			// Registering with the container lets the form's components dispose this extender, and
			// with it the timer and tooltip.
			container.Add(this);
		}

		#region Colours and options

		private Color _buttonGradientBegin = Color.White;
		private Color _buttonGradientEnd = Color.Silver;
		private Color _buttonForeColor = Color.Black;
		private Color _buttonFocusedForeColor = Color.Black;
		private Color _buttonBorderColor = Color.Gray;
		private Color _toolStripGradientBegin = Color.White;
		private Color _toolStripGradientEnd = Color.Gainsboro;
		private Color _toolStripBorderColor = Color.Gray;
		private Color _menuStripBorderColor = Color.Gray;
		private Color _statusStripBorderColor = Color.Gray;
		private Color _dropArrowColor = Color.Black;
		private Color _seperatorInnerColor = Color.White;
		private Color _seperatorOuterColor = Color.Gray;
		private Color _menuBackGroundColor = Color.White;
		private Color _menuForeColor = Color.Black;
		private Color _menuFocusedForeColor = Color.Black;
		private Color _menuImageMarginGradientBegin = Color.White;
		private Color _menuImageMarginGradientEnd = Color.Gainsboro;
		private Color _menuItemForeColor = Color.Black;
		private Color _menuItemFocusedForeColor = Color.Black;
		private Color _toolTipGradientBegin = Color.White;
		private Color _toolTipGradientEnd = Color.Gainsboro;
		private Color _toolTipForeColor = Color.Black;
		private bool _toolTipUseIcon = false;
		private MenuType _menuStyle = MenuType.Office;
		/// <summary>
		/// All three strip kinds share ToolStripGradientBegin and End and differ only in these
		/// blends; a null blend keeps the gradient linear.
		/// </summary>
		private Blend _toolStripGradientBlend;
		private Blend _statusStripGradientBlend;
		private Blend _menuStripGradientBlend;

		public Color ButtonGradientBegin { get { return _buttonGradientBegin; } set { _buttonGradientBegin = value; } }
		public Color ButtonGradientEnd { get { return _buttonGradientEnd; } set { _buttonGradientEnd = value; } }
		public Color ButtonForeColor { get { return _buttonForeColor; } set { _buttonForeColor = value; } }
		public Color ButtonFocusedForeColor { get { return _buttonFocusedForeColor; } set { _buttonFocusedForeColor = value; } }
		public Color ButtonBorderColor { get { return _buttonBorderColor; } set { _buttonBorderColor = value; } }
		public Color ToolStripGradientBegin { get { return _toolStripGradientBegin; } set { _toolStripGradientBegin = value; } }
		public Color ToolStripGradientEnd { get { return _toolStripGradientEnd; } set { _toolStripGradientEnd = value; } }
		public Color ToolStripBorderColor { get { return _toolStripBorderColor; } set { _toolStripBorderColor = value; } }
		public Color MenuStripBorderColor { get { return _menuStripBorderColor; } set { _menuStripBorderColor = value; } }
		public Color StatusStripBorderColor { get { return _statusStripBorderColor; } set { _statusStripBorderColor = value; } }
		public Color DropArrowColor { get { return _dropArrowColor; } set { _dropArrowColor = value; } }
		public Color SeperatorInnerColor { get { return _seperatorInnerColor; } set { _seperatorInnerColor = value; } }
		public Color SeperatorOuterColor { get { return _seperatorOuterColor; } set { _seperatorOuterColor = value; } }
		public Color MenuBackGroundColor { get { return _menuBackGroundColor; } set { _menuBackGroundColor = value; } }
		public Color MenuForeColor { get { return _menuForeColor; } set { _menuForeColor = value; } }
		public Color MenuFocusedForeColor { get { return _menuFocusedForeColor; } set { _menuFocusedForeColor = value; } }
		public Color MenuImageMarginGradientBegin { get { return _menuImageMarginGradientBegin; } set { _menuImageMarginGradientBegin = value; } }
		public Color MenuImageMarginGradientEnd { get { return _menuImageMarginGradientEnd; } set { _menuImageMarginGradientEnd = value; } }
		public Color MenuItemForeColor { get { return _menuItemForeColor; } set { _menuItemForeColor = value; } }
		public Color MenuItemFocusedForeColor { get { return _menuItemFocusedForeColor; } set { _menuItemFocusedForeColor = value; } }
		public Color ToolTipGradientBegin { get { return _toolTipGradientBegin; } set { _toolTipGradientBegin = value; } }
		public Color ToolTipGradientEnd { get { return _toolTipGradientEnd; } set { _toolTipGradientEnd = value; } }
		public Color ToolTipForeColor { get { return _toolTipForeColor; } set { _toolTipForeColor = value; } }
		public bool ToolTipUseIcon { get { return _toolTipUseIcon; } set { _toolTipUseIcon = value; } }
		public MenuType MenuStyle { get { return _menuStyle; } set { _menuStyle = value; } }

		/// <summary>Blend of the tool strip background gradient; null for a plain linear one.</summary>
		public Blend ToolStripGradientBlend { get { return _toolStripGradientBlend; } set { _toolStripGradientBlend = value; } }
		public Blend StatusStripGradientBlend { get { return _statusStripGradientBlend; } set { _statusStripGradientBlend = value; } }
		public Blend MenuStripGradientBlend { get { return _menuStripGradientBlend; } set { _menuStripGradientBlend = value; } }

		/// <summary>Milliseconds the mouse rests on an item before its tooltip shows.</summary>
		[DefaultValue(500)]
		public int ToolTipDelayTime
		{
			get { return _tipTimer.Interval; }
			// Timer.Interval rejects values below 1, so a zero or negative delay throws here.
			set { _tipTimer.Interval = value; }
		}

		private int _toolTipVisibleTime = 5000;
		/// <summary>Milliseconds a tooltip stays shown.</summary>
		[DefaultValue(5000)]
		public int ToolTipVisibleTime { get { return _toolTipVisibleTime; } set { _toolTipVisibleTime = value; } }

		#endregion

		/// <summary>
		/// Paints the strip, and every drop-down under it, with this extender; the strip's own
		/// tooltips give way to the extender's.
		/// </summary>
		public void Add(ToolStrip strip)
		{
			if (_strips.Contains(strip))
			{
				return;
			}
			_strips.Add(strip);
			strip.Renderer = _renderer;
			// Native item tooltips are turned off so that they do not appear beside the
			// owner-drawn one.
			strip.ShowItemToolTips = false;
			// Items added later receive the same hooks through ItemAdded.
			strip.ItemAdded += new ToolStripItemEventHandler(Strip_ItemAdded);
			foreach (ToolStripItem item in strip.Items)
			{
				AddItem(item);
			}
		}

		private void Strip_ItemAdded(object sender, ToolStripItemEventArgs e)
		{
			AddItem(e.Item);
		}

		private void AddItem(ToolStripItem item)
		{
			item.MouseEnter += new EventHandler(Item_MouseEnter);
			item.MouseLeave += new EventHandler(Item_MouseLeave);
			ToolStripDropDownItem dd = item as ToolStripDropDownItem;
			// A drop-down that has items is added as a strip of its own, which gives it the
			// renderer and recurses into its items.
			if (dd != null && dd.HasDropDownItems)
			{
				Add(dd.DropDown);
			}
		}

		private void Item_MouseEnter(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			// Any pending or shown tip is cancelled first, so moving from one item to the next
			// restarts the delay.
			_tipTimer.Stop();
			_toolTip.Hide(item.Owner);
			_tipItem = item;
			// An item without tooltip text is still recorded but starts no timer.
			if (!String.IsNullOrEmpty(item.ToolTipText))
			{
				_tipTimer.Start();
			}
		}

		private void Item_MouseLeave(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			_tipTimer.Stop();
			// Owner is null once the item no longer belongs to a strip.
			if (item.Owner != null)
			{
				_toolTip.Hide(item.Owner);
			}
			_tipItem = null;
		}

		private void TipTimer_Tick(object sender, EventArgs e)
		{
			// Stopping makes each tick one-shot, so an entry shows at most one tip.
			_tipTimer.Stop();
			ToolStripItem item = _tipItem;
			// Skipped when the mouse has left (item is null) or the strip has closed or lost its
			// owner.
			if (item != null && item.Owner != null && item.Owner.Visible)
			{
				// Placed 2 px below the item's bottom-left corner. The item's Bounds are in the
				// owner strip's coordinates, which is the control the tip is shown on.
				_toolTip.Show(item.ToolTipText, item.Owner,
					new Point(item.Bounds.Left, item.Bounds.Bottom + 2), _toolTipVisibleTime);
			}
		}

		private const int TipPadding = 4;

		private void ToolTip_Popup(object sender, PopupEventArgs e)
		{
			// The text given to Show is not registered through SetToolTip, so _tipItem's text, the
			// same string Show received, is measured instead.
			string text = _toolTip.GetToolTip(e.AssociatedControl);
			if (_tipItem != null)
			{
				text = _tipItem.ToolTipText;
			}
			Size sz = TextRenderer.MeasureText(text, SystemFonts.StatusFont);
			int icon = _toolTipUseIcon ? 16 + TipPadding : 0;
			// A text measured at 100×15 without the icon gives 108×23. With the icon the width
			// grows by 20 and the height becomes max(15, 20) + 8 = 28, giving 128×28.
			e.ToolTipSize = new Size(sz.Width + icon + TipPadding * 2, Math.Max(sz.Height, icon) + TipPadding * 2);
		}

		private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
		{
			Rectangle r = e.Bounds;
			using (LinearGradientBrush b = new LinearGradientBrush(r, _toolTipGradientBegin, _toolTipGradientEnd, LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(b, r);
			}
			// Content starts TipPadding in from the left; the icon, if shown, takes 16 px plus a
			// gap, and the text takes the rest, centred over the full height.
			int x = r.Left + TipPadding;
			if (_toolTipUseIcon)
			{
				e.Graphics.DrawIcon(SystemIcons.Information, new Rectangle(x, r.Top + TipPadding, 16, 16));
				x += 16 + TipPadding;
			}
			TextRenderer.DrawText(e.Graphics, e.ToolTipText, SystemFonts.StatusFont,
				new Rectangle(x, r.Top, r.Right - x, r.Height), _toolTipForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			// The border uses the text colour.
			using (Pen p = new Pen(_toolTipForeColor))
			{
				e.Graphics.DrawRectangle(p, r.Left, r.Top, r.Width - 1, r.Height - 1);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer and the tooltip hold window handles and are released only when
				// disposing is true.
				_tipTimer.Dispose();
				_toolTip.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The renderer itself; every colour is read from the owning extender as it paints.
		/// </summary>
		private sealed class Renderer : ToolStripProfessionalRenderer
		{
			private vtExtender _x;

			public Renderer(vtExtender x)
			{
				_x = x;
				// Square corners instead of the base renderer's rounded ones.
				this.RoundedEdges = false;
			}

			private static void FillGradient(Graphics g, Rectangle r, Color begin, Color end, LinearGradientMode mode, Blend blend)
			{
				// GDI+ cannot build a gradient brush on an empty rectangle, so zero-size areas are
				// skipped.
				if (r.Width <= 0 || r.Height <= 0)
				{
					return;
				}
				using (LinearGradientBrush b = new LinearGradientBrush(r, begin, end, mode))
				{
					if (blend != null)
					{
						// The blend is set only when one is given; otherwise the brush keeps its
						// plain linear falloff.
						b.Blend = blend;
					}
					g.FillRectangle(b, r);
				}
			}

			protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
			{
				// Drop-downs get a flat fill and return before the gradient code.
				if (e.ToolStrip is ToolStripDropDown)
				{
					using (SolidBrush b = new SolidBrush(_x.MenuBackGroundColor))
					{
						e.Graphics.FillRectangle(b, e.AffectedBounds);
					}
					return;
				}
				Blend blend = _x.ToolStripGradientBlend;
				// Menu and status strips keep the tool strip colours and swap only the blend.
				if (e.ToolStrip is MenuStrip)
				{
					blend = _x.MenuStripGradientBlend;
				}
				else if (e.ToolStrip is StatusStrip)
				{
					blend = _x.StatusStripGradientBlend;
				}
				// The gradient spans the strip's full size, not only the affected bounds, so
				// partial repaints line up with the rest.
				FillGradient(e.Graphics, new Rectangle(Point.Empty, e.ToolStrip.Size),
					_x.ToolStripGradientBegin, _x.ToolStripGradientEnd, LinearGradientMode.Vertical, blend);
			}

			protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
			{
				Color c = _x.ToolStripBorderColor;
				// Drop-downs share the menu strip's border colour.
				if (e.ToolStrip is MenuStrip || e.ToolStrip is ToolStripDropDown)
				{
					c = _x.MenuStripBorderColor;
				}
				else if (e.ToolStrip is StatusStrip)
				{
					c = _x.StatusStripBorderColor;
				}
				using (Pen p = new Pen(c))
				{
					e.Graphics.DrawRectangle(p, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
				}
			}

			protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
			{
				// The image margin runs from left to right, so its gradient is horizontal.
				FillGradient(e.Graphics, e.AffectedBounds, _x.MenuImageMarginGradientBegin,
					_x.MenuImageMarginGradientEnd, LinearGradientMode.Horizontal, null);
			}

			/// <summary>
			/// Highlight of a selected item or pressed button in the MenuStyle: Flat is a plain
			/// fill, Office a vertical gradient with a border, Vista the same with a glassy upper
			/// half, Custom a horizontal gradient without a border.
			/// </summary>
			private void DrawHighlight(Graphics g, Rectangle r)
			{
				// A rectangle 1 px or less across is skipped, because the border drawn at Width -
				// 1 would be empty.
				if (r.Width <= 1 || r.Height <= 1)
				{
					return;
				}
				switch (_x.MenuStyle)
				{
					case MenuType.Flat:
						using (SolidBrush b = new SolidBrush(_x.ButtonGradientBegin))
						{
							g.FillRectangle(b, r);
						}
						break;
					case MenuType.Custom:
						FillGradient(g, r, _x.ButtonGradientBegin, _x.ButtonGradientEnd, LinearGradientMode.Horizontal, null);
						break;
					default:
						FillGradient(g, r, _x.ButtonGradientBegin, _x.ButtonGradientEnd, LinearGradientMode.Vertical, null);
						if (_x.MenuStyle == MenuType.Vista)
						{
							using (SolidBrush glass = new SolidBrush(Color.FromArgb(60, Color.White)))
							{
								// Vista adds white at alpha 60 over the top half; for odd heights
								// the half is rounded down.
								g.FillRectangle(glass, r.X, r.Y, r.Width, r.Height / 2);
							}
						}
						using (Pen p = new Pen(_x.ButtonBorderColor))
						{
							g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
						}
						break;
				}
			}

			private void RenderItemBackground(ToolStripItemRenderEventArgs e, bool lit)
			{
				// Disabled items never get a highlight, even when hovered.
				if (lit && e.Item.Enabled)
				{
					Rectangle r = new Rectangle(Point.Empty, e.Item.Size);
					if (e.Item.IsOnDropDown)
					{
						// On drop-downs the highlight is pulled in 2 px from each side, so a 150
						// px item is lit from x 2 across 146 px.
						r.Inflate(-2, 0);
					}
					DrawHighlight(e.Graphics, r);
				}
			}

			protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
			{
				RenderItemBackground(e, e.Item.Selected || e.Item.Pressed);
			}

			protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
			{
				ToolStripButton button = e.Item as ToolStripButton;
				// Checked buttons stay lit like pressed ones.
				RenderItemBackground(e, e.Item.Selected || e.Item.Pressed || (button != null && button.Checked));
			}

			protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
			{
				RenderItemBackground(e, e.Item.Selected || e.Item.Pressed);
			}

			protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
			{
				RenderItemBackground(e, e.Item.Selected || e.Item.Pressed);
				ToolStripSplitButton split = e.Item as ToolStripSplitButton;
				if (split != null)
				{
					// The arrow is drawn after the highlight so that it stays on top;
					// OnRenderArrow below still sets its colour.
					DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, split, split.DropDownButtonBounds,
						_x.DropArrowColor, ArrowDirection.Down));
				}
			}

			protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
			{
				bool focused = e.Item.Selected || e.Item.Pressed;
				// Menu items on a drop-down use the MenuItem colours and those on the top-level
				// strip the Menu colours; every other item uses the Button colours.
				if (e.Item is ToolStripMenuItem)
				{
					if (e.Item.IsOnDropDown)
					{
						e.TextColor = focused ? _x.MenuItemFocusedForeColor : _x.MenuItemForeColor;
					}
					else
					{
						e.TextColor = focused ? _x.MenuFocusedForeColor : _x.MenuForeColor;
					}
				}
				else
				{
					e.TextColor = focused ? _x.ButtonFocusedForeColor : _x.ButtonForeColor;
				}
				// The base renderer then draws the text in the colour chosen here.
				base.OnRenderItemText(e);
			}

			protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
			{
				e.ArrowColor = _x.DropArrowColor;
				base.OnRenderArrow(e);
			}

			protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
			{
				Rectangle r = new Rectangle(Point.Empty, e.Item.Size);
				using (Pen outer = new Pen(_x.SeperatorOuterColor))
				using (Pen inner = new Pen(_x.SeperatorInnerColor))
				{
					// Two 1 px lines side by side, in the outer and inner colours, give an etched
					// separator. Vertical ones are centred across the width and stop 3 px from the
					// top and 4 px from the bottom.
					if (e.Vertical)
					{
						int x = r.Width / 2;
						e.Graphics.DrawLine(outer, x, r.Top + 3, x, r.Bottom - 4);
						e.Graphics.DrawLine(inner, x + 1, r.Top + 3, x + 1, r.Bottom - 4);
					}
					else
					{
						int y = r.Height / 2;
						// Horizontal separators start 28 px in on drop-downs and 3 px in
						// elsewhere; both end 3 px short of the right edge.
						int left = e.Item.IsOnDropDown ? 28 : 3;
						e.Graphics.DrawLine(outer, left, y, r.Right - 3, y);
						e.Graphics.DrawLine(inner, left, y + 1, r.Right - 3, y + 1);
					}
				}
			}
		}
	}
}
