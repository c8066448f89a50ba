/*
 * Paints one tab page's title as a button on the bay edge of a hidden pane, and asks the pane to
 * auto-show that page when the button is clicked or, if the pane allows it, hovered. Colours, the
 * gradient mode and the text brushes come from the page and its pane at paint time. Only the
 * background gradient is cached, and it is dropped whenever the size changes. The static and
 * instance measuring methods give the title's thickness and length to whatever lays the buttons
 * out along the edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
    /// <summary>
    /// The title of a tab page as a button on the edge of the bay while its pane is hidden or
    /// auto-showing. A click, or with AlwaysHoverAutoShow the mouse entering it, shows the pane.
    /// </summary>
    [ToolboxItem(false)]
    public class SDockTabButton : Control
    {
        /// <summary>
        /// The page shown here; its Pane may be null, and every handler checks for that before
        /// acting.
        /// </summary>
        private SDockTabPage _page;
        /// <summary>
        /// Built on the first gradient paint for the client rectangle of that moment, and discarded
        /// on resize or dispose.
        /// </summary>
        private LinearGradientBrush _brushHiding;

        internal SDockTabButton(SDockTabPage page)
        {
            _page = page;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            // Starts hidden and shows only once something sets Visible.
            Visible = false;
        }

        public SDockTabPage Page
        {
            get { return _page; }
        }

        /// <summary>
        /// Height of a tab title: the font's line height plus the vertical padding. It disposes g,
        /// which its callers create for the call.
        /// </summary>
        public static int GetBaseTitleHeight(Font font, Padding padding, Graphics g)
        {
            using (g)
            {
                // Rounded up so that a fractional line height never clips the text: 13.2 px with
                // padding 3 and 3 gives 14 + 6 = 20.
                return (int)Math.Ceiling(font.GetHeight(g)) + padding.Vertical;
            }
        }

        /// <summary>
        /// Length of the button along the edge: the text width plus the horizontal padding.
        /// </summary>
        internal int GetTitleLength(Graphics g)
        {
            Padding p = _page.TabPadding;
            // A text measuring 40.3 px with padding 6 on each side gives 41 + 12 = 53. Anything
            // under 16 is raised to 16, so an empty title still leaves a clickable button.
            int w = (int)Math.Ceiling(g.MeasureString(_page.Text, Font).Width) + p.Horizontal;
            return Math.Max(w, 16);
        }

        internal void ClearBrushHiding()
        {
            if (_brushHiding != null)
            {
                _brushHiding.Dispose();
                _brushHiding = null;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            ClearBrushHiding();
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SDockPane pane = _page.Pane;
            if (pane == null || Width <= 0 || Height <= 0)
            {
                return;
            }
            Graphics g = e.Graphics;
            Rectangle rect = ClientRectangle;
            bool selected = pane.SelectedTab == _page;
            if (pane.UseGradientBar)
            {
                if (_brushHiding == null)
                {
                    _brushHiding = new LinearGradientBrush(rect, pane.ButtonColor1, pane.ButtonColor2, pane.ButtonGradientMode);
                }
                g.FillRectangle(_brushHiding, rect);
            }
            else
            {
                // Without a gradient, the button is cleared to the pane's BackColor.
                g.Clear(pane.BackColor);
            }
            if (selected)
            {
                // The selected page gets a 2 px frame in its active colour, inside the 1 px line
                // border drawn next.
                using (Pen p = new Pen(_page.ActiveColor, 2f))
                {
                    g.DrawRectangle(p, 1, 1, rect.Width - 2, rect.Height - 2);
                }
            }
            using (Pen line = new Pen(_page.LineColor))
            {
                g.DrawRectangle(line, 0, 0, rect.Width - 1, rect.Height - 1);
            }
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                SDockDirection dire = pane.HideDirection;
                if (dire == SDockDirection.Left || dire == SDockDirection.Right)
                {
                    // Turned a quarter, the text runs down the button.
                    g.TranslateTransform(rect.Width, 0);
                    g.RotateTransform(90f);
                    // Width and height are swapped so that centring works along the rotated axes.
                    rect = new Rectangle(0, 0, rect.Height, rect.Width);
                }
                g.DrawString(_page.Text, Font, selected ? pane.ForeColor2Brush : pane.ForeColor2BrushInActive, rect, sf);
                g.ResetTransform();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            SDockPane pane = _page.Pane;
            // Hovering only shows a fully hidden pane; during auto-show, moving the mouse over the
            // buttons calls nothing.
            if (pane != null && pane.AlwaysHoverAutoShow && pane.HideStatus == SDockHideStatus.Hiding)
            {
                pane.ShowAuto(_page);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SDockPane pane = _page.Pane;
            // A click works in every hide state except None, so it also reaches ShowAuto with this
            // page while the pane is already auto-showing.
            if (pane != null && e.Button == MouseButtons.Left && pane.HideStatus != SDockHideStatus.None)
            {
                pane.ShowAuto(_page);
            }
        }

        protected override void Dispose(bool disposing)
        {
            ClearBrushHiding();
            base.Dispose(disposing);
        }
    }
}
