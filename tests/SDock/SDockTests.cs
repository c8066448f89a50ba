/*
 * Tests a docking bay on a 600 by 400 form: the constructor builds the form with one "Main" page,
 * and xUnit disposes it after each test. Helpers dock a new pane beside the main pane, pump the
 * message loop, and call protected mouse handlers by reflection, because the panes react to mouse
 * events. After each layout change AssertTiled checks the shared rule that docked panes cover the
 * bay exactly. The XML and does-not-fit layout tests build a second instance inside
 * QuadaVanHost.Run and work on that instance's bay.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using QuadaVan.Controls;
using Xunit;

namespace Tests.SDock
{
    /// <summary>
    /// The docking framework of QuadaVan: a bay on a shown form, driven as its buttons, menus and
    /// mouse handlers drive it.
    /// </summary>
    public class SDockTests : IDisposable
    {
        /// <summary>
        /// The constructor makes these anew for each test, and Dispose frees them.
        /// </summary>
        private readonly Form _form;
        private readonly QuadaVanBay _bay;

        public SDockTests()
        {
            _form = new Form();
            _form.ClientSize = new Size(600, 400);
            _bay = new QuadaVanBay();
            _bay.Dock = DockStyle.Fill;
            _form.Controls.Add(_bay);
            // The main pane starts with a single page, "Main", which later tests count and look up
            // by its text.
            _bay.MainPane.TabPages.Add(Page("Main"));
            _form.Show();
            // Pumping after Show lets the form finish its layout before any test reads bounds.
            Pump();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private static SDockTabPage Page(string text)
        {
            SDockTabPage page = new SDockTabPage();
            page.Text = text;
            return page;
        }

        private static void Pump()
        {
            // Five passes rather than one, so that messages posted while earlier ones are handled
            // also get processed.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The pane must be a child of the bay before DockInsertPane places it on the given side of
        /// the main pane; pumping afterwards lets the new bounds settle.
        /// </summary>
        private SDockPane Dock(string text, SDockDirection dire)
        {
            SDockPane pane = new SDockPane();
            pane.TabPages.Add(Page(text));
            _bay.Controls.Add(pane);
            _bay.MainPane.DockInsertPane(pane, dire);
            Pump();
            return pane;
        }

        /// <summary>
        /// Finds the non-public instance overload whose single parameter is the argument's runtime
        /// type, so MouseEventArgs picks OnMouseDown(MouseEventArgs); if no such method exists,
        /// Invoke on the null result throws NullReferenceException.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Builds new arguments on each read: a single left click at (2, 2), inside the control.
        /// </summary>
        private static MouseEventArgs LeftClick
        {
            get { return new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0); }
        }

        /// <summary>
        /// Docked panes tile the bay: no overlap, and together they cover it.
        /// </summary>
        private void AssertTiled()
        {
            // Only panes with HideStatus None count; hidden strips are left out. Because no two
            // rectangles may intersect, equal total area means they cover the dock area. Example:
            // a 198 by 400 left pane plus a 402 by 400 main pane gives 240000, which is 600 times
            // 400.
            int area = 0;
            List<Rectangle> rects = new List<Rectangle>();
            foreach (SDockPane p in _bay.Panes)
            {
                if (p.HideStatus == SDockHideStatus.None)
                {
                    Assert.Equal(p.DockRect, p.Bounds);
                    foreach (Rectangle r in rects)
                    {
                        Assert.False(r.IntersectsWith(p.DockRect), r + " overlaps " + p.DockRect);
                    }
                    rects.Add(p.DockRect);
                    area += p.DockRect.Width * p.DockRect.Height;
                }
            }
            Assert.Equal(_bay.DockArea.Width * _bay.DockArea.Height, area);
        }

        [Fact]
        public void TabPagesAreAddedSelectedAndClosedWithCancel()
        {
            // With three pages the first stays selected, and only the selected page is visible.
            SDockPane main = _bay.MainPane;
            main.TabPages.Add(Page("Two"));
            main.TabPages.Add(Page("Three"));
            Assert.Equal(3, main.TabCount);
            Assert.Equal(0, main.SelectedIndex);
            Assert.True(main[0].Visible);
            Assert.False(main[1].Visible);

            int changed = 0;
            main.ChangedSelectedIndex += delegate { changed++; };
            // The two forward steps go 0 to 1 to 2. SelectNextTab(false) then stays at 2,
            // SelectNextTab(true) wraps to 0, and SelectPrevTab(true) wraps back to 2. The call
            // that left the index unchanged raised nothing, so changed is 4.
            main.SelectNextTab(true);
            main.SelectNextTab(true);
            Assert.Equal("Three", main.SelectedTab.Text);
            Assert.True(main.SelectedTab.Visible);
            main.SelectNextTab(false);
            Assert.Equal(2, main.SelectedIndex);
            main.SelectNextTab(true);
            Assert.Equal(0, main.SelectedIndex);
            main.SelectPrevTab(true);
            Assert.Equal(2, main.SelectedIndex);
            Assert.Equal(4, changed);

            List<string> closed = new List<string>();
            bool cancel = true;
            // The handler reads the captured cancel variable each time it runs, so setting cancel
            // to false later changes its answer.
            main.BeforeCloseTabPage += delegate(object s, BeforeCloseTabPageEventArgs e) { e.Cancel = cancel; };
            main.AfterCloseTabPage += delegate(object s, AfterCloseTabPageEventArgs e) { closed.Add(e.TabPage.Text); };
            // A cancelled close returns false, keeps the page and never raises AfterCloseTabPage.
            Assert.False(main.CloseTab(main.SelectedTab));
            Assert.Equal(3, main.TabCount);
            Assert.Empty(closed);

            cancel = false;
            main.SelectedIndex = 1;
            Assert.True(main.CloseTab(main.SelectedTab));
            Assert.Equal(new string[] { "Two" }, closed.ToArray());
            // The page after the closed one takes its place.
            Assert.Equal("Three", main.SelectedTab.Text);
            // Once the last two pages are closed, SelectedIndex drops to -1.
            main.CloseTab(main[1]);
            main.CloseTab(main[0]);
            Assert.Equal(0, main.TabCount);
            Assert.Equal(-1, main.SelectedIndex);
            // The main pane stays in the bay without pages.
            Assert.Same(_bay, main.Parent);
        }

        [Fact]
        public void ClosingTheLastPageOfAPaneGivesItsAreaBack()
        {
            // Closing a side pane's only page removes and disposes the pane, and the main pane's
            // DockRect grows back to the whole dock area.
            SDockPane left = Dock("Left", SDockDirection.Left);
            left.CloseTab(left[0]);
            Assert.DoesNotContain(left, _bay.Panes);
            Assert.True(left.IsDisposed);
            Assert.Equal(_bay.DockArea, _bay.MainPane.DockRect);
        }

        [Theory]
        [InlineData(SDockDirection.Left)]
        [InlineData(SDockDirection.Right)]
        [InlineData(SDockDirection.Top)]
        [InlineData(SDockDirection.Bottom)]
        public void APaneIsDockedBesideTheMainPane(SDockDirection dire)
        {
            List<ChangedPaneCompositionEventArgs> docked = new List<ChangedPaneCompositionEventArgs>();
            _bay.AfterDockedPane += delegate(object s, ChangedPaneCompositionEventArgs e) { docked.Add(e); };
            SDockPane main = _bay.MainPane;
            SDockPane pane = Dock("Side", dire);
            // In the 600 by 400 client a side pane is expected to be 198 pixels wide, and a top or
            // bottom pane 132 pixels high.
            Rectangle m = main.DockRect, p = pane.DockRect;
            switch (dire)
            {
                case SDockDirection.Left: Assert.Equal(p.Right, m.Left); Assert.Equal(198, p.Width); break;
                case SDockDirection.Right: Assert.Equal(m.Right, p.Left); Assert.Equal(198, p.Width); break;
                case SDockDirection.Top: Assert.Equal(p.Bottom, m.Top); Assert.Equal(132, p.Height); break;
                default: Assert.Equal(m.Bottom, p.Top); Assert.Equal(132, p.Height); break;
            }
            AssertTiled();
            // DockRoot is the pane it was docked against, and DockRootDirection is the side it
            // went to.
            Assert.Same(main, pane.DockRoot);
            Assert.Equal(dire, pane.DockRootDirection);
            Assert.Single(docked);
            Assert.Same(pane, docked[0].Pane);
            // The pane left of (above) a splitter holds it and knows its neighbour.
            SDockPane first = dire == SDockDirection.Left || dire == SDockDirection.Top ? pane : main;
            SDockPane second = first == pane ? main : pane;
            bool horizontal = dire == SDockDirection.Left || dire == SDockDirection.Right;
            Assert.Same(second, horizontal ? first.DockPaneRight : first.DockPaneBottom);
        }

        [Fact]
        public void PanesMergeAndTheSplitterMoves()
        {
            SDockPane left = Dock("Left", SDockDirection.Left);
            SDockPane bottom = Dock("Bottom", SDockDirection.Bottom);
            AssertTiled();

            SDockDirection dire;
            // X = Width - 1 is the left pane's last column, at its right edge, so GetSplitType
            // reports a splitter (1) on its Right side. The point (10, 50) is inside the pane and
            // gives 0.
            Point onSplitter = new Point(left.Width - 1, 50);
            Assert.Equal(1, left.GetSplitType(onSplitter, out dire));
            Assert.Equal(SDockDirection.Right, dire);
            Assert.Equal(0, left.GetSplitType(new Point(10, 50), out dire));
            // Dragged 40 pixels to the right, as the mouse does it.
            Raise(left, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, onSplitter.X, onSplitter.Y, 0));
            Assert.True(left.IsMovingSpliter);
            Raise(left, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, onSplitter.X + 40, onSplitter.Y, 0));
            Assert.False(left.IsMovingSpliter);
            Assert.Equal(238, left.Width);
            Assert.Equal(238, _bay.MainPane.Left);
            Assert.Equal(238, bottom.Left);
            AssertTiled();
            // No pane is squeezed below its minimum.
            _bay.MoveSplitter(left, SDockDirection.Right, 1000);
            Assert.Equal(30, _bay.MainPane.Width);
            AssertTiled();

            List<ChangedPaneCompositionEventArgs> merged = new List<ChangedPaneCompositionEventArgs>();
            _bay.MainPane.AfterMergedPane += delegate(object s, ChangedPaneCompositionEventArgs e) { merged.Add(e); };
            // Dropping with true merges: the bottom pane's page is appended after "Main", the
            // emptied pane is disposed, and AfterMergedPane fires once.
            _bay.MainPane.DropItem(bottom, SDockDirection.Left, true);
            Assert.Equal(new string[] { "Main", "Bottom" }, new string[] { _bay.MainPane[0].Text, _bay.MainPane[1].Text });
            Assert.DoesNotContain(bottom, _bay.Panes);
            Assert.True(bottom.IsDisposed);
            Assert.Single(merged);
            AssertTiled();

            // A page dropped on a pane's edge leaves its pane for a new one docked there.
            SDockTabPage page = _bay.MainPane[1];
            // The count of 3 is the main pane, the left pane, and the new pane holding the moved
            // page, docked against the left pane.
            left.DropItem(page, SDockDirection.Bottom, false);
            Assert.Equal(1, _bay.MainPane.TabCount);
            Assert.Same(left, page.Pane.DockRoot);
            Assert.Equal(3, _bay.Panes.Count);
            AssertTiled();
        }

        [Fact]
        public void APaneIsHiddenWithItsPinShownOnHoverAndPinnedBack()
        {
            SDockPane left = Dock("Left", SDockDirection.Left);
            left.TabPages.Add(Page("Left 2"));
            Pump();
            // Clicking the pin hides the pane to its side: it shrinks to a strip HidingWidth wide
            // that shows page buttons, and the dock area starts after that strip.
            Raise(left.Bar.ButtonPin, "OnMouseClick", LeftClick);
            Pump();
            Assert.Equal(SDockHideStatus.Hiding, left.HideStatus);
            Assert.Equal(SDockDirection.Left, left.HideDirection);
            Assert.Equal(Rectangle.FromLTRB(left.HidingWidth, 0, 600, 400), _bay.DockArea);
            Assert.Equal(_bay.DockArea, _bay.MainPane.DockRect);
            Assert.True(left[0].Button.Visible);
            Assert.False(left[0].Visible);
            Assert.Equal(left.HidingWidth, left.Width);
            AssertTiled();

            // With AlwaysHoverAutoShow the mouse entering a page button slides the pane out.
            left.AlwaysHoverAutoShow = true;
            left.AutoShowInterval = 50;
            // Entering the second page's button selects that page and slides the pane out wider
            // than 150 pixels.
            Raise(left[1].Button, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(SDockHideStatus.AutoShowing, left.HideStatus);
            Assert.Equal("Left 2", left.SelectedTab.Text);
            Assert.True(left.Width > 150);
            Assert.True(left.SelectedTab.Visible);
            // The mouse is outside it: the timer hides it again.
            Cursor.Position = _bay.PointToScreen(new Point(590, 200));
            DateTime end = DateTime.Now.AddSeconds(3);
            while (left.HideStatus == SDockHideStatus.AutoShowing && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal(SDockHideStatus.Hiding, left.HideStatus);
            Assert.Equal(left.HidingWidth, left.Width);

            // A click shows it; the pin then docks back only the selected page. (The mouse stays
            // outside, so a slow timer keeps it from hiding the pane again meanwhile.)
            left.AutoShowInterval = 5000;
            Raise(left[0].Button, "OnMouseDown", LeftClick);
            Assert.Equal(SDockHideStatus.AutoShowing, left.HideStatus);
            Raise(left.Bar.ButtonPin, "OnMouseClick", LeftClick);
            Pump();
            // Panes[2] is the new docked pane holding only "Left", while the original pane keeps
            // "Left 2" and is still auto-showing.
            Assert.Equal(3, _bay.Panes.Count);
            SDockPane split = _bay.Panes[2];
            Assert.Equal("Left", split[0].Text);
            Assert.Equal(SDockHideStatus.None, split.HideStatus);
            Assert.Equal(SDockHideStatus.AutoShowing, left.HideStatus);

            // Pinned while hidden, the whole pane docks back on its side.
            left.HideThis();
            Assert.Equal(SDockHideStatus.Hiding, left.HideStatus);
            Raise(left.Bar.ButtonPin, "OnMouseClick", LeftClick);
            Pump();
            Assert.Equal(SDockHideStatus.None, left.HideStatus);
            Assert.Equal(0, left.Left);
            Assert.Equal(_bay.ClientRectangle, _bay.DockArea);
            AssertTiled();
        }

        [Fact]
        public void TheMainPaneCannotHide()
        {
            // Hiding the main pane is refused: its status stays None and its pin button is not
            // shown.
            _bay.HidePaneToCorner(_bay.MainPane);
            Assert.Equal(SDockHideStatus.None, _bay.MainPane.HideStatus);
            Assert.False(_bay.MainPane.Bar.ButtonPin.Visible);
        }

        [Fact]
        public void APaneFloatsInAFormAndClosesWithIt()
        {
            SDockPane right = Dock("Right", SDockDirection.Right);
            // The floating form becomes the pane's parent and is listed in Forms, and the main
            // pane takes back the area the pane freed.
            SDockForm form = _bay.FloatPane(right, new Point(30, 40));
            Pump();
            Assert.Same(form, right.Parent);
            Assert.Same(right, form.Pane);
            Assert.Single(_bay.Forms);
            Assert.DoesNotContain(right, _bay.Panes);
            Assert.Equal(_bay.DockArea, _bay.MainPane.DockRect);
            Assert.True(form.Visible);

            bool cancel = true;
            // While BeforeClosePane cancels, closing leaves the form shown and listed. After that
            // the second close removes the form and disposes the pane.
            right.BeforeClosePane += delegate(object s, CancelAndDisposeEventArgs e) { e.Cancel = cancel; };
            form.Close();
            Pump();
            Assert.True(form.Visible);
            Assert.Single(_bay.Forms);

            cancel = false;
            form.Close();
            Pump();
            Assert.Empty(_bay.Forms);
            Assert.True(right.IsDisposed);
        }

        [Fact]
        public void AFloatingPaneDocksBack()
        {
            SDockPane right = Dock("Right", SDockDirection.Right);
            SDockForm form = _bay.FloatPane(right, new Point(30, 40));
            Pump();
            // DetachPane comes before DockPaneToCorner and takes the pane out of its floating
            // form. The pane then docks on its remembered side, here flush with the bay's right
            // edge.
            _bay.DetachPane(right);
            _bay.DockPaneToCorner(right, right.DockRootDirection);
            Pump();
            Assert.Same(_bay, right.Parent);
            Assert.Empty(_bay.Forms);
            Assert.Equal(_bay.ClientRectangle.Right, right.Right);
            AssertTiled();
        }

        /// <summary>
        /// Writes the current layout with the chosen format and reads it back into a new config
        /// object, which the caller checks against the live bay.
        /// </summary>
        private QuadaVanBayConfig SaveAndRead(string kind, string file)
        {
            QuadaVanBayConfig config = new QuadaVanBayConfig(_bay);
            switch (kind)
            {
                case "xml":
                    config.Write(file, "");
                    return QuadaVanBayConfig.Read(file, "");
                case "binary":
                    config.WriteToBinary(file);
                    return QuadaVanBayConfig.ReadFromBinary(file);
                default:
                    config.WriteToSoap(file);
                    return QuadaVanBayConfig.ReadFromSoap(file);
            }
        }

        [Theory]
        [InlineData("binary")]
        [InlineData("soap")]
        [InlineData("xml")]
        public void TheLayoutIsSavedAndRead(string kind)
        {
            // The XML case runs inside QuadaVanHost.Run on a second SDockTests instance rather
            // than on this instance's bay.
            if (kind == "xml")
            {
                QuadaVanHost.Run(XmlIsSavedAndRead);
            }
            else
            {
                SavedAndRead(kind);
                // A file that holds something other than a layout is refused as it is read.
                string file = Path.GetTempFileName();
                try
                {
                    using (FileStream fs = File.Create(file))
                    {
                        IFormatter formatter = kind == "binary" ? (IFormatter)new BinaryFormatter() : new SoapFormatter();
                        // A StringCollection written by the same formatter is a readable stream of
                        // the wrong type, so reading it as a layout must throw
                        // SerializationException.
                        formatter.Serialize(fs, new StringCollection { "not a layout" });
                    }
                    Assert.Throws<SerializationException>(() => kind == "binary" ? QuadaVanBayConfig.ReadFromBinary(file) : QuadaVanBayConfig.ReadFromSoap(file));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        private static void XmlIsSavedAndRead()
        {
            using (SDockTests t = new SDockTests())
            {
                t.SavedAndRead("xml");
            }
        }

        private void SavedAndRead(string kind)
        {
            SDockTabPage explorer = Dock("Left", SDockDirection.Left)[0];
            SDockTabPage output = Dock("Bottom", SDockDirection.Bottom)[0];
            explorer.Keyword = "explorer";
            output.Controls.Add(new TextBox { Name = "output" });
            SDockPane left = explorer.Pane, bottom = output.Pane;
            // The left pane is hidden before saving, so the saved layout holds one hidden side
            // pane and one docked side pane.
            _bay.HidePaneToCorner(left);
            Pump();
            // Bounds taken before saving are what the applied layout is compared against.
            Rectangle mainRect = _bay.MainPane.Bounds, bottomRect = bottom.Bounds;
            string file = Path.GetTempFileName();
            try
            {
                QuadaVanBayConfig read = SaveAndRead(kind, file);
                Assert.False(read.HasError);
                Assert.Equal(_bay.ClientRectangle, read.ClientRectangle);
                Assert.Equal(mainRect, read.MainPane.DockRect);
                // The two panes read back are the left and bottom panes; the main pane is read
                // separately.
                Assert.Equal(2, read.Panes.Count);

                // Applied to the bay, it puts the pages back into new panes laid out as before.
                Assert.True(_bay.ApplyConfig(read));
                Pump();
                // ApplyConfig lists the replaced old panes in TrashPanes and the pages left unused
                // in TrashAllTabPages, which holds only "Main". The explorer and output pages come
                // back in new panes.
                Assert.Equal(new SDockPane[] { left, bottom }, read.TrashPanes.ToArray());
                Assert.Equal(new string[] { "Main" }, read.TrashAllTabPages.ConvertAll(delegate(SDockTabPage p) { return p.Text; }).ToArray());
                // (The strip's width follows the font, which Mono's SOAP reads back in other units.)
                Rectangle main = _bay.MainPane.Bounds;
                Assert.Equal(new int[] { mainRect.Top, mainRect.Right, mainRect.Bottom }, new int[] { main.Top, main.Right, main.Bottom });
                Assert.NotSame(left, explorer.Pane);
                Assert.Equal(SDockHideStatus.Hiding, explorer.Pane.HideStatus);
                Assert.Equal(SDockDirection.Left, explorer.Pane.HideDirection);
                // The hidden pane spans from 0 to the main pane's left edge at full height. The
                // bottom pane runs from that edge to 600, starting at its old top.
                Assert.Equal(new Rectangle(0, 0, main.Left, 400), explorer.Pane.Bounds);
                Assert.Equal(Rectangle.FromLTRB(main.Left, bottomRect.Top, 600, 400), output.Pane.Bounds);
                Assert.Same(_bay.MainPane, output.Pane.DockRoot);
                AssertTiled();
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ALayoutThatDoesNotFitIsReported()
        {
            QuadaVanHost.Run(LayoutThatDoesNotFit);
        }

        private static void LayoutThatDoesNotFit()
        {
            using (SDockTests t = new SDockTests())
            {
                t.DoesNotFit();
            }
        }

        private void DoesNotFit()
        {
            Dock("Left", SDockDirection.Left);
            string file = Path.GetTempFileName();
            try
            {
                new QuadaVanBayConfig(_bay).Write(file, "");
                // Saved for a bay 100 pixels narrower, the panes stick out of it.
                string xml = File.ReadAllText(file);
                // Assert.Contains checks that the client-rectangle text is really in the file, so
                // the Replace does change the saved size.
                string rect = ",600,400";
                Assert.Contains(rect, xml);
                File.WriteAllText(file, xml.Replace(rect, ",500,400"));
                Assert.True(QuadaVanBayConfig.Read(file, "").HasError);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnAppearancePresetReachesEveryPane()
        {
            SDockPane left = Dock("Left", SDockDirection.Left);
            ProfessionalColorTableForSDock table = ProfessionalColorTableForSDock.BlackAndBlack;
            SDockBase.SetToolStripAppearance(_bay, table);
            foreach (SDockPane pane in new SDockPane[] { _bay.MainPane, left })
            {
                // Colors are compared by ToArgb because Color equality also compares names, and
                // only the value matters here.
                Assert.Equal(table.BackColor.ToArgb(), pane.BackColor.ToArgb());
                Assert.Equal(table.ForeColor2, pane.ForeColor2);
                Assert.Equal(table.ButtonColor1, pane.ButtonColor1);
                Assert.Equal(table.TabActiveColor, pane.TabActiveColor);
                Assert.Equal(table.TabLineColor, pane[0].LineColor);
                Assert.True(pane.UseGradientBar);
                // UpdateDepth is back at 0 once the preset has been applied.
                Assert.Equal(0, pane.UpdateDepth);
            }
            // A pane made later takes the bay's settings.
            SDockPane later = Dock("Later", SDockDirection.Top);
            Assert.Equal(table.ButtonColor2, later.ButtonColor2);
        }
    }
}
