/*
 * Draws a button as a pin or arrow: a triangular tip plus a rectangular body, each painted over a
 * solid shadow copy shifted by ShadowDepth. CreatePlayRegion lays the shape out on a 10 by 10 grid
 * scaled to the client size. It stores the result in the tip polygon (or a fallback region) and in
 * the body rectangle. DoPaintTo only reads these fields, so any change to size, direction, tip
 * type or ReverseTop must rebuild them before the next paint. The gradient face brush and the
 * solid shadow brush, each with a matching pen, are rebuilt when their inputs change. Each click
 * steps through the Rotation list, applies that entry's direction and body type, and raises
 * ChangedPinDirection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace QuadaVan.Controls
{
    /// <summary>
    /// Being a Button, the control keeps the base click and paint handling; the pin is painted over
    /// the surface that base.OnPaint draws, and the Text override keeps the caption empty.
    /// </summary>
    [ToolboxBitmap(typeof(QuadaVan.Controls.ButtonPin))]
    public class ButtonPin : System.Windows.Forms.Button, ILinearGradientButton
    {

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 形状の區域　table
        /// </summary>
        private Region _rgnPlay;
        /// <summary>
        /// Body rectangle in client coordinates; when TopType is Rectangle it is the whole shape.
        /// </summary>
        private RectangleF _rgnStop;

        /// <summary>
        /// When true, the setters for shadow depth, colors and gradient mode skip Invalidate; the
        /// geometry setters and OnPaint do not check it.
        /// </summary>
        private bool _suspend = false;

        // brush for paint to face
        private LinearGradientBrush _brushFace;
        private LinearGradientMode _gradiendMode;

        // brush for paint to back
        SolidBrush _brushBack;
        // pen for draw line
        Pen _penFace;
        /// <summary>
        /// Each pen is built from its brush in CreateFaceBrush or CreateBackBrush, and the pair is
        /// disposed and replaced together.
        /// </summary>
        Pen _penBack;

        /// <summary>
        /// shadow depth
        /// </summary>
        private SizeF _depthShadow;

        private PinDirection _dire;
        private PinTopType _toptype;
        private PinBodyType _bodyType;
        private bool _reverseTop;
        /// <summary>
        /// Signed offset from the tip to the second tip drawn for TriangleDouble: five grid units
        /// along the pin axis, negative for Bottom and Right so the copy moves toward the opposite
        /// side.
        /// </summary>
        private float _topHeight;
        /// <summary>
        /// Tip triangle as base corner, apex, base corner; null when the tip is drawn from _rgnPlay
        /// instead, or when TopType is Rectangle.
        /// </summary>
        private PointF[] _plPlay;
        private Color _colorFace1;
        private Color _colorFace2;
        private Color _colorShadow;

        /// <summary>
        /// Side of the control that the tip points to.
        /// </summary>
        public enum PinDirection
        {
            Top, Bottom, Left, Right
        }

        /// <summary>
        /// Linear narrows the triangle base by 3.5 units per side, Triangle uses the full base,
        /// TriangleDouble draws the tip twice, and Rectangle draws no tip and only the body.
        /// </summary>
        public enum PinTopType
        {
            Linear, Triangle, TriangleDouble, Rectangle
        }
        /// <summary>
        /// None draws no body for the triangle tip types but still fills under Rectangle; Fill
        /// fills the body and Draw outlines it.
        /// </summary>
        public enum PinBodyType
        {
            None, Fill, Draw
        }
        /// <summary>
        /// One step of the click cycle: the direction and body type that are applied together.
        /// </summary>
        public class PinRotation
        {
            internal PinDirection dire;
            internal PinBodyType btype;
            public PinRotation(PinDirection dir, PinBodyType body)
            {
                this.btype = body;
                this.dire = dir;
            }
        }
        /// <summary>
        /// Click cycle, stepped through by OnClick; empty by default, so clicks change nothing
        /// until entries are added.
        /// </summary>
        List<PinRotation> _rotation;

        /// <summary>
        /// Index of the Rotation entry applied last; 0 before any click, although entry 0 has not
        /// been applied at that point.
        /// </summary>
        int _currentRotationIndex = 0;



        /// <summary>
        /// Raised by OnClick after a Rotation entry has been applied, so handlers read the new
        /// Direction and BodyType.
        /// </summary>
        public event EventHandler ChangedPinDirection;


        /// <summary>
        /// The default colors, shadow depth and gradient mode set here must match the values the
        /// ShouldSerialize methods compare against, or the designer will persist or drop the wrong
        /// values. Geometry is built from the client size at construction time, and OnResize
        /// rebuilds it later.
        /// </summary>
        public ButtonPin()
        {
            // call this method after add code to InitializeComponent() method
            InitializeComponent();

            _rgnPlay = new Region();
            _rgnStop = new RectangleF();

            _colorFace1 = Color.WhiteSmoke;
            _colorFace2 = Color.Chartreuse;
            _colorShadow = Color.DimGray;

            _depthShadow = new SizeF(0.5f, 0.5f);
            _gradiendMode = LinearGradientMode.ForwardDiagonal;
            _suspend = false;

            _rotation = new List<PinRotation>();
            _reverseTop = false;

            this.Selectable = false;
            CreatePlayRegion();
            CreateStopRegion();
            CreateFaceBrush();
            CreateBackBrush();
        }
        /// <summary>
        /// Toggles the StandardClick control style on the underlying Button.
        /// </summary>
        internal void SetStandardClick(bool value)
        {
            base.SetStyle(
                    ControlStyles.StandardClick, value);
        }
        /// <summary>
        /// Hidden from designer serialization, so it is a runtime-only switch.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SuspendPaint
        {
            get { return _suspend; }
            set
            {
                // Only the false-to-true transition requests a repaint; clearing the flag stores
                // it without invalidating, so callers that resume must invalidate themselves if
                // they need a redraw.
                if (value && !_suspend)
                {
                    _suspend = value;
                    Invalidate();
                }
                else
                {
                    _suspend = value;
                }
            }
        }
        private bool _selectable;

        /// <summary>
        /// ButtonにFocusを持たせる(CanSelect true を意味する)
        /// </summary>
        [DefaultValue(false)]
        [Category("x1")]
        public bool Selectable
        {
            get { return _selectable; }
            set
            {
                // SetStyle writes the Selectable style, which decides whether the button can take
                // focus; the field only mirrors it for the getter.
                base.SetStyle(ControlStyles.Selectable, value);
                _selectable = value;
            }
        }

        #region Draw table member
        /// <summary>
        /// Pixel offset of the shadow copy; it may be fractional, and 0,0 makes DoPaintTo skip the
        /// shadow entirely.
        /// </summary>
        [Category("x2")]
        public SizeF ShadowDepth
        {
            get { return _depthShadow; }
            set
            {
                _depthShadow = value;
                if (!_suspend)
                    Invalidate();
            }
        }
        /// <summary>
        /// WinForms calls ShouldSerializeX to decide whether the designer writes a property; each
        /// of these returns true only when the value differs from the constructor default.
        /// </summary>
        public bool ShouldSerializeShadowDepth()
        {
            return !_depthShadow.Equals(new SizeF(0.5f, 0.5f));
        }

        /// <summary>
        /// ボタンの背景色(通常時)
        /// </summary>
        [Category("x2")]
        public Color ColorFace1
        {
            get { return _colorFace1; }
            set
            {
                // ColorFace1 is the start and ColorFace2 the end of the single face gradient;
                // DoPaintTo fills the face only with that brush and does not switch colors by
                // button state.
                _colorFace1 = value;
                //create new brush
                CreateFaceBrush();
                if (!_suspend)
                    Invalidate();
            }
        }
        public bool ShouldSerializeColorFace1()
        {
            return _colorFace1 != Color.WhiteSmoke;
        }
        /// <summary>
        /// ボタンの背景色(押下時)
        /// </summary>
        [Category("x2")]
        public Color ColorFace2
        {
            get { return _colorFace2; }
            set
            {
                _colorFace2 = value;
                //create new brush
                CreateFaceBrush();
                if (!_suspend)
                    Invalidate();
            }
        }
        public bool ShouldSerializeColorFace2()
        {
            return _colorFace2 != Color.Chartreuse;
        }


        /// <summary>
        /// ボタンの影の部分のColor
        /// </summary>
        [Category("x2")]
        public Color ColorShadow
        {
            get { return _colorShadow; }
            set
            {
                _colorShadow = value;
                // The shadow brush is solid and does not depend on size, so only a color change
                // rebuilds it.
                CreateBackBrush();
                if (!_suspend)
                    Invalidate();
            }
        }
        public bool ShouldSerializeColorShadow()
        {
            return _colorShadow != Color.DimGray;
        }

        /// <summary>
        /// グラデーションのMode
        /// </summary>
        [Category("x2")]
        public LinearGradientMode GradientMode
        {
            get { return _gradiendMode; }
            set
            {
                _gradiendMode = value;
                //create new brush
                CreateFaceBrush();
                if (!_suspend)
                    Invalidate();
            }
        }
        public bool ShouldSerializeGradientMode()
        {
            return _gradiendMode != LinearGradientMode.ForwardDiagonal;
        }

        /// <summary>
        /// 三角形の方向を指定する
        /// </summary>
        [Category("x2")]
        public PinDirection Direction
        {
            // Setting rebuilds the tip and body geometry and repaints even while SuspendPaint is
            // set.
            get
            {
                return _dire;
            }
            set
            {
                _dire = value;
                CreatePlayRegion();
                Invalidate();
            }
        }
        /// <summary>
        /// Sets direction and body type in one geometry rebuild; unlike the TopType setter, it can
        /// give TriangleDouble a body again.
        /// </summary>
        internal void SetDirection(PinDirection dire, PinBodyType type)
        {
            _dire = dire;
            _bodyType = type;
            CreatePlayRegion();
            Invalidate();
        }
        /// <summary>
        /// Returns the live list, so entries added to it form the click cycle; for a null field,
        /// the fallback hands out a new list that is not stored.
        /// </summary>
        [TypeConverter(typeof(CollectionConverter))]
        [Category("x2")]
        [Browsable(false)]
        public List<PinRotation> Rotation
        {
            get { if (_rotation != null) return _rotation; else return new List<PinRotation>(); }
        }
        [Category("x2")]
        public int CurrentRotationIndex
        {
            get { return _currentRotationIndex; }
        }

        /// <summary>
        /// Goes through the public setters: Direction rebuilds the geometry, and BodyType only
        /// repaints. An out-of-range index throws from the list indexer before anything is changed.
        /// </summary>
        private void SetDirectionFromIndex(int i)
        {
            PinRotation pr = _rotation[i];
            this.Direction = pr.dire;
            this.BodyType = pr.btype;
            _currentRotationIndex = i;
        }

        /// <summary>
        /// 三角形の先端部分の處理方法の指定
        /// </summary>
        [Category("x2")]
        public PinTopType TopType
        {
            get
            {
                return _toptype;
            }
            set
            {
                _toptype = value;
                // TriangleDouble places the second tip where the body would be, so the body is
                // cleared; setting TopType back does not restore the old body type.
                if (_toptype == PinTopType.TriangleDouble) 
                    _bodyType = PinBodyType.None;
                CreatePlayRegion();
                Invalidate();
            }
        }

        /// <summary>
        /// pin body type
        /// </summary>
        [Category("x2")]
        public PinBodyType BodyType
        {
            get
            {
                return _bodyType;
            }
            set
            {
                // Body type is not used when the geometry is built, so changing it needs only a
                // repaint.
                _bodyType = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        [Category("x2")]
        public bool ReverseTop
        {
            get { return _reverseTop; }
            set
            {
                // Assigning the current value does nothing, which avoids a needless rebuild.
                if (_reverseTop != value)
                {
                    _reverseTop = value;
                    CreatePlayRegion();
                    Invalidate();
                }
            }
        }

        #endregion

        /// <summary>
        /// 通常のボタンサイズ
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // With a matching client area, 32 by 24 gives grid units of 3.2 by 2.4 pixels in
                // CreatePlayRegion.
                return new Size(32, 24);
            }
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // The assigned value is discarded and an empty string is stored, so the base
                // painting never draws a caption under the pin.
                base.Text = "";
            }
        }
        private void CreatePlayRegion()
        {
            // Grid unit is one tenth of the client width or height, never below one pixel; all
            // coordinates below are in these units. A 32 by 24 client gives w = 3.2 and h = 2.4,
            // and a 5-pixel-wide client clamps w from 0.5 to 1.
            float w = Math.Max(1.0f, ClientSize.Width / 10.0f),
                h = Math.Max(1.0f, ClientSize.Height / 10.0f);
            float py2;

            {
                float rx = this.ClientRectangle.Left, ry = this.ClientRectangle.Top;
                // Cleared first so a stale triangle is not kept when this call ends in the region
                // form or in the Rectangle branch.
                _plPlay = null;

                if (_toptype != PinTopType.Rectangle)
                {
                    // Linear pulls both base corners 3.5 units toward the axis; without ReverseTop
                    // the base shrinks from 8 units (1 to 9) to 1 unit (4.5 to 5.5).
                    float ff = _toptype == PinTopType.Linear ? 3.5f : 0f;
                    PointF[] apii = new PointF[3];
                    RectangleF stop = RectangleF.Empty;
                    float dy = 0;
                    py2 = 0;
                    float px = 0;
                    // ReverseTop sets py2 = 2, which widens the body from 4 to 8 units while the
                    // tip base stays 4 units; otherwise px = 2 widens the tip base to 8 units and
                    // the body stays 4. Example, Top, Triangle, not reversed: body x from 3w to
                    // 7w, tip base from 1w to 9w.
                    if (_reverseTop)
                        py2 = 2;
                    else
                        px = 2;
                    switch (_dire)
                    {
                        // Apex at 0.5 units from the top, base at 4, body from 4 to 8.5 units;
                        // _topHeight puts a second tip 5 units lower, and dy is used only by
                        // ReverseTop.
                        case PinDirection.Top:
                            stop = new RectangleF(rx + (3f - py2) * w, ry + (4f) * h, (4 + 2 * py2) * w, 4.5f * h);
                            apii[0] = new PointF(rx + (3f - px + ff) * w, ry + (4.0f) * h);
                            apii[1] = new PointF(rx + (5.0f) * w, ry + (0.5f) * h);
                            apii[2] = new PointF(rx + (7.0f + px - ff) * w, ry + (4.0f) * h);
                            _topHeight = 5.0f* h;
                            dy = 3.5f * h;
                            break;
                        // Mirror of Top: apex at 9.5 units, base at 6, body from 1.5 to 6 units,
                        // and the offsets are negative.
                        case PinDirection.Bottom:
                            stop = new RectangleF(rx + (3f - py2) * w, ry + 1.5f*h, (4.0f + 2*py2) *w, 4.5f * h);
                            apii[0] = new PointF(rx + (3f - px + ff) * w, ry + (6f) * h);
                            apii[1] = new PointF(rx + (5.0f) * w, ry + (9.5f) * h);
                            apii[2] = new PointF(rx + (7.0f + px - ff) * w, ry + (6.0f) * h);
                            _topHeight = -5.0f * h;
                            dy = -3.5f * h;
                            break;
                        // Same layout as Top with the axes swapped, so x uses w and y uses h;
                        // Right mirrors it as Bottom mirrors Top.
                        case PinDirection.Left:
                            stop = new RectangleF(rx + (4f) * w, ry + (3f - py2) * h, 4.5f * w, (4.0f + 2*py2) *h);
                            apii[0] = new PointF(rx + (4f) * w, ry + (3.0f - px + ff) * h);
                            apii[1] = new PointF(rx + (0.5f) * w, ry + (5.0f) * h);
                            apii[2] = new PointF(rx + (4.0f) * w, ry + (7.0f + px - ff) * h);
                            _topHeight = 5f * w;
                            dy = 3.5f * w;
                            break;
                        case PinDirection.Right:
                            stop = new RectangleF(rx + (1.5f) * w, ry + (3f - py2) * h, 4.5f * w, (4.0f + 2*py2) *h);
                            apii[0] = new PointF(rx + (6f) * w, ry + (3.0f - px + ff) * h);
                            apii[1] = new PointF(rx + (9.5f) * w, ry + (5.0f) * h);
                            apii[2] = new PointF(rx + (6.0f) * w, ry + (7.0f + px - ff) * h);
                            _topHeight = -5.0f * w;
                            dy = -3.5f * w;
                            break;
                    }
                    // A base span of 4 pixels or less is too thin to fill as a triangle, so the
                    // tip becomes a 1-pixel line from the apex to the base plus a 1-pixel crossbar
                    // 6 units long at the base. Example: 32-pixel width, Linear, not reversed
                    // gives corners at 14.4 and 17.6, a span of 3.2, so the line form is used.
                    // Reversed Linear gives a negative span and always uses the line form.
                    if (_dire == PinDirection.Bottom || _dire == PinDirection.Top)
                    {
                        if (apii[2].X - apii[0].X <= 4)
                        {
                            // The region is reused across calls and must be emptied before the
                            // union. In the polygon branch it is left untouched and ignored,
                            // because _plPlay is non-null.
                            _rgnPlay.MakeEmpty();
                            _rgnPlay.Union(new RectangleF(apii[1].X - 0.5f, Math.Min(apii[1].Y, apii[0].Y), 1.0f, Math.Abs(apii[1].Y - apii[0].Y)));
                            if(_dire == PinDirection.Bottom) 
                                _rgnPlay.Union(new RectangleF(rx + 2f * w, ry + 6f * h, 6f*w, 1f));
                            else
                                _rgnPlay.Union(new RectangleF(rx + 2f * w, ry + 4f * h, 6f * w, 1f));
                        }
                        else
                        {
                            _plPlay = apii;
                        }
                    }
                    else
                    {
                        // Same test along the vertical axis for Left and Right tips.
                        if (apii[2].Y - apii[0].Y <= 4)
                        {
                            _rgnPlay.MakeEmpty();
                            _rgnPlay.Union(new RectangleF(Math.Min(apii[1].X, apii[0].X), apii[1].Y - 0.5f, Math.Abs(apii[1].X - apii[0].X), 1f));
                            if(_dire == PinDirection.Right)
                                _rgnPlay.Union(new RectangleF(rx + 6f * w, ry + 2f * h, 1f, 6f*h));
                            else
                                _rgnPlay.Union(new RectangleF(rx + 4f * w, ry + 2f * h, 1f, 6f * h));
                        }
                        else
                        {
                            _plPlay = apii;
                        }
                    }

                    _rgnStop = stop;

                    // ReverseTop moves the tip past the body by the body length and moves the body
                    // toward the apex side by dy (3.5 units). Top example: the body goes from
                    // 4–8.5 to 0.5–5 units, the tip from 0.5–4 to 5–8.5, and the apex now meets
                    // the body's lower edge at 5. The region form moves the crossbar along with
                    // the line.
                    if (_reverseTop)
                    {
                        switch (_dire)
                        {
                            case PinDirection.Top:
                                if (_plPlay != null)
                                    _plPlay = OffsetPolygon(_plPlay, 0, this._rgnStop.Height);
                                else
                                    _rgnPlay.Translate(0, this._rgnStop.Height);
                                _rgnStop.Y -= dy;
                                break;
                            case PinDirection.Bottom:
                                if (_plPlay != null)
                                    _plPlay = OffsetPolygon(_plPlay, 0, -this._rgnStop.Height);
                                else
                                    _rgnPlay.Translate(0, -this._rgnStop.Height);
                                _rgnStop.Y -= dy;
                                break;
                            case PinDirection.Left:
                                if (_plPlay != null)
                                    _plPlay = OffsetPolygon(_plPlay, this._rgnStop.Width, 0);
                                else
                                    _rgnPlay.Translate(this._rgnStop.Width, 0);
                                _rgnStop.X -= dy;
                                break;
                            case PinDirection.Right:
                                if (_plPlay != null)
                                    _plPlay = OffsetPolygon(_plPlay, -this._rgnStop.Width, 0);
                                else
                                    _rgnPlay.Translate(-this._rgnStop.Width, 0);
                                _rgnStop.X -= dy;
                                break;
                        }
                    }

                }
                else
                {
                    // Only the body is laid out, 8 by 8 units with a one-unit margin; _plPlay
                    // stays null, and the Rectangle branch of DoPaintTo draws only _rgnStop.
                    _rgnStop = new RectangleF(rx + 1f * w, ry + 1f * h, 8f * w, 8f * h);
                }
            }
        }
        private void CreateStopRegion()
        {
        }
        /// <summary>
        /// Returns a new array and leaves the input unchanged, so DoPaintTo can shift the stored
        /// triangle for the shadow and second tip without altering _plPlay.
        /// </summary>
        PointF[] OffsetPolygon(PointF[] pl, float dx, float dy)
        {
            PointF[] p = new PointF[pl.Length];
            for (int i = 0; i < pl.Length; i++)
                p[i] = new PointF(pl[i].X + dx, pl[i].Y + dy);
            return p;
        }
        PointF[] ClonePolygon(PointF[] pl)
        {
            return OffsetPolygon(pl, 0, 0);
        }

        #region Dispose & CreateBrush & get Pen

        /// <summary>
        /// The gradient rectangle follows ClientRectangle, which is why OnResize rebuilds this
        /// brush as well as the color and mode setters.
        /// </summary>
        private void CreateFaceBrush()
        {
            
            // The face pen is disposed only inside this block, because the pen and brush are
            // always created as a pair; on the first call neither exists.
            if(_brushFace != null)
            {
                _brushFace.Dispose();
                _brushFace = null;

                if (_penFace != null) 
                    _penFace.Dispose();
                _penFace = null;
            }

            // Width and height are clamped to at least 1 so a collapsed control still yields a
            // usable gradient rectangle.
            _brushFace = new LinearGradientBrush(
                new Rectangle(this.ClientRectangle.Location, new Size(Math.Max(1, this.ClientRectangle.Width), Math.Max(1, this.ClientRectangle.Height))),
                _colorFace1,
                _colorFace2,
                _gradiendMode);
            // The color reaches 70% of ColorFace2 within the first quarter of the gradient, and
            // the remaining three quarters cover the last 30%, so the face turns to the second
            // color early.
            Blend b = new Blend();

            b.Factors = new float[] { 0.0f, 0.7f, 1.0f };
            b.Positions = new float[] { 0.0f, 0.25f, 1.0f };

            _brushFace.Blend = b;
            _brushFace.GammaCorrection = true;
            
            // The pen takes the gradient brush, so body outlines share the face gradient.
            _penFace = new Pen(_brushFace);
        }
        /// <summary>
        /// get button face brush
        /// </summary>
        internal LinearGradientBrush BrushFace
        {
            // The returned brush is disposed and replaced on color, gradient mode or size changes,
            // so callers should fetch it each time and not keep it.
            get { return _brushFace; }
        }
        /// <summary>
        /// A solid brush and a pen built on it, both used for every shadow shape.
        /// </summary>
        private void CreateBackBrush()
        {
            if (_brushBack != null)
            {
                _brushBack.Dispose();
                _brushBack = null;
                if (_penBack != null)
                    _penBack.Dispose();
                _penBack = null;
            }
            _brushBack = new SolidBrush(_colorShadow);
            _penBack = new Pen(_brushBack);
        }
        /// <summary>
        /// Get Back Brush
        /// </summary>
        internal Brush ShadowBrush
        {
            get
            {
                // Recreated on demand so these accessors never return null.
                if (_brushBack == null)
                    CreateBackBrush();
                return _brushBack;
            }
        }

        /// <summary>
        /// Get Back Pen
        /// </summary>
        internal Pen ShadowPen
        {
            get
            {
                if (_penBack == null)
                    CreateBackBrush();
                return _penBack;
            }
        }

        private void DisposeItems()
        {
            if (_brushBack != null)
            {
                _brushBack.Dispose();
                _brushBack = null;
                if (_penBack != null)
                    _penBack.Dispose();
                _penBack = null;

            }
            if (_brushFace != null)
            {
                _brushFace.Dispose();
                _brushFace = null;
                if (_penFace != null)
                    _penFace.Dispose();
                _penFace = null;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// base.OnClick raises Click before the rotation advances. The index wraps after the last
        /// entry: with three entries it goes 0 → 1 → 2 → 0, so entry 0 is first applied on the
        /// third click. With one entry, every click reapplies entry 0.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (_rotation != null && _rotation.Count > 0)
            {
                int i = _currentRotationIndex + 1;
                if (i > _rotation.Count - 1) i = 0;
                SetDirectionFromIndex(i);

                if (ChangedPinDirection != null)
                    ChangedPinDirection(this, new EventArgs());

                Invalidate();
            }
        }
        /// <summary>
        /// Geometry and the face gradient are rebuilt before base.OnResize raises Resize, so a
        /// DoPaintTo call from a Resize handler draws at the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            CreatePlayRegion();
            CreateStopRegion();
            CreateFaceBrush();
            Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        ///  オーバーライドされた OnPaint 関数.
        /// </summary>
        /// <param name="e">
        /// paint event arguments
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base call paints the standard button surface first, and the pin is drawn on top
            // of it.
            base.OnPaint(e);
            // グラフィックスオブジェクト取得
            Graphics g = e.Graphics;

            // ジャギーをなくしてるっぽい？
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Half offset puts pixel centers on whole coordinates, so the fractional grid
            // positions and the default 0.5 shadow offset antialias evenly.
            g.PixelOffsetMode = PixelOffsetMode.Half;

            this.DoPaintTo(g);
        }

        /// <summary>
        /// Public so the shape can be painted onto any Graphics, such as a bitmap; it applies no
        /// smoothing or offset settings itself, so the caller's settings apply. The shadow is drawn
        /// first and the face over it; while disabled only the shadow is drawn, so with zero shadow
        /// depth nothing is drawn over the base button.
        /// </summary>
        public void DoPaintTo(Graphics g)
        {
            if (_toptype != PinTopType.Rectangle)
            {
                if (_depthShadow.Width != 0 || _depthShadow.Height != 0)
                {
                    if (_plPlay == null)
                    {
                        // The region is cloned so the translations for the shadow and the second
                        // tip do not move the stored _rgnPlay.
                        Region r = _rgnPlay.Clone();
                        r.Translate(_depthShadow.Width, _depthShadow.Height);
                        g.FillRegion(_brushBack, r);

                        // The second shadow tip is shifted by _topHeight on top of the shadow
                        // offset already applied to r.
                        if (_toptype == PinTopType.TriangleDouble)
                        {
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                            {
                                r.Translate(0, _topHeight);
                            }
                            else
                            {
                                r.Translate(_topHeight, 0);
                            }
                            g.FillRegion(_brushBack, r);
                        }
                    }
                    else
                    {
                        PointF[] pp = OffsetPolygon(_plPlay, _depthShadow.Width, _depthShadow.Height);
                        g.FillPolygon(_brushBack, pp);

                        if (_toptype == PinTopType.TriangleDouble)
                        {
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                            {
                                pp = OffsetPolygon(pp, 0, this._topHeight);
                            }
                            else
                            {
                                pp = OffsetPolygon(pp, this._topHeight, 0);
                            }
                            g.FillPolygon(_brushBack, pp);
                        }
                    }

                    // RectangleF is a struct, so rr is a copy and Offset leaves _rgnStop
                    // unchanged.
                    RectangleF rr = _rgnStop;
                    rr.Offset(_depthShadow.Width, _depthShadow.Height);
                    switch (_bodyType)
                    {
                        case PinBodyType.Fill:
                            g.FillRectangle(_brushBack, rr);
                            break;
                        case PinBodyType.Draw:
                            // The outline is one pixel narrower across the pin axis for Top and
                            // Bottom, and one pixel shorter for Left and Right, matching the face
                            // outline below.
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                                g.DrawRectangle(_penBack, rr.X, rr.Y, rr.Width - 1, rr.Height);
                            else
                                g.DrawRectangle(_penBack, rr.X, rr.Y, rr.Width, rr.Height - 1);
                            break;
                    }
                }

                // Disabled controls skip the whole face, leaving only the shadow silhouette in
                // ColorShadow.
                if (this.Enabled)
                {
                    if (_plPlay == null)
                    {
                        g.FillRegion(_brushFace, _rgnPlay);
                        if (_toptype == PinTopType.TriangleDouble)
                        {
                            Region r = _rgnPlay.Clone();
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                            {
                                r.Translate(0, _topHeight);
                            }
                            else
                            {
                                r.Translate(_topHeight, 0);
                            }
                            g.FillRegion(_brushFace, r);
                        }
                    }
                    else
                    {
                        g.FillPolygon(_brushFace, _plPlay);
                        if (_toptype == PinTopType.TriangleDouble)
                        {
                            PointF[] pp = null;
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                            {
                                pp = OffsetPolygon(_plPlay, 0, this._topHeight);
                            }
                            else
                            {
                                pp = OffsetPolygon(_plPlay, this._topHeight, 0);
                            }
                            g.FillPolygon(_brushFace, pp);
                        }
                    }

                    switch (_bodyType)
                    {
                        case PinBodyType.Fill:
                            g.FillRectangle(_brushFace, _rgnStop);
                            break;
                        case PinBodyType.Draw:
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                            {
                                g.DrawLine(_penFace, _rgnStop.Right - 2f, _rgnStop.Top, _rgnStop.Right - 2f, _rgnStop.Bottom);
                                g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width - 1, _rgnStop.Height);
                            }
                            else
                            {
                                g.DrawLine(_penFace, _rgnStop.Left, _rgnStop.Bottom - 2f, _rgnStop.Right, _rgnStop.Bottom - 2f);
                                g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width, _rgnStop.Height - 1);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // For Rectangle, every body type other than Draw, including None, fills the body.
                if (_depthShadow.Width != 0 || _depthShadow.Height != 0)
                {
                    RectangleF rr = _rgnStop;
                    rr.Offset(_depthShadow.Width, _depthShadow.Height);
                    switch (_bodyType)
                    {
                        case PinBodyType.Draw:
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                                g.DrawRectangle(_penBack, rr.X, rr.Y, rr.Width - 1, rr.Height);
                            else
                                g.DrawRectangle(_penBack, rr.X, rr.Y, rr.Width, rr.Height - 1);
                            break;
                        default:
                            g.FillRectangle(_brushBack, rr);
                            break;
                    }
                }
                if (this.Enabled)
                {
                    switch (_bodyType)
                    {
                        case PinBodyType.Draw:
                            if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
                            {
                                g.DrawLine(_penFace, _rgnStop.Right - 2f, _rgnStop.Top, _rgnStop.Right-2f, _rgnStop.Bottom);
                                g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width - 1, _rgnStop.Height);
                            }
                            else
                            {
                                g.DrawLine(_penFace, _rgnStop.Left, _rgnStop.Bottom - 2f, _rgnStop.Right, _rgnStop.Bottom - 2f);
                                g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width, _rgnStop.Height - 1);
                            }
                            break;
                        default:
                            g.FillRectangle(_brushFace, _rgnStop);
                            break;
                    }
                }
            }
        }
        #endregion

        #region Designer Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true for an explicit Dispose call and false when called from the
            // finalizer, so the designer container is released only in the first case.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
}
