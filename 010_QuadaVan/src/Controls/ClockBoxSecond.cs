/*
 * Draws a small seconds indicator that advances one step out of 60 on each tick of a Windows Forms
 * timer, either as a hand from the centre or as a growing pie wedge. The NowMoving setter starts
 * and stops the timer. Each tick paints the control through the delegate chosen by OnPaintMethod
 * and then advances CurrentSecond, which wraps from 59 back to 0. Every painter reads
 * CurrentSecond once and switches to the flash pen or brush on seconds that are a multiple of
 * FlashSpan. The second counter and the disposing flag are shared under one lock, and Dispose
 * raises that flag before it releases the timer and brushes, so a late tick does no drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;

namespace QuadaVan.Controls
{    
    public class ClockBoxSecond : UserControl
    {
        /// <summary>
        /// Full turn in radians; the line painters multiply it by second / 60 to get the hand
        /// angle.
        /// </summary>
        const float pai2 = (float)(2 * Math.PI); 

        // コンポーネント デザイナ変数
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Lock object guarding _currentSecond and _nowDisposing, which the tick handler, the
        /// painters and Dispose all read or write.
        /// </summary>
        private readonly object sync = new object();

        #region Disposeメソッド

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {


            // Raised first so the tick handler stops painting, and the timer interval is pushed to
            // int.MaxValue, before DisposeItems releases the timer and the brushes the painters
            // use.
            NowDisposing = true;

            // Releases the timer and the background and face brushes; it runs whether or not
            // disposing is true.
            this.DisposeItems();



            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion





        #region フィールド
        /// <summary>
        /// 動き制御用タイマー
        /// </summary>
        private System.Windows.Forms.Timer _timer;

        /// <summary>
        /// 針ブラシ
        /// </summary>
        SolidBrush _brushFace;
        /// <summary>
        /// Brush in the flash colour, used by FillPie on seconds that are a multiple of _flashSpan;
        /// _penFace2 is its counterpart for the line and pie-outline painters.
        /// </summary>
        SolidBrush _brushFace2;
        /// <summary>
        /// 背景
        /// </summary>
        SolidBrush _brushBack;
        /// <summary>
        /// 針ペン
        /// </summary>
        Pen _penFace;
        Pen _penFace2;

        /// <summary>
        /// Backing value for ColorFlash; setting it through the property also rebuilds _brushFace2
        /// and _penFace2.
        /// </summary>
        Color _colorFace2;

        /// <summary>
        /// 背景の描画範囲
        /// </summary>
        Rectangle _rectBack;
        /// <summary>
        /// 描画メソッドのデリゲート
        /// </summary>
        delegate void OnPaintDelegete(Graphics g);
        /// <summary>
        /// 描画メソッドのデリゲート
        /// </summary>
        OnPaintDelegete _onPaintdele;
        /// <summary>
        /// 一回りの時間　秒で指定
        /// </summary>
        private int _aroundTime;
        /// <summary>
        /// 動いているかどうかを示す。
        /// trueなので算定開始。falseで算定停止。
        ///  ここを弄っても表示は変わらない。
        /// </summary>
        private bool _nowMoving;
        /// <summary>
        /// 現在の秒数
        /// </summary>
        private int _currentSecond;
        
        /// <summary>
        /// 描画方法
        /// </summary>
        private OnPaintMethod _onPaintMethod;

        /// <summary>
        /// この秒数毎に点滅する
        /// </summary>
        private int _flashSpan;

        /// <summary>
        /// 破棄処理中かどうか
        /// </summary>
        private bool _nowDisposing;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Sets the defaults that the ShouldSerialize methods compare against: 60000 for
        /// AroundTime, a DimGray hand, a Chartreuse flash, the FillPie painter and a flash every 5
        /// seconds.
        /// </summary>
        public ClockBoxSecond()
        {
            // Double buffering, with all painting done in WM_PAINT, keeps the redraw on each tick
            // from flickering, since each step redraws the face.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();

     

            _nowMoving = false;

            // Taken as milliseconds per full turn: the timer interval is _aroundTime / 60, so
            // 60000 gives a 1000 ms step and one turn a minute.
            _aroundTime = 60000;

            _currentSecond = 0;
            this.BackColor = Color.FromKnownColor(KnownColor.WhiteSmoke);
            this.ForeColor = Color.DimGray;
            // Going through the properties rather than the fields builds the face and flash
            // brushes and pens that the painters need.
            this.ColorFlash = Color.Chartreuse;
            // The setter builds _onPaintdele even if this value equals the field's current
            // default, because it also checks for a null delegate; OnPaint calls the delegate
            // directly.
            this.OnPaintMethod = QuadaVan.Controls.OnPaintMethod.FillPie;

            // Every fifth second (0, 5, 10, ...) is drawn in the flash colour.
            this.FlashSpan = 5;

            
            

            this.NowDisposing = false;
            // Computes the inset drawing rectangle from the current client size; OnResize
            // recomputes it.
            this.CreateRectBack();
        }

        /// <summary>
        /// デザイナサポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;


        }
        #endregion





        /// <summary>
        /// タイマーを生成し、Tickイベントを登録する。
        /// </summary>
        private void CreateTimer()
        {
            // Created only on the first start through NowMoving and reused afterwards; the caller
            // sets Interval before Start.
            _timer = new System.Windows.Forms.Timer();
            
            _timer.Tick += this._timer_Tick;
        }

        /// <summary>
        /// Paints the current second and then advances it, so the value drawn on a tick is the one
        /// held before that tick's increment.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            // Once Dispose has begun, ticks neither paint nor advance the counter.
            if (this.NowDisposing == false)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    // Calls OnPaint directly with a Graphics for the whole client area, so the
                    // painter draws at once instead of waiting for an invalidate; the using block
                    // disposes that Graphics afterwards.
                    this.InvokePaint(this, new PaintEventArgs(g, this.ClientRectangle));
                }
                // Goes through the setter, so 59 + 1 becomes 60 % 60 = 0 and the next minute
                // starts.
                CurrentSecond += 1;
            }
        }
        #region プロパティ

        [Category("表示")]
        [Description("この経過時間で1周ぐるっと回る")]
        public int AroundTime
        {
            // Read only when the timer is started; changing it while moving has no effect until
            // NowMoving goes false and then true again.
            get { return _aroundTime; }
            set { _aroundTime = value; }
        }

        /// <summary>
        /// Lets the designer write AroundTime only when it differs from the 60000 default; the
        /// other ShouldSerialize methods do the same for their own defaults.
        /// </summary>
        public bool ShouldSerializeAroundTime()
        {
            if (_aroundTime != 60000)
                return true;
            return false;
        }



        [Category("表示")]
        [Description("動いているかを制御色として使われるだけで動作には何も効果はない")]
        public bool NowMoving
        {
            get { return _nowMoving; }
            set
            {
                // Acts only on a change of state: false to true creates the timer if needed, sets
                // the interval and starts it; true to false stops it; setting the same value just
                // stores it.
                if ((_nowMoving == false) 
                    & ( value == true))
                {
                    if (_timer == null)
                    {
                        this.CreateTimer();

                    }

                    // Integer division gives the step per second, and Max keeps it at least 1 ms
                    // because a Timer interval must be positive; for example AroundTime 30 gives
                    // 30 / 60 = 0, which is raised to 1.
                    _timer.Interval = Math.Max( 1, _aroundTime / 60);
                    _timer.Start();
                }
                else if (  (_nowMoving == true )
                           & (value == false))
                {
                    _timer.Stop();
                }

                _nowMoving = value;
            }
        }

        public bool ShouldSerializeNowMoving()
        {
            return _nowMoving;
        }


        [Category("常駐データ")]
        [Description("現在の秒数が0～59の範囲外なら0～59の範囲内に納める")]
        public int CurrentSecond
        {
            get {
                lock (sync)
                {
                    return _currentSecond;
                }
            }
            set {
                lock (sync)
                {
                    // Negative values become 0 rather than wrapping, so -1 gives 0, not 59.
                    if (value < 0)
                    {
                        _currentSecond = 0;
                    }
                    else
                    {
                        // Larger values wrap into 0..59; for example 125 gives 5.
                        _currentSecond = value % 60;
                    }
                }
            }
        }

        public bool ShouldSerializeCurrentSecond()
        {
            if (_currentSecond != 0)
                return true;
            return false;
        }
        
        
        
        [Category("表示")]
        [Description("描画メソッドを変更")]
        public OnPaintMethod OnPaintMethod
        {
            get { return _onPaintMethod; }
            set {
                // The null check makes the first assignment build a delegate even when value
                // equals the field's current value; after that, a delegate is rebuilt only when
                // the method changes.
                if (
                    (_onPaintMethod != value)
                    ||
                    (_onPaintdele == null)
                    )
                {
                    switch (value)
                    {
                        case OnPaintMethod.DrawLine:
                            _onPaintdele = new OnPaintDelegete(this.OnPaintWithDrawLine);
                            break;
                        case OnPaintMethod.DrawLine2:
                            _onPaintdele = new OnPaintDelegete(this.OnPaintWithDrawLine2);
                            break;
                        case OnPaintMethod.DrawPie:
                            _onPaintdele = new OnPaintDelegete(this.OnPaintWithDrawPie);
                            break;
                        case OnPaintMethod.FillPie:
                            _onPaintdele = new OnPaintDelegete(this.OnPaintWithFillPie);
                            break;
                        // An unlisted value keeps the previous delegate, while _onPaintMethod
                        // still records the new value.
                        default:

                            break;
                    }
                }

                _onPaintMethod = value;
            }
        }

        public bool ShouldSerializeOnPaintMethod()
        {
            if (_onPaintMethod != QuadaVan.Controls.OnPaintMethod.FillPie)
                return true;
            return false;

        }


        [Category("表示")]
        [Description("針の色")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // Rebuilds the hand brush and pen so the next paint uses the new colour.
                this.CreateFaceBrush();
            }
        }

        public bool ShouldSerializeForeColor()
        {
            if (this.ForeColor != System.Drawing.Color.DimGray)
                return true;

            return false;
        }


        [Category("表示")]
        [Description("点滅時の色")]
        public Color ColorFlash
        {
            get
            {
                return _colorFace2;
            }
            set
            {
                _colorFace2 = value;
                this.CreateFaceBrush2();
            }
        }


        public bool ShouldSerializeColorFlash()
        {
            if (_colorFace2 != Color.Chartreuse)
                return true;

            return false;
        }

        [Category("常駐データ")]
        [Description("この秒数毎に点滅")]
        public int FlashSpan
        {
            get
            {
                return _flashSpan;
            }
            set
            {
                // Kept within 1..59 because the painters use it as the divisor in currentSecond %
                // _flashSpan, where 0 would throw DivideByZeroException; a value of 1 flashes
                // every second.
                if (value < 1)
                {
                    value = 1;
                }
                else if (value > 59)
                {
                    value = 59;
                }

                _flashSpan = value;
            }
        }

        public bool ShouldSerializeFlashSpan()
        {
            if (_flashSpan != 5)
                return true;


            return false;
        }

        private bool NowDisposing
        {
            get {
                lock ( sync)
                {
                    return _nowDisposing;
                }
            }
            set {
                lock ( sync)
                {
                    // On the first change to true, an existing timer's interval is set to
                    // int.MaxValue, which pushes its next tick about 24.8 days away, before
                    // Dispose releases it.
                    if ( (value == true ) && (_nowDisposing == false ) &
                        (_timer != null))
                    {
                        _timer.Interval = int.MaxValue;
                    }

                    _nowDisposing = value;
                }
            }
        }

        protected override Size DefaultSize
        {
            // A 24 x 24 control gives a 22 x 22 drawing square after CreateRectBack's one-pixel
            // inset.
            get { return new Size(24, 24); }
        }


        #endregion
        #region private メソッド


        /// <summary>
        /// 前景色が変更されたときに呼び出される。
        /// ブラシを生成する。
        /// </summary>
        private void CreateFaceBrush()
        {
            // Replaces the hand brush and pen together; the pen is 2 px wide with bevelled joins
            // and is used by the line and pie-outline painters.
            if (_brushFace != null)
            {
                _brushFace.Dispose();
                _brushFace = null;
            }


            _brushFace = new SolidBrush(this.ForeColor);
            _penFace = new Pen(this.ForeColor);

           _penFace.Width = 2;

            _penFace.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
        }

        private void CreateFaceBrush2()
        {
            if (_brushFace2 != null)
            {
                _brushFace2.Dispose();
                _brushFace2 = null;
            }


            _brushFace2 = new SolidBrush(ColorFlash);
            _penFace2 = new Pen(ColorFlash);

            _penFace2.Width = 2;

            _penFace2.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
        }



        private void CreateBackBrush()
        {

            if (_brushBack != null)
            {
                _brushBack.Dispose();
                _brushBack = null;
            }

            _brushBack = new SolidBrush(this.BackColor);
        }


        private void CreateRectBack()
        {
            // Insets the client area by one pixel on each side; for example 24 x 24 becomes (1, 1,
            // 22, 22), and both the hands and the pies are drawn within this rectangle.
            _rectBack = this.ClientRectangle;
            _rectBack.X += 1;
            _rectBack.Y += 1;
            _rectBack.Width -= 2;
            _rectBack.Height -= 2;

        }



        private void DisposeItems()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }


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


#endregion

        #region オーバーライド メソッド

        protected override void OnResize(EventArgs e)
        {
            // Keeps _rectBack in step with the new size before the base class raises Resize.
            this.CreateRectBack();

            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Draws with whichever painter OnPaintMethod selected; each painter handles its own
            // clearing.
            _onPaintdele(g);

           
        }

        #endregion



        #region OnPaintDelegateの候補たち

        // 半径の長さの秒針を線で描画する
        private void OnPaintWithDrawLine(Graphics g)
        {
            // Read once under the lock, so the angle and the flash test use the same value even if
            // the counter changes meanwhile.
            int currentSecond = this.CurrentSecond;

            // ポインタの振れる範囲　2πか1π
            float pai = QuadaVan.Controls.ClockBoxSecond.pai2 * (currentSecond / (float)60);

            // rect.Widthは正方形なので横幅も表現してる。
            float rpx = _rectBack.Width / 2f;
            // Both radii come from Width, so a non-square control still gets a circular sweep
            // sized by its width.
            float rpy = (_rectBack.Width) / 2f;

            // Centre of _rectBack; with the 22 x 22 rectangle at (1, 1), this is (12, 12).
            PointF posc = new PointF(rpx + _rectBack.Left, rpy + _rectBack.Top);

            // Sin for x and negated Cos for y put second 0 at twelve o'clock and turn clockwise on
            // screen, where y grows downward; second 15 gives the angle π/2 and the point (12 +
            // 11, 12) = (23, 12), which is three o'clock.
            PointF posm = new PointF(
            ((rpx)*(float)Math.Sin(pai) + posc.X ),
            -( (rpy)*(float)Math.Cos(pai) ) + posc.Y);

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

        


            // Clears the whole surface so the previous hand disappears before the new one is
            // drawn.
            g.Clear(this.BackColor);

            // Multiples of _flashSpan use the flash pen; with the default of 5, seconds 0, 5, 10
            // and so on flash.
            if ( (currentSecond % this._flashSpan) == 0)
            {
                g.DrawLine(this._penFace2, posc, posm);
            }
            else
            {
                g.DrawLine(this._penFace, posc, posm);
            }

        }

        // 半径の倍の長さの秒針を線で描画する

        private void OnPaintWithDrawLine2(Graphics g)
        {
            int currentSecond = this.CurrentSecond;

            // ポインタの振れる範囲　2πか1π
            float pai = QuadaVan.Controls.ClockBoxSecond.pai2 * (currentSecond / (float)60);

            // rect.Widthは正方形なので横幅も表現してる。
            float rpx = _rectBack.Width / 2f;
            float rpy = (_rectBack.Width) / 2f;

            PointF posc = new PointF(rpx + _rectBack.Left, rpy + _rectBack.Top);

            // Same as the radius version but twice as long, so the hand runs past the circle's
            // edge and is cut off at the control's bounds; second 15 ends at (12 + 22, 12) = (34,
            // 12).
            PointF posm = new PointF(
            ((2 * rpx) * (float)Math.Sin(pai) + posc.X),
            -((2 * rpy) * (float)Math.Cos(pai)) + posc.Y);

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;




            g.Clear(this.BackColor);

            if ((currentSecond % this._flashSpan) == 0)
            {
                g.DrawLine(this._penFace2, posc, posm);
            }
            else
            {
                g.DrawLine(this._penFace, posc, posm);
            }

        }



        /// <summary>
        /// 円弧塗りつぶし
        /// </summary>
        /// <param name="g"></param>
        private void OnPaintWithFillPie(Graphics g)
        {
            int currentSecond = this.CurrentSecond;

            // At second 0 the face is blank: it clears and returns, which also wipes the previous
            // minute's full wedge.
            if (currentSecond == 0)
            {
                g.Clear(this.BackColor);
                return;
            }
            

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;



            // Sweep in degrees, 6 per second, so second 10 gives 60; FillPie starts at -90, which
            // is twelve o'clock, because GDI+ angles run clockwise from the x-axis.
            float nu =  (currentSecond * 360) / (float)60;

        
            // Only flash seconds clear first, which removes the earlier face-coloured wedge before
            // the wedge is painted in the flash colour.
            if ((currentSecond % this._flashSpan) == 0)
            {
                g.Clear(this.BackColor);
                g.FillPie(this._brushFace2, _rectBack, -90, nu);
            }
            else
            {

                // No clear here: the sweep only grows within a minute, so the new wedge covers the
                // previous one, including a flash-coloured one from the second before.
                g.FillPie(this._brushFace, _rectBack, -90, nu);
            }
        }


        /// <summary>
        /// 円グラフ
        /// </summary>
        /// <param name="g"></param>
        private void OnPaintWithDrawPie(Graphics g)
        {
            int currentSecond = this.CurrentSecond;

            if (currentSecond == 0)
            {
                g.Clear(this.BackColor);
                return;
            }

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            float nu =  (currentSecond * 360) / (float)60;

            // Unlike FillPie, both branches clear, since an outline drawn over the shorter earlier
            // one would leave that one's closing radius line visible.
            if ((currentSecond % this._flashSpan) == 0)
            {
                g.Clear(this.BackColor);
                g.DrawPie(this._penFace2, _rectBack, -90, nu);
            }
            else
            {
                g.Clear(this.BackColor);
                g.DrawPie(this._penFace, _rectBack, -90, nu);
            }
        }



        #endregion
    }

    
}
