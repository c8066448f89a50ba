/*
 * Appearance and hide/auto-show behaviour of the SDockPane docking pane. Most appearance setters
 * copy one value to the pane's own buttons (_buttonTool, _buttonClose, _buttonL, _buttonR), to the
 * tab bar and to each tab page. They then drop cached brushes or pens and repaint, skipping the
 * repaint while _suspendAll is set. Hiding runs through SetHideStatus, which moves _dockHiding
 * among None, Hiding and AutoShowing, keeps the tab bar's HideStatus and pin button in step, and
 * wraps the change in BeginUpdate/EndUpdate. While the pane is auto-showing, a WinForms timer
 * checks the cursor on each tick and returns the pane to Hiding, at its saved _lastHidingBound,
 * once the mouse is outside with no button held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Windows.Forms;
using QuadaVan.Serialization;

namespace QuadaVan.Controls
{
    public sealed partial class SDockPane : SDockBase, ISupportBeginUpdate, IEnumerable<SDockTabPage>, IEnumerable
    {
        /// <summary>
        /// Creates the brush from b_ForeColor2 on first read and caches it. The ForeColor2 setter
        /// disposes and nulls it, so the next read builds it again from the new colour.
        /// </summary>
        internal System.Drawing.SolidBrush ForeColor2Brush
        {
            get
            {
                if (_brushForeColor2 == null)
                {
                    _brushForeColor2 = new System.Drawing.SolidBrush(b_ForeColor2);
                }
                return _brushForeColor2;
            }
        }

        /// <summary>
        /// Cached brush for inactive text: b_ForeColor2 blended with BackColor by
        /// SDockDummyForm.MergeColor at factor 0.375. It depends on both colours, so both the
        /// ForeColor2 and BackColor setters throw it away.
        /// </summary>
        internal System.Drawing.SolidBrush ForeColor2BrushInActive
        {
            get
            {
                if (_brushForeColor2InActive == null)
                {
                    _brushForeColor2InActive = new System.Drawing.SolidBrush(SDockDummyForm.MergeColor(b_ForeColor2, BackColor, 0.375));
                }
                return _brushForeColor2InActive;
            }
        }

        [Description("ForeColor2"), Category("SDFaceOther")]
        public override System.Drawing.Color ForeColor2
        {
            get
            {
                return b_ForeColor2;
            }
            set
            {
                // The colour is stored before the cached brushes are disposed and nulled, so the
                // lazy getters rebuild them from the new value.
                b_ForeColor2 = value;
                if (_brushForeColor2 != null)
                {
                    _brushForeColor2.Dispose();
                    _brushForeColor2 = null;
                }
                if (_brushForeColor2InActive != null)
                {
                    _brushForeColor2InActive.Dispose();
                    _brushForeColor2InActive = null;
                }
                // Repaints only when updates are not suspended and ForeColor2Need is true. Page
                // buttons are only repainted while the pane is hidden or auto-showing, and only
                // those currently visible.
                if (!_suspendAll && ForeColor2Need)
                {
                    if (HideStatus != SDockHideStatus.None)
                    {
                        foreach (SDockTabPage page in _tps)
                        {
                            if (page.Button.Visible)
                            {
                                page.Button.Invalidate();
                            }
                        }
                    }
                    if (_tabbar.Visible)
                    {
                        _tabbar.Invalidate();
                    }
                }
            }
        }

        [Category("SDFaceOther"), TypeConverter(typeof(ConverterForColorEx)), Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                // The inactive-text brush mixes in BackColor, so it must be rebuilt after a
                // background change.
                if (_brushForeColor2InActive != null)
                {
                    _brushForeColor2InActive.Dispose();
                    _brushForeColor2InActive = null;
                }
                // While fully hidden, the tab bar takes the colour directly. In every other state
                // it goes through BarColor, which updates b_BarColor and the tab bar's
                // BackColorTemp.
                if (_dockHiding == SDockHideStatus.Hiding)
                {
                    _tabbar.BackColor = value;
                }
                else
                {
                    BarColor = value;
                }
            }
        }

        [Description("TabPadding"), Category("SDFaceTab"), DefaultValue(typeof(Padding), "5,2,5,2")]
        public override Padding TabPadding
        {
            get
            {
                return _tabPadding;
            }
            set
            {
                // The padding goes to every tab page inside SuspendLayout/ResumeLayout, so
                // CalcMainRect recomputes the content area from the new tab sizes before layout
                // resumes.
                _tabPadding = value;
                SuspendLayout();
                foreach (SDockTabPage page in _tps)
                {
                    page.TabPadding = value;
                }
                CalcMainRect();
                ResumeLayout();
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(200, 200);
            }
        }

        [DefaultValue(true), Category("SDBehaviorDock")]
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }
            set
            {
                // The tab bar, both scroll buttons and every page button become drop targets along
                // with the pane, so a drag over any part of the pane can land on it. The base
                // value is set last.
                _tabbar.AllowDrop = value;
                _buttonR.AllowDrop = value;
                _buttonL.AllowDrop = value;
                foreach (SDockTabPage page in _tps)
                {
                    page.Button.AllowDrop = value;
                }
                base.AllowDrop = value;
            }
        }

        [DefaultValue(true), Category("SDBehaviorDock"), Description("UseDockHelpWindow")]
        public override bool UseDockHelpWindow
        {
            get
            {
                return _useVisualDragStyle;
            }
            set
            {
                // This property is backed by _useVisualDragStyle.
                _useVisualDragStyle = value;
            }
        }

        [Category("SDBehaviorButton"), DefaultValue(true), Description("UseCloseButton")]
        public override bool UseCloseButton
        {
            get
            {
                return _useCloseButton;
            }
            set
            {
                // Acts only on a real change. When the pane sits directly in an SDockForm, the
                // form's own setting is kept in step before the tab bar's close button and the
                // layout are updated.
                if (_useCloseButton != value)
                {
                    if (Parent is SDockForm)
                    {
                        (Parent as SDockForm).UseCloseButton = value;
                    }
                    _useCloseButton = value;
                    _tabbar.ButtonUseClose = value;
                    if (!_suspendAll)
                    {
                        DoUpdate();
                    }
                }
            }
        }

        [DefaultValue(typeof(Color), "WhiteSmoke"), Category("SDFaceButton"), Description("ButtonColor1")]
        public override System.Drawing.Color ButtonColor1
        {
            get
            {
                // The getter reports _buttonTool's colour, which the setter keeps equal on all
                // four buttons.
                return _buttonTool.ColorFace1;
            }
            set
            {
                _buttonTool.ColorFace1 = value;
                _buttonClose.ColorFace1 = value;
                _buttonL.ColorFace1 = value;
                _buttonR.ColorFace1 = value;
                _tabbar.ButtonColor1 = value;
                // Cached gradient brushes in visible page buttons and in the tab bar are cleared
                // and repainted only when UseGradientBar is on and updates are not suspended.
                // Otherwise the new colour is only stored.
                if (!_suspendAll && UseGradientBar)
                {
                    if (HideStatus != SDockHideStatus.None)
                    {
                        foreach (SDockTabPage page in _tps)
                        {
                            if (page.Button.Visible)
                            {
                                page.Button.ClearBrushHiding();
                                page.Button.Invalidate();
                            }
                        }
                    }
                    if (_tabbar.Visible)
                    {
                        _tabbar.ClearGradientBrush();
                        _tabbar.Invalidate();
                    }
                }
            }
        }

        [DefaultValue(typeof(Color), "DarkSlateBlue"), Category("SDFaceButton"), Description("ButtonColor2")]
        public override System.Drawing.Color ButtonColor2
        {
            get
            {
                return _buttonTool.ColorFace2;
            }
            set
            {
                _buttonTool.ColorFace2 = value;
                _buttonClose.ColorFace2 = value;
                _buttonL.ColorFace2 = value;
                _buttonR.ColorFace2 = value;
                _tabbar.ButtonColor2 = value;
                // Same propagation and brush reset as ButtonColor1, for the second gradient
                // colour.
                if (!_suspendAll && UseGradientBar)
                {
                    if (HideStatus != SDockHideStatus.None)
                    {
                        foreach (SDockTabPage page in _tps)
                        {
                            if (page.Button.Visible)
                            {
                                page.Button.ClearBrushHiding();
                                page.Button.Invalidate();
                            }
                        }
                    }
                    if (_tabbar.Visible)
                    {
                        _tabbar.ClearGradientBrush();
                        _tabbar.Invalidate();
                    }
                }
            }
        }

        [DefaultValue(typeof(Color), "ControlDarkDark"), Description("ButtonColorShadow"), Category("SDFaceButton")]
        public override System.Drawing.Color ButtonColorShadow
        {
            get
            {
                return _buttonTool.ColorShadow;
            }
            set
            {
                _buttonTool.ColorShadow = value;
                _buttonClose.ColorShadow = value;
                _buttonL.ColorShadow = value;
                _buttonR.ColorShadow = value;
                _tabbar.ButtonShadow = value;
                // Same propagation and brush reset as ButtonColor1, applied to the shadow colour.
                if (!_suspendAll && UseGradientBar)
                {
                    if (HideStatus != SDockHideStatus.None)
                    {
                        foreach (SDockTabPage page in _tps)
                        {
                            if (page.Button.Visible)
                            {
                                page.Button.ClearBrushHiding();
                                page.Button.Invalidate();
                            }
                        }
                    }
                    if (_tabbar.Visible)
                    {
                        _tabbar.ClearGradientBrush();
                        _tabbar.Invalidate();
                    }
                }
            }
        }

        [Description("ButtonShowShadow"), DefaultValue(true), Category("SDFaceButton")]
        public override bool ButtonShowShadow
        {
            get
            {
                // Reports true when either dimension of _buttonTool's shadow depth is non-zero.
                // The setter only ever writes 0.5 or 0 to both dimensions.
                System.Drawing.SizeF shadowDepth = _buttonTool.ShadowDepth;
                if (shadowDepth.Height != 0f)
                {
                    return true;
                }
                return _buttonTool.ShadowDepth.Width != 0f;
            }
            set
            {
                // true gives a depth of 0.5 x 0.5 on every button. false leaves SizeF.Empty, i.e.
                // 0 x 0. The tab bar gets the flag itself rather than a depth.
                System.Drawing.SizeF empty = System.Drawing.SizeF.Empty;
                if (value)
                {
                    empty.Width = 0.5f;
                    empty.Height = 0.5f;
                }
                _buttonTool.ShadowDepth = empty;
                _buttonClose.ShadowDepth = empty;
                _buttonL.ShadowDepth = empty;
                _buttonR.ShadowDepth = empty;
                _tabbar.UseShadow = value;
            }
        }

        [Category("SDFaceButton"), Description("ButtonGradientMode"), DefaultValue(typeof(System.Drawing.Drawing2D.LinearGradientMode), "ForwardDiagonal")]
        public override System.Drawing.Drawing2D.LinearGradientMode ButtonGradientMode
        {
            get
            {
                return _buttonTool.GradientMode;
            }
            set
            {
                // The gradient direction is copied unchanged to the four buttons and the tab bar;
                // nothing is repainted here.
                _buttonTool.GradientMode = value;
                _buttonClose.GradientMode = value;
                _buttonL.GradientMode = value;
                _buttonR.GradientMode = value;
                _tabbar.GradientMode = value;
            }
        }

        internal System.Drawing.Pen ButtonShadowPen
        {
            get
            {
                if (_buttonShadowPen == null)
                {
                    // Created on first read from _buttonL's shadow colour with width 1, then
                    // reused.
                    _buttonShadowPen = new System.Drawing.Pen(_buttonL.ColorShadow, 1f);
                }
                return _buttonShadowPen;
            }
        }

        [Category("SDFaceTab"), Description("TabTitleMaxWidth"), DefaultValue(0)]
        public override int TabTitleMaxWidth
        {
            get
            {
                return _tabTiltleMaxWidth;
            }
            set
            {
                // Clamps the width: anything below 1 becomes 0, values 1 to 9 are raised to 10,
                // and 10 or more is kept. Examples: -3 -> 0, 5 -> 10, 40 -> 40.
                int num;
                if (value < 1)
                {
                    num = 0;
                }
                else if (value < 10)
                {
                    num = 10;
                }
                else
                {
                    num = value;
                }

                // DoUpdate runs only when the clamped value differs from the stored one. Setting 5
                // when 10 is already stored changes nothing.
                if (_tabTiltleMaxWidth != num)
                {
                    _tabTiltleMaxWidth = num;
                    DoUpdate();
                }
                else
                {
                    _tabTiltleMaxWidth = num;
                }
            }
        }

        [DefaultValue(true)]
        public override bool UseToolTip
        {
            get
            {
                return _useToolTip;
            }
            set
            {
                _useToolTip = value;
            }
        }

        [DefaultValue(typeof(SDockDirection), "Top"), Description("TabAlignment"), Category("SDFaceTab")]
        public override SDockDirection TabAlignment
        {
            get
            {
                // While hidden or auto-showing, _tabAlignment holds the hide side (see
                // HideDirection). The getter therefore returns _lastTabDirection, the alignment to
                // restore on unhide.
                if (HideStatus == SDockHideStatus.None)
                {
                    return _tabAlignment;
                }
                return _lastTabDirection;
            }
            set
            {
                // While hidden, a new alignment is only remembered in _lastTabDirection.
                // SetHideStatus(None) applies it later, when it restores TabAlignment.
                if (HideStatus == SDockHideStatus.None)
                {
                    _tabAlignment = value;
                    SuspendLayout();
                    foreach (SDockTabPage page in _tps)
                    {
                        page.Alignment = value;
                    }
                    CalcMainRect();
                    ResumeLayout();
                    if (!_suspendAll)
                    {
                        Invalidate();
                    }
                }
                else
                {
                    _lastTabDirection = value;
                }
            }
        }

        [DefaultValue(typeof(Color), "ControlDark"), Description("TabLineColor"), Category("SDFaceTab")]
        public override System.Drawing.Color TabLineColor
        {
            get
            {
                // If no pen exists yet, the getter creates one in ControlDark, matching the
                // declared default.
                if (_penBorder == null)
                {
                    _penBorder = new System.Drawing.Pen(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark));
                }
                return _penBorder.Color;
            }
            set
            {
                if (_penBorder != null)
                {
                    _penBorder.Color = value;
                }
                else
                {
                    _penBorder = new System.Drawing.Pen(value);
                }
                // The line colour also becomes the pressed-state back colour of the four buttons
                // and of the tab bar. Both the bar and the pane are repainted regardless of
                // _suspendAll.
                foreach (SDockTabPage page in _tps)
                {
                    page.LineColor = value;
                }
                _buttonClose.FlatAppearance.MouseDownBackColor = value;
                _buttonR.FlatAppearance.MouseDownBackColor = value;
                _buttonL.FlatAppearance.MouseDownBackColor = value;
                _buttonTool.FlatAppearance.MouseDownBackColor = value;
                _tabbar.MouseDownButtonColor = value;
                _tabbar.Invalidate();
                Invalidate();
            }
        }

        internal System.Drawing.Pen BorderPen
        {
            get
            {
                return _penBorder;
            }
        }

        [Description("TabActiveColor"), DefaultValue(typeof(Color), "HotTrack"), Category("SDFaceTab")]
        public override System.Drawing.Color TabActiveColor
        {
            get
            {
                return _activeColor;
            }
            set
            {
                _activeColor = value;
                foreach (SDockTabPage page in _tps)
                {
                    page.ActiveColor = value;
                }
                // Hover colour is the active colour at alpha 0x40, i.e. 64 of 255. Pages get the
                // opaque value; the buttons and the tab bar get this translucent one.
                System.Drawing.Color color = System.Drawing.Color.FromArgb(0x40, value);
                _buttonTool.FlatAppearance.MouseOverBackColor = color;
                _buttonClose.FlatAppearance.MouseOverBackColor = color;
                _buttonL.FlatAppearance.MouseOverBackColor = color;
                _buttonR.FlatAppearance.MouseOverBackColor = color;
                _tabbar.ActiveColor = color;
                if (!_suspendAll && Visible)
                {
                    Invalidate();
                }
            }
        }

        [Category("SDBehaviorTab"), Description("UseSinglePanelStyle"), DefaultValue(true)]
        public override bool UseSinglePanelStyle
        {
            get
            {
                return _useSinglePanelStyle;
            }
            set
            {
                // With exactly one tab page the style changes the layout at once, so the
                // rectangles are recomputed and redrawn unless suspended. With any other count the
                // flag is only stored.
                if (_useSinglePanelStyle != value)
                {
                    if (_tps.Count == 1)
                    {
                        _useSinglePanelStyle = value;
                        if (!_suspendAll)
                        {
                            CalcMainRect();
                            DoUpdate();
                        }
                    }
                    else
                    {
                        _useSinglePanelStyle = value;
                    }
                }
            }
        }

        [Browsable(false)]
        public bool EnabledSinglePanelStyle
        {
            get
            {
                // Single-panel style applies only to a non-fixed pane with the flag set that is
                // either docked in a bay or hosted directly in an SDockForm.
                return !_isFixedPane && _useSinglePanelStyle && (DockParentBay != null || Parent is SDockForm);
            }
        }

        [Category("SDBehaviorBar"), Description("UseBar")]
        public override bool UseBar
        {
            get
            {
                return _useBar;
            }
            set
            {
                // Layout is recomputed only while visible, and DoUpdate additionally needs updates
                // not to be suspended. A hidden pane only stores the flag.
                if (_useBar != value)
                {
                    _useBar = value;
                    if (Visible)
                    {
                        CalcMainRect();
                        if (!_suspendAll)
                        {
                            DoUpdate();
                        }
                    }
                }
                else
                {
                    _useBar = value;
                }
            }
        }

        public bool ShouldSerializeUseBar()
        {
            // Per the designer's ShouldSerialize convention, UseBar is written out only for a
            // non-main pane where the bar is switched off.
            return !_isMainPane && !_useBar;
        }

        [Browsable(false)]
        public bool EnabledBar
        {
            get
            {
                // Unlike single-panel style, the bar needs a dock bay parent; hosting in a form
                // does not count.
                return !_isFixedPane && _useBar && DockParentBay != null;
            }
        }

        [Category("SDFaceBar"), Description("BarColor")]
        public override System.Drawing.Color BarColor
        {
            get
            {
                return b_BarColor;
            }
            set
            {
                // This checks the stored bar colour against the new value, so assigning the
                // colour that is already stored changes nothing.
                if (!b_BarColor.Equals(value))
                {
                    b_BarColor = value;
                    _tabbar.BackColorTemp = value;
                }
            }
        }

        internal SDockTabBar Bar
        {
            get
            {
                return _tabbar;
            }
        }

        /// <summary>
        /// The bar colour is worth saving only when the tab bar exists, gradient bars are off, and
        /// the tab bar's back colour differs from the pane's BackColor.
        /// </summary>
        public bool SouldSerializeBarColor()
        {
            if (_tabbar == null)
            {
                return false;
            }
            if (!b_useGradientBar)
            {
                return !_tabbar.BackColor.Equals(BackColor);
            }
            return false;
        }

        [Category("SDFaceBar"), Description("UseGradientBar")]
        public override bool UseGradientBar
        {
            get
            {
                return b_useGradientBar;
            }
            set
            {
                // Repaints visible page buttons and the tab bar straight away, without checking
                // _suspendAll.
                b_useGradientBar = value;
                foreach (SDockTabPage page in _tps)
                {
                    if (page.Button.Visible)
                    {
                        page.Button.Invalidate();
                    }
                }
                if (_tabbar.Visible)
                {
                    _tabbar.Invalidate();
                }
            }
        }

        [Browsable(false)]
        public SDockHideStatus HideStatus
        {
            get
            {
                return _dockHiding;
            }
        }

        [Browsable(false)]
        public SDockDirection HideDirection
        {
            get
            {
                // Reads _tabAlignment, which SetHideDirection sets to the side the pane hides
                // toward.
                return _tabAlignment;
            }
        }

        [Browsable(false)]
        public Size HideLastSize
        {
            get
            {
                return _lastBeforHideSize;
            }
            internal set
            {
                _lastBeforHideSize = value;
            }
        }

        [Browsable(false)]
        public int HidingWidth
        {
            get
            {
                // Title height plus 3 pixels. If _tabTitleH is still 0, the height is measured
                // from Font and TabPadding using a fresh Graphics. HidingHeight computes the same
                // value.
                int num = _tabTitleH;
                if (num == 0)
                {
                    num = SDockTabButton.GetBaseTitleHeight(Font, TabPadding, CreateGraphics());
                }
                return (num + 3);
            }
        }

        [Browsable(false)]
        public int HidingHeight
        {
            get
            {
                int num = _tabTitleH;
                if (num == 0)
                {
                    num = SDockTabButton.GetBaseTitleHeight(Font, TabPadding, CreateGraphics());
                }
                return (num + 3);
            }
        }

        [Browsable(false)]
        public bool CanHide
        {
            get
            {
                return _canHide;
            }
            internal set
            {
                // The main pane can never be hidden: the setter forces false and leaves the tab
                // bar's flag alone.
                if (_isMainPane)
                {
                    _canHide = false;
                }
                else
                {
                    _canHide = value;
                    _tabbar.CanHide = value;
                }
            }
        }

        internal void SetHideDirection(SDockDirection dire)
        {
            // Called while not hidden, this saves the current alignment in _lastTabDirection and
            // sets _tabAlignment to the hide side. The TabAlignment setter then lays the tabs out
            // along that edge.
            _lastTabDirection = TabAlignment;
            TabAlignment = dire;

            // The pin and its second rotation entry are pointed toward the hide side. A value
            // outside the four directions leaves the pin unchanged.
            switch (dire)
            {
                case SDockDirection.Left:
                    _tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Left;
                    _tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Left;
                    break;

                case SDockDirection.Right:
                    _tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Right;
                    _tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Right;
                    break;

                case SDockDirection.Top:
                    _tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Top;
                    _tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Top;
                    break;

                case SDockDirection.Bottom:
                    _tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Bottom;
                    _tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Bottom;
                    break;
            }
        }

        internal void SetHideStatus(SDockHideStatus value, SDockDirection dire)
        {
            // The direction is applied while the old status still holds, so the TabAlignment
            // setter takes its live branch when the pane is coming from None.
            SetHideDirection(dire);
            SetHideStatus(value);
        }

        internal void SetHideStatus(SDockHideStatus value)
        {
            // Requesting the current status does nothing. AutoShowing is accepted only from
            // Hiding; other AutoShowing requests are ignored.
            if (_dockHiding != value)
            {
                if (value == SDockHideStatus.None)
                {
                    // BeginUpdate/EndUpdate(false) run only when not suspended. Under _suspendAll
                    // the caller owns the redraw.
                    if (!_suspendAll)
                    {
                        BeginUpdate();
                    }
                    // The status is reset to None before TabAlignment is restored, so the setter
                    // re-lays out the pages instead of only updating _lastTabDirection.
                    _dockHiding = SDockHideStatus.None;
                    if (_lastTabDirection != TabAlignment)
                    {
                        TabAlignment = _lastTabDirection;
                    }
                    _tabbar.HideStatus = value;
                    CalcMainRect();
                    // Docked and auto-showing panes draw the pin pointing down in outline (Draw).
                    // A hidden pane fills it and points it toward its hide side.
                    _tabbar.ButtonPin.SetDirection(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw);
                    if (!_suspendAll)
                    {
                        EndUpdate(false);
                    }
                }
                else if (value == SDockHideStatus.Hiding)
                {
                    if (!_suspendAll)
                    {
                        BeginUpdate();
                    }
                    // An open page-selector menu is closed before the pane collapses.
                    if (_cmPageSelector != null && _cmPageSelector.Visible)
                    {
                        _cmPageSelector.Visible = false;
                    }
                    _dockHiding = value;
                    _tabbar.HideStatus = value;
                    CalcMainRect();
                    _tabbar.ButtonPin.SetDirection(GetPinDire(HideDirection), ButtonPin.PinBodyType.Fill);
                    if (!_suspendAll)
                    {
                        EndUpdate(false);
                    }
                }
                else if (value == SDockHideStatus.AutoShowing && _dockHiding == SDockHideStatus.Hiding)
                {
                    if (!_suspendAll)
                    {
                        BeginUpdate();
                    }
                    _dockHiding = value;
                    _tabbar.HideStatus = value;
                    CalcMainRect();
                    _tabbar.ButtonPin.SetDirection(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw);
                    if (!_suspendAll)
                    {
                        EndUpdate(false);
                    }
                }
            }
        }

        private ButtonPin.PinDirection GetPinDire(SDockDirection dire)
        {
            // Maps Top, Left and Bottom directly. Right, and any other value, fall through to
            // Right.
            switch (dire)
            {
                case SDockDirection.Top:
                    return ButtonPin.PinDirection.Top;

                case SDockDirection.Left:
                    return ButtonPin.PinDirection.Left;

                case SDockDirection.Bottom:
                    return ButtonPin.PinDirection.Bottom;
            }
            return ButtonPin.PinDirection.Right;
        }

        internal void SetPinStatus(bool canHide)
        {
            _tabbar.DoLayout(canHide);
        }

        private void ButtonPin_MouseClick(object sender, MouseEventArgs e)
        {
            // A pin click does nothing outside a dock bay. A docked pane is sent to the bay's
            // corner with HidePaneToCorner.
            if (DockParentBay != null)
            {
                if (_dockHiding == SDockHideStatus.None)
                {
                    DockParentBay.HidePaneToCorner(this);
                }
                else
                {
                    SDockDirection direction = HideDirection;
                    // For a pane hidden on the left or right, the bay's HidingPaneTop pane gets
                    // the current tick count as its AutoShowStopTick.
                    if (direction == SDockDirection.Left || direction == SDockDirection.Right)
                    {
                        SDockPane pane = DockParentBay.HidingPaneTop;
                        if (pane != null)
                        {
                            pane.AutoShowStopTick = unchecked(Environment.TickCount);
                        }
                    }
                    // The whole pane is unhidden when it is fully hidden, has no selected tab, or
                    // has only one tab. Otherwise only the selected tab is split into a new pane
                    // by GetNewTabPane and docked at the hide side, leaving the other tabs hidden.
                    if (_dockHiding == SDockHideStatus.Hiding || _tps.SelectedTab == null || _tps.Count == 1)
                    {
                        DockParentBay.UnHidePaneFromCorner(this);
                        AutoShowStopTick = System.Int32.MinValue;
                    }
                    else
                    {
                        SDockTabPage sDockTabPage = _tps.SelectedTab;
                        SDockPane pane2 = GetNewTabPane(sDockTabPage, false);
                        DockParentBay.DockPaneToCorner(pane2, direction);
                        AutoShowStopTick = System.Int32.MinValue;
                    }
                }
            }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // Hovering over a fully hidden pane resets AutoShowStopTick to int.MinValue, the same
            // value the pin handler writes after unhiding.
            if (HideStatus == SDockHideStatus.Hiding)
            {
                AutoShowStopTick = int.MinValue;
            }
        }

        internal int AutoShowStopTick
        {
            get
            {
                return _autoShowStopTick;
            }
            set
            {
                _autoShowStopTick = value;
            }
        }

        internal int AutoShowStopCnt
        {
            get
            {
                return _autoShowStopCnt;
            }
            set
            {
                _autoShowStopCnt = value;
            }
        }

        [Category("SDBehaviorAutoShow"), Description("AlwaysHoverAutoShow"), DefaultValue(false)]
        public override bool AlwaysHoverAutoShow
        {
            get
            {
                return _useAutoShowOnMouseHover;
            }
            set
            {
                _useAutoShowOnMouseHover = value;
            }
        }

        [DefaultValue(500), Category("SDBehaviorAutoShow"), Description("AutoShowInterval")]
        public override int AutoShowInterval
        {
            get
            {
                return _timerAutoShowInterval;
            }
            set
            {
                // Floors the interval at 50 ms: 20 becomes 50, 500 stays 500. The value is applied
                // to the timer on each start.
                if (value < 50)
                {
                    _timerAutoShowInterval = 50;
                }
                else
                {
                    _timerAutoShowInterval = value;
                }
            }
        }

        private void DisposeAutoShowTimer()
        {
            // Also clears the splitter-drag flag. The timer is stopped if running, given the
            // maximum interval and disposed. The field is nulled in every case, so
            // StartAutoShowTimer always builds a fresh timer after this.
            NowDragingSpliter = false;
            if (_timerAutoShow != null)
            {
                if (_timerAutoShow.Enabled)
                {
                    _timerAutoShow.Stop();
                }
                _timerAutoShow.Interval = 2147483647;
                _timerAutoShow.Dispose();
            }
            _timerAutoShow = null;
        }

        private void InitializeAutoShowTimer()
        {
            // Each new timer ticks into _timerAutoShow_Tick. The delegate for EventAutoShowTimer
            // is created once and reused by every later timer.
            _timerAutoShow = new System.Windows.Forms.Timer();
            _timerAutoShow.Tick += _timerAutoShow_Tick;
            _timerAutoShow.Interval = _timerAutoShowInterval;
            if (_deleTimerAutoShow == null)
            {
                _deleTimerAutoShow = EventAutoShowTimer;
            }
        }

        private void _timerAutoShow_Tick(object sender, System.EventArgs e)
        {
            // Runs EventAutoShowTimer through Invoke, which blocks until it completes on the
            // thread that owns the pane's handle.
            Invoke(_deleTimerAutoShow, new object[] { this, System.EventArgs.Empty });
        }

        internal void HideThis()
        {
            // Acts only while auto-showing. This is the same collapse sequence as the timer's, but
            // without the cursor test.
            if (HideStatus == SDockHideStatus.AutoShowing)
            {
                DisposeAutoShowTimer();
                DockParentBay.BeginUpdate();
                // The bounds are captured before shrinking, so the region later handed to the bay
                // covers the area the expanded pane occupied.
                Rectangle rectangle2 = Bounds;
                BeginUpdate();
                SetHideStatus(SDockHideStatus.Hiding);
                // After the status switch, the pane goes back to the bounds saved for its hidden
                // state.
                Bounds = _lastHidingBound;
                // An open tool menu is closed, and its screen bounds are converted to bay client
                // coordinates and merged into the repaint region, so the bay also redraws what the
                // menu covered.
                if (_cmTool != null && _cmTool.Visible)
                {
                    _cmTool.Hide();
                    Rectangle bounds = _cmTool.Bounds;
                    bounds = DockParentBay.RectangleToClient(bounds);
                    rectangle2 = UnionRect(rectangle2, bounds);
                }
                EndUpdate();
                // The bay ends its update with the combined rectangle of the old pane bounds and
                // any closed menu.
                DockParentBay.EndUpdate(false, rectangle2);
            }
        }

        private void EventAutoShowTimer(object sender, System.EventArgs e)
        {
            // While a splitter drag is flagged, ticks are ignored and the timer keeps running.
            if (NowDragingSpliter)
            {
                return;
            }
            if (HideStatus == SDockHideStatus.AutoShowing)
            {
                System.Drawing.Point position = Cursor.Position;
                // Collapses only when the cursor is outside the client area and no mouse button is
                // held. Pressing a button outside the pane keeps it shown until the button is
                // released.
                if (!base.ClientRectangle.Contains(PointToClient(position)) && Control.MouseButtons == MouseButtons.None)
                {
                    DisposeAutoShowTimer();
                    DockParentBay.BeginUpdate();
                    Rectangle rectangle = Bounds;
                    BeginUpdate();
                    SetHideStatus(SDockHideStatus.Hiding);
                    Bounds = _lastHidingBound;
                    if (_cmTool != null && _cmTool.Visible)
                    {
                        _cmTool.Hide();
                        Rectangle bounds = _cmTool.Bounds;
                        bounds = DockParentBay.RectangleToClient(bounds);
                        rectangle = UnionRect(rectangle, bounds);
                    }
                    EndUpdate();
                    DockParentBay.EndUpdate(false, rectangle);
                }
            }
            else
            {
                // In any state other than AutoShowing the timer has no work, so it is disposed.
                DisposeAutoShowTimer();
            }
        }

        private static Rectangle UnionRect(Rectangle r1, Rectangle r2)
        {
            // Smallest rectangle enclosing both. Example: (0,0,10,10) and (5,5,10,10) give left 0,
            // top 0, right 15, bottom 15, i.e. 15 x 15 at the origin.
            int l = System.Math.Min(r1.Left, r2.Left);
            int t = System.Math.Min(r1.Top, r2.Top);
            int r = System.Math.Max(r1.Right, r2.Right);
            int b = System.Math.Max(r1.Bottom, r2.Bottom);
            return System.Drawing.Rectangle.FromLTRB(l, t, r, b);
        }

        private void StartAutoShowTimer()
        {
            // An existing timer is reused. The interval is reapplied before each start, so changes
            // to AutoShowInterval take effect on the next start.
            if (_timerAutoShow == null)
            {
                InitializeAutoShowTimer();
            }
            _timerAutoShow.Interval = _timerAutoShowInterval;
            _timerAutoShow.Start();
        }

        private void StopAutoShowTimer()
        {
            // Stopping does not just pause the timer: it is disposed and the field nulled.
            DisposeAutoShowTimer();
        }

        /// <summary>
        /// Every read and write of the splitter-drag flag takes the syncObj lock.
        /// </summary>
        private bool NowDragingSpliter
        {
            get
            {
                bool result;
                lock(syncObj)
                {
                    result = _nowDragingSpliter;
                }
                return result;
            }
            set
            {
                lock(syncObj)
                {
                    _nowDragingSpliter = value;
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            DisposeCursor();
            base.OnMouseLeave(e);
            // When the mouse leaves during a flagged splitter drag, a running timer is restarted
            // with the full interval and the flag is cleared. The next auto-hide check then comes
            // a whole interval after leaving.
            if (NowDragingSpliter)
            {
                if (_timerAutoShow != null && _timerAutoShow.Enabled)
                {
                    _timerAutoShow.Stop();
                    _timerAutoShow.Interval = _timerAutoShowInterval;
                    _timerAutoShow.Start();
                }
                NowDragingSpliter = false;
            }
        }

        private void InitializeText(SDockBase root)
        {
            // A root that is not an SDockPane gets its own ToolTip: AutomaticDelay from
            // AutoShowIntervalDef and AutoPopDelay of 3000 ms. A pane root shares its tooltip, so
            // panes under the same pane root use one ToolTip instance.
            SDockPane pane = root as SDockPane;
            if (pane == null)
            {
                _toolTip = new ToolTip();
                _toolTip.AutomaticDelay = AutoShowIntervalDef;
                _toolTip.AutoPopDelay = 3000;
            }
            else
            {
                _toolTip = pane._toolTip;
            }
            // The close and pin buttons show the menu texts with their access-key suffix stripped.
            _toolTip.SetToolTip(_tabbar.ButtonClose, GetTextWithoutAnb(_textOnClose));
            _toolTip.SetToolTip(_tabbar.ButtonPin, GetTextWithoutAnb(_textOnAutoShow));
        }

        private static string GetTextWithoutAnb(string text)
        {
            // null gives an empty string. Otherwise everything from the first "(&" on is cut, so
            // "Close(&C)" becomes "Close". Text without that marker is returned unchanged.
            if (text == null)
            {
                return "";
            }
            int index = text.IndexOf("(&");
            if (index > -1)
            {
                return text.Substring(0, index);
            }
            return text;
        }

        [Category("SDFaceMenu"), Description("TextOnFloating"), DefaultValue("TextOnFloating")]
        public override string TextOnFloating
        {
            get
            {
                return _textOnFloating;
            }
            set
            {
                _textOnFloating = value;
            }
        }

        [DefaultValue("TextOnFixedPane"), Category("SDFaceMenu"), Description("TextOnFixedPane")]
        public override string TextOnFixedPane
        {
            get
            {
                return _textOnFixedPane;
            }
            set
            {
                // The live menu item is updated only for a non-null, changed value while the menu
                // exists. The field is stored in every case.
                if (value != null && !value.Equals(_textOnFixedPane) && _menuNoFloating != null)
                {
                    _menuNoFloating.Text = value;
                }
                _textOnFixedPane = value;
            }
        }

        [Category("SDFaceMenu"), Description("TextOnDocking"), DefaultValue("TextOnDocking")]
        public override string TextOnDocking
        {
            get
            {
                return _textOnDocking;
            }
            set
            {
                // Same pattern as TextOnFixedPane, applied to the dock menu item.
                if (value != null && !value.Equals(_textOnDocking) && _menuDock != null)
                {
                    _menuDock.Text = value;
                }
                _textOnDocking = value;
            }
        }

        [DefaultValue("TextOnAutoShowDef"), Description("TextOnAutoShow"), Category("SDFaceMenu")]
        public override string TextOnAutoShow
        {
            get
            {
                return _textOnAutoShow;
            }
            set
            {
                // The pin tooltip is refreshed only if a ToolTip already exists. Otherwise
                // InitializeText picks up the stored text when it creates one.
                if (value != null && !value.Equals(_textOnAutoShow) && _toolTip != null)
                {
                    _toolTip.SetToolTip(_tabbar.ButtonPin, GetTextWithoutAnb(value));
                }
                _textOnAutoShow = value;
            }
        }

        [Category("SDFaceMenu"), DefaultValue("TextOnClose"), Description("TextOnClose")]
        public override string TextOnClose
        {
            get
            {
                return _textOnClose;
            }
            set
            {
                // Same pattern for the close button's tooltip.
                if (value != null && !value.Equals(_textOnClose) && _toolTip != null)
                {
                    _toolTip.SetToolTip(_tabbar.ButtonClose, GetTextWithoutAnb(value));
                }
                _textOnClose = value;
            }
        }

        [Category("SDFaceMenu"), DefaultValue("TextOnCloseRightSide"), Description("TextOnCloseRightSide")]
        public override string TextOnCloseRightSide
        {
            get
            {
                return _textOnCloseRightSide;
            }
            set
            {
                if (value != null && !value.Equals(_textOnCloseRightSide) && _cmClose != null)
                {
                    // Index 2 of the close context menu holds the right-side text; index 1 holds
                    // the left-side text.
                    _cmClose.Items[2].Text = value;
                }
                _textOnCloseRightSide = value;
            }
        }

        [Category("SDFaceMenu"), Description("TextOnCloseLeftSide"), DefaultValue("TextOnCloseLeftSide")]
        public override string TextOnCloseLeftSide
        {
            get
            {
                return _textOnCloseLeftSide;
            }
            set
            {
                // Unlike the other text setters, the field is written before the menu item check,
                // and the update goes to item index 1 of the close menu.
                _textOnCloseLeftSide = value;
                if (value != null && !value.Equals(_textOnCloseRightSide) && _cmClose != null)
                {
                    _cmClose.Items[1].Text = value;
                }
            }
        }
    }
}
