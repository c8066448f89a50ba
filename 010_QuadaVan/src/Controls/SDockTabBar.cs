/*
 * Draws and drives the title strip of an SDockPane. It fills the background, optionally with a
 * cached gradient, and overlays the active colour while the pane holds focus. It then writes the
 * selected page's text, or the pane's own, with an optional shadow. Two child buttons sit at the
 * right end and are placed by DoLayout whenever the size or the close and hide options change; the
 * close button calls the pane's ClosePane. A left press focuses the pane and, once the mouse
 * passes the system drag threshold, hands off to the pane's StartDrag; a right press opens the
 * pane's tool menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
    /// <summary>
    /// The title bar of a docked SDockPane: the selected page's text, the pin button that hides
    /// the pane in a corner of the bay, and the close button of the pane. Dragging it drags the
    /// pane; a right click opens the pane's tool menu.
    /// </summary>
    [ToolboxItem(false)]
    internal sealed class SDockTabBar : Control
    {
        /// <summary>
        /// The owning pane; it is read at paint time for text, colours and focus, and it receives
        /// the close, drag and menu calls.
        /// </summary>
        private SDockPane _pane;
        private ButtonPin _buttonPin;
        private ButtonSimbol _buttonClose;
        private Color _activeColor;
        /// <summary>
        /// Kept apart from BackColor so that a value set while the pane is hiding is stored without
        /// being shown.
        /// </summary>
        private Color _backColorTemp;
        private Color _buttonColor1;
        private Color _buttonColor2;
        private Color _buttonShadow;
        private Color _mouseDownButtonColor;
        private bool _buttonUseClose = true;
        private bool _canHide = true;
        private bool _useShadow = true;
        private LinearGradientMode _gradientMode = LinearGradientMode.ForwardDiagonal;
        private SDockHideStatus _hideStatus;
        /// <summary>
        /// Built on the first gradient paint for the client rectangle of that moment; a
        /// LinearGradientBrush stays fixed to that rectangle, so the brush is dropped on resize and
        /// on a new GradientMode.
        /// </summary>
        private LinearGradientBrush _brushGradient;
        /// <summary>
        /// Press state for drag detection: where the left button went down, and whether a drag may
        /// still start from this press.
        /// </summary>
        private Point _downPoint;
        private bool _down;

        internal SDockTabBar(SDockPane pane)
        {
            _pane = pane;
            // Double-buffered user painting avoids flicker, and ResizeRedraw repaints the whole
            // bar on resize because the text area and the buttons depend on the width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            // Not selectable, so a click never moves focus onto the bar; OnMouseDown focuses the
            // pane instead.
            SetStyle(ControlStyles.Selectable, false);

            _buttonPin = new ButtonPin();
            _buttonPin.TopType = ButtonPin.PinTopType.Triangle;
            _buttonPin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw));
            _buttonPin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Left, ButtonPin.PinBodyType.Fill));
            _buttonPin.SetDirection(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw);
            _buttonPin.FlatStyle = FlatStyle.Flat;
            _buttonPin.FlatAppearance.BorderSize = 0;

            _buttonClose = new ButtonSimbol();
            _buttonClose.Text2 = "x";
            _buttonClose.FlatStyle = FlatStyle.Flat;
            _buttonClose.FlatAppearance.BorderSize = 0;
            // Only the close button's click is handled in this class; the pin is reached from
            // outside through the ButtonPin property.
            _buttonClose.Click += new EventHandler(ButtonClose_Click);

            Controls.Add(_buttonPin);
            Controls.Add(_buttonClose);
        }

        internal ButtonPin ButtonPin
        {
            get { return _buttonPin; }
        }

        internal Control ButtonClose
        {
            get { return _buttonClose; }
        }

        internal Color ActiveColor
        {
            get { return _activeColor; }
            set
            {
                _activeColor = value;
                // Repaints because the active colour fills the whole bar while the pane has focus.
                Invalidate();
            }
        }

        /// <summary>
        /// The bar's own background while the pane is docked (the pane's BarColor).
        /// </summary>
        internal Color BackColorTemp
        {
            get { return _backColorTemp; }
            set
            {
                _backColorTemp = value;
                // While the pane is hiding, the new value is only stored and BackColor keeps its
                // current value.
                if (_hideStatus != SDockHideStatus.Hiding)
                {
                    BackColor = value;
                }
            }
        }

        internal Color ButtonColor1
        {
            get { return _buttonColor1; }
            set
            {
                // The same two colours feed the bar's gradient and both button faces, so the bar
                // and its buttons share one palette.
                _buttonColor1 = value;
                _buttonPin.ColorFace1 = value;
                _buttonClose.ColorFace1 = value;
            }
        }

        internal Color ButtonColor2
        {
            get { return _buttonColor2; }
            set
            {
                _buttonColor2 = value;
                _buttonPin.ColorFace2 = value;
                _buttonClose.ColorFace2 = value;
            }
        }

        internal Color ButtonShadow
        {
            get { return _buttonShadow; }
            set
            {
                _buttonShadow = value;
                _buttonPin.ColorShadow = value;
                _buttonClose.ColorShadow = value;
            }
        }

        internal Color MouseDownButtonColor
        {
            get { return _mouseDownButtonColor; }
            set
            {
                _mouseDownButtonColor = value;
                _buttonPin.FlatAppearance.MouseDownBackColor = value;
                _buttonClose.FlatAppearance.MouseDownBackColor = value;
            }
        }

        internal bool ButtonUseClose
        {
            get { return _buttonUseClose; }
            set
            {
                _buttonUseClose = value;
                // Lays out again with the current CanHide, so the pin keeps its visibility and
                // moves right when the close button is hidden.
                DoLayout(_canHide);
            }
        }

        internal bool CanHide
        {
            get { return _canHide; }
            set
            {
                _canHide = value;
                // The pin is shown or hidden at once; the text area follows on the next paint,
                // because OnPaint reads the button positions.
                DoLayout(value);
            }
        }

        internal bool UseShadow
        {
            get { return _useShadow; }
            set
            {
                _useShadow = value;
                Invalidate();
            }
        }

        internal LinearGradientMode GradientMode
        {
            get { return _gradientMode; }
            set
            {
                _gradientMode = value;
                // The cached brush still carries the old mode, so it is discarded and rebuilt on
                // the next paint.
                ClearGradientBrush();
                Invalidate();
            }
        }

        internal SDockHideStatus HideStatus
        {
            get { return _hideStatus; }
            set { _hideStatus = value; }
        }

        /// <summary>
        /// Does nothing when no brush is cached, so it can be called any number of times.
        /// </summary>
        internal void ClearGradientBrush()
        {
            if (_brushGradient != null)
            {
                _brushGradient.Dispose();
                _brushGradient = null;
            }
        }

        /// <summary>
        /// Places the close button at the right end and the pin button left of it; the pin is
        /// shown only when the pane can hide.
        /// </summary>
        internal void DoLayout(bool canHide)
        {
            // The button side h is the bar height less a 2 px margin above and below, never under
            // 8, and x walks leftwards from 2 px inside the right edge. With Height 20 and Width
            // 200, h is 16, the close button lands at x 182 and the pin at 166. With the close
            // button hidden, the pin takes 182.
            int h = Math.Max(Height - 4, 8);
            int x = Width - 2;
            _buttonClose.Visible = _buttonUseClose;
            if (_buttonUseClose)
            {
                x -= h;
                _buttonClose.Bounds = new Rectangle(x, 2, h, h);
            }
            _buttonPin.Visible = canHide;
            if (canHide)
            {
                x -= h;
                _buttonPin.Bounds = new Rectangle(x, 2, h, h);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // The brush is dropped first because it was sized for the old rectangle, and the
            // buttons are placed before base raises Resize so that handlers see their final
            // positions.
            ClearGradientBrush();
            DoLayout(_canHide);
            base.OnResize(e);
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            _pane.ClosePane();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A zero-size bar is skipped because GDI+ cannot build a gradient brush on an empty
            // rectangle.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            Graphics g = e.Graphics;
            Rectangle rect = ClientRectangle;
            if (_pane.UseGradientBar)
            {
                if (_brushGradient == null)
                {
                    _brushGradient = new LinearGradientBrush(rect, _buttonColor1, _buttonColor2, _gradientMode);
                }
                g.FillRectangle(_brushGradient, rect);
            }
            // The active colour is painted over the gradient, so while focus is anywhere inside
            // the pane it covers the bar unless the colour is translucent.
            if (_pane.ContainsFocus)
            {
                using (SolidBrush b = new SolidBrush(_activeColor))
                {
                    g.FillRectangle(b, rect);
                }
            }
            SDockTabPage page = _pane.SelectedTab;
            // With no page selected, the pane's own Text is shown.
            string text = page == null ? _pane.Text : page.Text;
            // The text runs from x 4 to the left edge of the leftmost visible button, or to the
            // bar's right edge when no button shows; with the pin at 166 the width is 162. The
            // width is clamped at 0 so that a very narrow bar gives no negative width.
            Rectangle rectText = new Rectangle(4, 0, Math.Max(0, (_buttonPin.Visible ? _buttonPin.Left : (_buttonClose.Visible ? _buttonClose.Left : Width)) - 4), Height);
            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                // The shadow is drawn 1 px right and down before the text, and only on gradient
                // bars.
                if (_useShadow && _pane.UseGradientBar)
                {
                    using (SolidBrush shadow = new SolidBrush(_buttonShadow))
                    {
                        Rectangle rs = rectText;
                        rs.Offset(1, 1);
                        g.DrawString(text, Font, shadow, rs, sf);
                    }
                }
                using (SolidBrush fore = new SolidBrush(_pane.ForeColor))
                {
                    g.DrawString(text, Font, fore, rectText, sf);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                _down = true;
                _downPoint = e.Location;
                _pane.Focus();
            }
            else if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the click point, given in the bar's own coordinates.
                _pane.ShowToolMenu(this, e.Location);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_down && e.Button == MouseButtons.Left)
            {
                Size drag = SystemInformation.DragSize;
                // A drag starts once the pointer leaves the system drag rectangle in either axis,
                // so small jitters during a click never start one. Clearing _down first means
                // StartDrag runs at most once per press.
                if (Math.Abs(e.X - _downPoint.X) > drag.Width || Math.Abs(e.Y - _downPoint.Y) > drag.Height)
                {
                    _down = false;
                    _pane.StartDrag(_pane);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any button release disarms the drag, so a later move cannot start one from an old
            // press.
            _down = false;
            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The cached brush holds a GDI+ handle, so it is freed whether the control is
            // disposing or finalizing.
            ClearGradientBrush();
            base.Dispose(disposing);
        }
    }
}
