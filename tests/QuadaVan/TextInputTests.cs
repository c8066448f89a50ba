/*
 * Tests the value-limited text box and combo box and the line-numbering rich text box by calling
 * their protected key and focus handlers through QuadaVanHost helpers. Enter commits text that is
 * inside the limit: it raises InputEnter and makes the text the new InitText. Text outside the
 * limit reverts to the last InitText, and so does unparsable text when focus leaves. The rich text
 * test shows a real form so that window handles exist for the gutter and for the key message.
 */
using System;
using System.Windows.Forms;
using QuadaVan.Controls;
using Xunit;

namespace Tests.QuadaVan
{
    public class TextInputTests
    {
        /// <summary>
        /// Runs the control's protected ProcessDialogKey through QuadaVanHost and returns its bool;
        /// the tests expect false when Enter meets text outside the limit.
        /// </summary>
        private static bool PressKey(Control c, Keys key)
        {
            return (bool)QuadaVanHost.Call(c, "ProcessDialogKey", key);
        }

        [Fact]
        public void LimitedTextBoxAcceptsInRangeOnEnterAndRevertsTheRest()
        {
            TextBoxWithValueLimit box = new TextBoxWithValueLimit();
            // The integer range 1 to 10 is what Enter checks, and SetInitText gives the text that
            // a rejected entry reverts to.
            box.Checker.SetLimit(1, 10);
            box.SetInitText("5");
            int entered = 0;
            box.InputEnter += delegate { entered++; };

            // 7 lies inside 1 to 10, so Enter raises InputEnter once and makes "7" the value that
            // later reverts go back to.
            box.Text = "7";
            PressKey(box, Keys.Enter);
            Assert.Equal(1, entered);
            Assert.Equal("7", box.InitText);

            // 70 is above 10: Enter is not handled, the text falls back to the committed "7"
            // rather than the first "5", and no event is raised.
            box.Text = "70";
            Assert.False(PressKey(box, Keys.Enter));
            Assert.Equal("7", box.Text);
            Assert.Equal(1, entered);

            box.Text = "x";
            // Losing focus with unparsable text reverts it just as a rejected Enter does.
            QuadaVanHost.Call(box, "OnLeave", EventArgs.Empty);
            Assert.Equal("7", box.Text);
        }

        [Fact]
        public void CheckerRulesForWordsPatternsAndEmptyText()
        {
            TextBoxWithValueLimit box = new TextBoxWithValueLimit();
            CorrectTextCheker c = box.Checker;
            // As the calls below show, the second argument marks a regular expression and the
            // third makes the entry a refused one.
            c.SetLimit("taken", false, true);
            box.Text = "taken";
            Assert.False(c.CheckText());
            box.Text = "free";
            Assert.True(c.CheckText());
            // With an allow list too, a word on neither list is refused.
            c.SetLimit("free", false);
            Assert.True(c.CheckText());
            box.Text = "other";
            Assert.False(c.CheckText());

            // "12" matches the digits-only pattern and "1a" does not, while the refused pattern
            // "x" leaves both alone.
            c.SetLimit(@"^\d+$", true);
            c.SetLimit("x", true, true);
            box.Text = "12";
            Assert.True(c.CheckText());
            box.Text = "1a";
            Assert.False(c.CheckText());

            // Empty text passes even though it fails the digits-only pattern, but only while
            // AcceptEmpty is true.
            box.Text = "";
            Assert.True(c.CheckText());
            c.AcceptEmpty = false;
            Assert.False(c.CheckText());
        }

        [Fact]
        public void LimitedComboRevertsBadTextOnEnter()
        {
            ComboBoxWithEnterForcus combo = new ComboBoxWithEnterForcus();
            // Double limits: 3 is above 1.5 and reverts to "1.0", while 1.25 is inside and becomes
            // the new InitText.
            combo.Checker.SetLimit(0.5, 1.5);
            combo.SetInitText("1.0");
            combo.Text = "3";
            Assert.False(PressKey(combo, Keys.Enter));
            Assert.Equal("1.0", combo.Text);
            combo.Text = "1.25";
            PressKey(combo, Keys.Enter);
            Assert.Equal("1.25", combo.InitText);
        }

        [Fact]
        public void RichTextBoxNumbersLinesInItsGutterAndIndentsNewLines()
        {
            // The form is shown so the box and its gutter get window handles and are laid out
            // before their lines are read.
            using (Form f = new Form())
            {
                RichTextBoxEx rtb = new RichTextBoxEx();
                rtb.Dock = DockStyle.Fill;
                f.Controls.Add(rtb);
                f.Show();
                rtb.Text = "a\nb\nc";
                // ShowLineIndex is turned on after the text is set, and the gutter still shows one
                // number per line; the gutter is the private _leftText field, read by reflection.
                rtb.ShowLineIndex = true;
                RichTextBox gutter = QuadaVanHost.Field<RichTextBox>(rtb, "_leftText");
                Assert.True(gutter.Visible);
                Assert.Equal(new[] { "1", "2", "3" }, new[] { gutter.Lines[0], gutter.Lines[1], gutter.Lines[2] });

                // Focus() has an effect only once the form's window has focus.
                QuadaVanHost.FocusWindow(f);
                rtb.Text = "\t\tfoo";
                rtb.Focus();
                rtb.SelectionStart = rtb.TextLength;
                // The key as the message loop hands it over: first to PreProcessMessage, which
                // sends the indent, then to the box, which starts the new line.
                Message enter = Message.Create(rtb.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                rtb.PreProcessMessage(ref enter);
                rtb.SelectedText = "\n";
                // Pumping lets the queued indent work finish before Lines is read; the new line is
                // expected to start with the same two tabs as "\t\tfoo".
                QuadaVanHost.Pump(300);
                Assert.Equal(new[] { "\t\tfoo", "\t\t" }, rtb.Lines);
            }
        }
    }
}
