/*
 * Draws a flat play triangle or a two-bar pause glyph on a Windows Forms button and flips between
 * them on each mouse-up. The shapes are kept in two Region fields and the colors in two cached
 * brushes. The constructor and OnResize build all of these from the client size, the color and
 * gradient setters rebuild the brushes, and OnPaint only fills what is cached. Property setters
 * repaint at once unless SuspendPaint is true, in which case a single repaint happens when it is
 * set back to false. ChangedIsPlaying is raised when a click changes the state, not when code sets
 * IsPlaying.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.ComponentModel.Design;

namespace QuadaVan.Controls
{
    /// <summary>
    /// Play / pause toggle button.
    /// 
    /// Use graph. Be careful about public method and hide unnnessary methods.
    /// </summary>
    public class ButtonPlayPose : System.Windows.Forms.Button
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Selects the glyph: true paints the pause bars from _rgnStop, false paints the play
        /// triangle from _rgnPlay.
        /// </summary>
        bool _isPlaying = false;

        /// <summary>
        /// Shapes in client coordinates. CreatePlayRegion and CreateStopRegion clear and refill
        /// these same Region objects, so they are allocated once, in the constructor.
        /// </summary>
        Region _rgnPlay;
        Region _rgnStop;
        bool _suspend;
        /// <summary>
        /// The gradient rectangle equals ClientRectangle, so this brush is recreated on resize and
        /// on any change of ColorFace1, ColorFace2 or GradientMode.
        /// </summary>
        LinearGradientBrush _brushFace;
        LinearGradientMode _gradiendMode;
        /// <summary>
        /// Shadow brush; it does not depend on size and is rebuilt only when ColorShadow changes.
        /// </summary>
        SolidBrush _brushBack;
        /// <summary>
        /// Pixel offset of the shadow copy of the glyph; the default (1,1) moves it one pixel right
        /// and one down.
        /// </summary>
        Size _depthShadow;
        /// <summary>
        /// Backing delegate for ChangedIsPlaying, invoked only from OnMouseUp.
        /// </summary>
        EventHandler _changedIsPlaying;

        Color _colorFace1;
        Color _colorFace2;
        Color _colorShadow;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                 if (components != null) 
                 {
                     components.Dispose();
                }
                // Releases the two cached brushes, which this control creates itself rather than
                // registering in components.
                DisposeItems();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 状態を変えたとき発生するイベント
        /// </summary>
        public event EventHandler ChangedIsPlaying
        {
            add { _changedIsPlaying += value; }
            remove { _changedIsPlaying -= value; }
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

        public ButtonPlayPose()
        {
            InitializeComponent();
            // The regions must exist before CreatePlayRegion and CreateStopRegion run, because
            // those methods empty and refill them instead of allocating new ones.
            _rgnPlay = new Region();
            _rgnStop = new Region();

            // These defaults are the same constants the ShouldSerialize methods compare against;
            // change both together or the designer will write or skip the wrong values.
            _colorFace2 = Color.Chartreuse;
            _colorFace1 = Color.WhiteSmoke;
            _colorShadow = Color.DimGray;
            _depthShadow = new Size(1, 1);

            _gradiendMode = LinearGradientMode.ForwardDiagonal;
            _suspend = false;
            _isPlaying = false;

            // Geometry and brushes start from the client size at construction; OnResize keeps them
            // in step afterwards.
            CreatePlayRegion();
            CreateStopRegion();
            CreateFaceBrush();
            CreateBackBrush();
        }

        /// <summary>
        /// During setting property, setting value will be suspended.
        /// After finish setting, please set this property false.
        /// </summary>
        public bool SuspendPaint
        {
            get { return _suspend; }
            set
            {
                // Only the true-to-false transition repaints, so a batch of changes made while
                // suspended shows up in one Invalidate; setting false when already false does
                // nothing.
                if (!value && _suspend)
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
       
        /// <summary>
        /// これを再生中かどうかを示す表示にする。理想的には再生ボタンを押したとき
        /// 再生状態にこれは変わるとボタンの表示が　停止ボタンに変わるようにしたい。
        /// </summary>
        public bool IsPlaying
        {
            get 
            { 
                return _isPlaying; 
            }
            set 
            {
                // ChangedIsPlaying is not raised from this setter, only from OnMouseUp.
                _isPlaying = value;
                //---- 変更する。表示が
                if (!_suspend) Invalidate();
            }
        }

        /// <summary>
        /// Designer serialization hook: the default is false, so the value is written to designer
        /// code only when it is true.
        /// </summary>
        public bool ShouldSerializeIsPlaying()
        {
            return _isPlaying;
        }

        /// <summary>
        /// シャドウの量はどのくらい化
        /// </summary>
        public Size ShadowDepth
        {
            get 
            { 
                return _depthShadow; 
            }
            set 
            {
                _depthShadow = value;
                if (!_suspend) Invalidate();
            }
        }
        public bool ShouldSerializeShadowDepth()
        {
            // Size equality compares both Width and Height; only the default (1,1) is left out of
            // designer code.
            return (!_depthShadow.Equals(new Size(1,1)));
        }
        /// <summary>
        /// ボタンの表面は　polygonで描くのでその色1
        /// </summary>
        public Color ColorFace1
        {
            get 
            {
                return _colorFace1;
            }
            set 
            {
                _colorFace1 = value;
                // The brush is rebuilt even while painting is suspended, so it is already current
                // when painting resumes.
                CreateFaceBrush();
                if (!_suspend) Invalidate();
            }
        }

        public bool ShouldSerializeColorFace1()
        {
            return (_colorFace1 != Color.WhiteSmoke );
        }
        /// <summary>
        /// ボタン表面の色2
        /// </summary>
        public Color ColorFace2
        {
            get 
            {
                return _colorFace2;
            }
            set 
            {
                _colorFace2 = value;
                CreateFaceBrush();
                if (!_suspend) Invalidate();
            }
        }

        public bool ShouldSerializeColorFace2()
        {
            return (_colorFace2 != Color.Chartreuse);
        }
        /// <summary>
        /// Shadow色
        /// </summary>
        public Color ColorShadow
        {
            get 
            {
                return _colorShadow;
            }
            set 
            {
                _colorShadow = value;
                // Same pattern as the face colors: the shadow brush is replaced immediately, and
                // only the repaint waits on SuspendPaint.
                CreateBackBrush();
                if (!_suspend) Invalidate();
            }
        }
        
        public bool ShouldSerializeColorShadow()
        {
            return (_colorShadow != Color.DimGray);
        }

        /// <summary>
        /// グラデーションのマネジメント
        /// </summary>
        public LinearGradientMode GradientMode
        {
            get 
            { 
                return _gradiendMode; 
            }
            set 
            {
                _gradiendMode = value;
                CreateFaceBrush();
                if (!_suspend) Invalidate();
            }
        }

        public bool ShouldSerializeGradientMode()
        {
            return (_gradiendMode != LinearGradientMode.ForwardDiagonal);
        }
        
        protected override Size DefaultSize
        {
            // At this 32x24 default, the eighth-cells used by the region builders are 4 by 3
            // pixels.
            get { return new Size(32, 24); }
        }

        public override string Text
        {
            get
            { 
                return base.Text; 
            }
            set
            { 
                // Any assigned text is discarded and an empty string is stored instead, so
                // base.Text stays empty for every assignment.
                base.Text = ""; 
            }
        }


        /// <summary>
        /// Create region for play.
        /// </summary>
        private void CreatePlayRegion()
        {
            // The client area is split into an 8x8 grid of cells, each at least one pixel. At
            // 32x24, cw=4 and ch=3, so the points are (4,3), (28,12) and (4,21): a right-pointing
            // triangle with a one-cell margin.
            float cw = Math.Max(1f, ClientSize.Width / 8f);
            float ch = Math.Max(1f, ClientSize.Height / 8f);
            float left = ClientRectangle.Left;
            float top = ClientRectangle.Top;

            PointF[] pf = new PointF[3];
            pf[0] = new PointF(left + 1 * cw, top + 1 * ch);
            pf[1] = new PointF(left + 7 * cw, top + 4 * ch);
            pf[2] = new PointF(left + 1 * cw, top + 7 * ch);

            // Union adds to whatever the region already holds, so the region is emptied first;
            // otherwise shapes from earlier sizes would remain after a resize.
            _rgnPlay.MakeEmpty();
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(pf);
            _rgnPlay.Union(gp);
        }

        /// <summary>
        /// Create region for stop
        /// </summary>
        private void CreateStopRegion()
        {
            float cw = Math.Max(1f, ClientSize.Width / 8f);
            float ch = Math.Max(1f, ClientSize.Height / 8f);
            float left = ClientRectangle.Left;
            float top = ClientRectangle.Top;

            // Two bars, each two cells wide and six cells high, at grid columns 1 and 5 with a
            // two-cell gap between them. At 32x24 they are (4,3,8,18) and (20,3,8,18).
            RectangleF r1 = new RectangleF(left + 1 * cw, top + 1 * ch, 2 * cw, 6 * ch);
            RectangleF r2 = new RectangleF(left + 5 * cw, top + 1 * ch, 2 * cw, 6 * ch);

            // Emptied before the unions so that a resize replaces the bars instead of adding to
            // them.
            _rgnStop.MakeEmpty();
            _rgnStop.Union(r1);
            _rgnStop.Union(r2);
        }

        /// <summary>
        /// The brush spans ClientRectangle, so it must be rebuilt on every resize. A client area
        /// with zero width or height is widened to one pixel for the brush.
        /// </summary>
        private void CreateFaceBrush()
        {
            if (_brushFace != null)
            {
                _brushFace.Dispose();
                _brushFace = null;
            }
            Rectangle rc = ClientRectangle;
            // LinearGradientBrush rejects an empty rectangle, so each side is kept at least 1.
            rc.Width = Math.Max(1, rc.Width);
            rc.Height = Math.Max(1, rc.Height);
            _brushFace = new LinearGradientBrush(rc, _colorFace1, _colorFace2, _gradiendMode);
            Blend b = new Blend();
            // The blend shapes the gradient: a quarter of the way along, the color is already 70%
            // of the way from ColorFace1 to ColorFace2, and it reaches ColorFace2 fully at the far
            // end.
            b.Factors = new float[] { 0.0f, 0.7f, 1.0f };
            b.Positions = new float[] { 0.0f, 0.25f, 1.0f };
            _brushFace.Blend = b;
        }

        private void CreateBackBrush()
        {
            if (_brushBack != null)
            {
                _brushBack.Dispose();
                _brushBack = null;
            }
            _brushBack = new SolidBrush(_colorShadow);
        }

        /// <summary>
        /// Only dispose items those which ButtonPlayPose own.
        /// </summary>
        private void DisposeItems()
        {
            // Setting each field to null after disposal makes a second call do nothing.
            if (_brushBack != null)
            {
                _brushBack.Dispose();
                _brushBack = null;
            }
            if (_brushFace != null)
            {
                _brushFace.Dispose();
                _brushFace = null;
            }
        }
        protected override void  OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            
            // The state flips on every mouse-up, whichever button was released, after the base
            // Button handling runs. Subscribers see the new value, and this repaint does not check
            // SuspendPaint.
            _isPlaying = !_isPlaying;
            if (_changedIsPlaying != null) _changedIsPlaying(this, new EventArgs());
            Invalidate();
        }
        /// <summary>
        /// grade button is resized.
        /// Recreate face brush and region
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The regions and the face brush depend on ClientSize; the back brush does not, so it
            // is kept as it is.
            CreatePlayRegion();
            CreateStopRegion();
            CreateFaceBrush();
            Invalidate();
            base.OnResize(e);
        }
        /// <summary>
        /// paint button
        /// The shadow region is the button region offset by ShadowDepth.
        /// as long as IsPlaying is true, paint with _rgnStop region.
        /// if it's false, paint with _rgnPlay region.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gs = e.Graphics;
            gs.PixelOffsetMode = PixelOffsetMode.HighQuality;
            gs.SmoothingMode = SmoothingMode.AntiAlias;

            // The shadow is filled first and the face second, so the face covers the shadow
            // everywhere except along the ShadowDepth offset.
            if (_isPlaying)
            {
                // A clone is translated so that the cached region keeps its original position for
                // the face fill and for later paints.
                Region rg = _rgnStop.Clone();
                rg.Translate(_depthShadow.Width, _depthShadow.Height);
                gs.FillRegion(_brushBack, rg);
                // A disabled button shows only the shadow-colored glyph.
                if (Enabled)
                {
                    gs.FillRegion(_brushFace, _rgnStop);
                }
            }
            else
            {
                Region rg = _rgnPlay.Clone();
                rg.Translate(_depthShadow.Width, _depthShadow.Height);
                gs.FillRegion(_brushBack, rg);
                if (Enabled)
                {
                    gs.FillRegion(_brushFace, _rgnPlay);
                }
            }
        }
    }
}
