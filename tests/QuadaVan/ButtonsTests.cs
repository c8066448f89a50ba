/*
 * Exercises the QuadaVan controls without user input. Protected handlers such as OnClick,
 * OnMouseUp and OnPaint are invoked by name through QuadaVanHost.Call, and events are counted with
 * anonymous delegates. The tests cover how the pin button steps through its rotation list, where
 * the symbol button keeps its caption, play/pause toggling, the seconds clock's ticking and flash
 * colour, and the axis, direction and size each arrow of the arrow popup reports.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuadaVan.Controls;
using Xunit;

namespace Tests.QuadaVan
{
    public class ButtonsTests
    {
        [Fact]
        public void PinClickRotatesThroughItsRotationAndWrapsRaisingTheEvent()
        {
            ButtonPin pin = new ButtonPin();
            // There are two rotations: index 0 is Top with a filled body, and index 1 is Left with
            // a drawn body.
            pin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Top, ButtonPin.PinBodyType.Fill));
            pin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Left, ButtonPin.PinBodyType.Draw));
            int changed = 0;
            pin.ChangedPinDirection += delegate { changed++; };

            // The first click steps from index 0 to 1 and takes on Left and Draw.
            QuadaVanHost.Call(pin, "OnClick", EventArgs.Empty);
            Assert.Equal(ButtonPin.PinDirection.Left, pin.Direction);
            Assert.Equal(ButtonPin.PinBodyType.Draw, pin.BodyType);
            Assert.Equal(1, pin.CurrentRotationIndex);

            // The second click wraps from the last index back to 0, giving Top again; each click
            // raised the event once, 2 in all.
            QuadaVanHost.Call(pin, "OnClick", EventArgs.Empty);
            Assert.Equal(ButtonPin.PinDirection.Top, pin.Direction);
            Assert.Equal(0, pin.CurrentRotationIndex);
            Assert.Equal(2, changed);
        }

        [Fact]
        public void PinWithoutRotationKeepsItsDirectionSilently()
        {
            ButtonPin pin = new ButtonPin();
            pin.Direction = ButtonPin.PinDirection.Right;
            bool changed = false;
            pin.ChangedPinDirection += delegate { changed = true; };
            // With an empty rotation list, a click leaves Right in place and raises nothing.
            QuadaVanHost.Call(pin, "OnClick", EventArgs.Empty);
            Assert.Equal(ButtonPin.PinDirection.Right, pin.Direction);
            Assert.False(changed);
        }

        [Fact]
        public void SymbolButtonCaptionLivesInText2()
        {
            ButtonSimbol b = new ButtonSimbol();
            b.Text = "base";
            b.Text2 = "Go";
            // Setting Text is expected to leave it empty; the caption is held only in Text2.
            Assert.Equal("", b.Text);
            Assert.Equal("Go", b.Text2);
        }

        [Fact]
        public void PlayPauseTogglesOnEachMouseUp()
        {
            ButtonPlayPose b = new ButtonPlayPose();
            int changed = 0;
            b.ChangedIsPlaying += delegate { changed++; };
            // A left-button release switches IsPlaying on and a right-button release switches it
            // off, so each release toggles whatever the button.
            QuadaVanHost.Call(b, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(b.IsPlaying);
            QuadaVanHost.Call(b, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            Assert.False(b.IsPlaying);
            b.IsPlaying = true;
            Assert.Equal(2, changed);
        }

        [Fact]
        public void SecondsClockTicksWrapsAndFlashesEveryFlashSpan()
        {
            using (Form f = new Form())
            {
                ClockBoxSecond clock = new ClockBoxSecond();
                clock.Size = new Size(40, 40);
                clock.BackColor = Color.White;
                clock.ForeColor = Color.Blue;
                clock.ColorFlash = Color.Red;
                clock.FlashSpan = 5;
                f.Controls.Add(clock);
                f.Show();

                // Starting at 58, the value accepted after the run is 0 to 40, so the count is
                // expected to wrap past 59 to 0 rather than stay at 58 or 59 or climb higher.
                clock.CurrentSecond = 58;
                clock.AroundTime = 600;
                clock.NowMoving = true;
                QuadaVanHost.Pump(300);
                clock.NowMoving = false;
                int stopped = clock.CurrentSecond;
                Assert.InRange(stopped, 0, 40);
                // Once NowMoving is false, the value must hold still through a further 100 ms of
                // message pumping.
                QuadaVanHost.Pump(100);
                Assert.Equal(stopped, clock.CurrentSecond);

                // The fill pie is painted in the flash colour on every fifth second only.
                clock.CurrentSecond = 10;
                // With FlashSpan 5, second 10 is a multiple of 5 and paints red, while 11 is not
                // and paints in the ForeColor, blue.
                Assert.Equal(Color.Red.ToArgb(), PieColour(clock));
                clock.CurrentSecond = 11;
                Assert.Equal(Color.Blue.ToArgb(), PieColour(clock));
            }
        }

        /// <summary>
        /// Paints the clock into a bitmap of its own size, cleared to white, and returns the colour
        /// of one sampled pixel; for the 40 by 40 clock that pixel is x 24, y 6.
        /// </summary>
        private static int PieColour(ClockBoxSecond clock)
        {
            using (Bitmap bmp = new Bitmap(clock.Width, clock.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    QuadaVanHost.Call(clock, "OnPaint", new PaintEventArgs(g, clock.ClientRectangle));
                }
                // Upper right quarter of the dial, inside the wedge of the first 10 seconds.
                return bmp.GetPixel(clock.Width / 2 + 4, 6).ToArgb();
            }
        }

        [Fact]
        public void ArrowPopupReportsAxisDirectionAndStepOfEachArrow()
        {
            using (ArrowInputDialog dlg = new ArrowInputDialog())
            {
                ClickedArrowEventArgs last = null;
                dlg.ClickedArrow += delegate(object s, ClickedArrowEventArgs e) { last = e; };
                // Each case gives the arrow's control name, then the expected orientation, step
                // sign and IsLarge; the names ending in L are expected to be the large steps.
                object[][] cases = {
                    new object[] { "buttonArrowUp", Orientation.Vertical, -1, false },
                    new object[] { "buttonArrowDownL", Orientation.Vertical, 1, true },
                    new object[] { "buttonArrowLeftL", Orientation.Horizontal, -1, true },
                    new object[] { "buttonArrowRight", Orientation.Horizontal, 1, false },
                };
                foreach (object[] c in cases)
                {
                    ButtonArrow arrow = (ButtonArrow)dlg.Controls[(string)c[0]];
                    // A press and a release are sent in turn, and the handler keeps only the
                    // latest event's arguments for the checks.
                    QuadaVanHost.Call(arrow, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));
                    QuadaVanHost.Call(arrow, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));
                    Assert.Equal(c[1], last.Orientation);
                    Assert.Equal(c[2], last.Direction);
                    Assert.Equal(c[3], last.IsLarge);
                }
            }
        }
    }
}
