/*
 * Checks the property-grid converters against attribute-marked properties of Sample, handing them
 * a Context that carries the instance and its property descriptor. Values are read through
 * GetStandardValues and ConvertFrom, as a property grid reads them, so the attributes on Sample
 * decide what each converter offers or accepts. The remaining tests check that vtExtender's
 * renderer paints a strip in the colours set on it and that the extender shows its own tooltip.
 * Painting is judged by reading pixels back from DrawToBitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuadaVan.Controls;
using QuadaVan.Serialization;
using Xunit;

namespace Tests.QuadaVan
{
    public class ConverterAndRendererTests
    {
        /// <summary>
        /// Each property carries the attribute its converter reads. Fixed and the pair properties
        /// have empty accessors because only their attributes matter, while Around keeps a real
        /// value for the converter to centre on.
        /// </summary>
        public class Sample
        {
            private int _size = 12;
            [ListInt32(0, 10, 5)]
            public int Fixed { get { return 0; } set { } }
            [ListInt32(0, 100, 2, 4)]
            public int Around { get { return _size; } set { _size = value; } }
            [FormatTypeFilter(TextDisplayType.Date)]
            public FormatTypePair DateOnly { get { return null; } set { } }
            public FormatTypePair AnyKind { get { return null; } set { } }
        }

        /// <summary>
        /// A minimal descriptor context: converters get the instance and its named property, but
        /// never a container or a service, since GetService always returns null.
        /// </summary>
        private class Context : ITypeDescriptorContext
        {
            private readonly object _instance;
            private readonly PropertyDescriptor _property;
            public Context(object instance, string property)
            {
                _instance = instance;
                // The indexer yields null if no property has that name.
                _property = TypeDescriptor.GetProperties(instance)[property];
            }
            public IContainer Container { get { return null; } }
            public object Instance { get { return _instance; } }
            public PropertyDescriptor PropertyDescriptor { get { return _property; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void ColourConverterNamesUnnamedColoursAndReadsThemBack()
        {
            ConverterForColorEx c = new ConverterForColorEx();
            // A colour with no name is written with its hex RGB in brackets, so 1,2,3 becomes
            // #010203, and that text reads back to the same colour.
            string text = c.ConvertToInvariantString(Color.FromArgb(1, 2, 3));
            Assert.EndsWith("(#010203)", text);
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), ((Color)c.ConvertFromInvariantString(text)).ToArgb());

            // An RGB triple that matches a known colour is read back as that named colour, and
            // that value is written out by its name alone.
            Color tomato = (Color)c.ConvertFromInvariantString("255, 99, 71");
            Assert.True(tomato.IsKnownColor);
            Assert.Equal("Tomato", tomato.Name);
            Assert.Equal("Tomato", c.ConvertToInvariantString(Color.FromArgb(255, 99, 71)));
        }

        [Fact]
        public void ListConvertersOfferSteppedValuesFixedOrAroundTheCurrentOne()
        {
            Sample s = new Sample();
            ConverterForListInt32 c = new ConverterForListInt32();
            // Fixed always offers 0 to 10 in steps of 5, whatever the current value.
            Assert.Equal(new object[] { 0, 5, 10 }, new System.Collections.ArrayList(c.GetStandardValues(new Context(s, "Fixed"))).ToArray());
            // Around's asserted lists run from the current value less 4 to the current value plus
            // 4, in steps of 2, so 12 gives 8 to 16. At 2 the list stops at 0 rather than going
            // below it, giving 0 to 6.
            Assert.Equal(new object[] { 8, 10, 12, 14, 16 }, new System.Collections.ArrayList(c.GetStandardValues(new Context(s, "Around"))).ToArray());
            s.Around = 2;
            Assert.Equal(new object[] { 0, 2, 4, 6 }, new System.Collections.ArrayList(c.GetStandardValues(new Context(s, "Around"))).ToArray());
        }

        [Fact]
        public void FormatPairConverterListsAndParsesOnlyTheFilteredKinds()
        {
            Sample s = new Sample();
            ConverterForFormatTypePair c = new ConverterForFormatTypePair();
            var all = c.GetStandardValues(new Context(s, "AnyKind"));
            var dates = c.GetStandardValues(new Context(s, "DateOnly"));
            // The date filter keeps only the 11 date entries out of the 21 that an unfiltered
            // property gets.
            Assert.Equal(1 + 9 + 11, all.Count);
            Assert.Equal(11, dates.Count);
            foreach (FormatTypePair p in dates) Assert.Equal(TextDisplayType.Date, p.Type);

            // The text is the kind name, a comma, then the pattern. Only the first comma splits
            // it, so the pattern keeps its own commas.
            FormatTypePair parsed = (FormatTypePair)c.ConvertFrom(new Context(s, "AnyKind"), null, "Number,#,##0.00");
            Assert.Equal(new FormatTypePair(TextDisplayType.Number, "#,##0.00"), parsed);
            // A kind outside the property's filter is refused with NotSupportedException.
            Assert.Throws<NotSupportedException>(delegate { c.ConvertFrom(new Context(s, "DateOnly"), null, "Number,#,##0.00"); });
        }

        [Fact]
        public void ToolStripRendererPaintsWithTheColoursSet()
        {
            using (Form f = new Form())
            {
                ToolStrip strip = new ToolStrip();
                ToolStripButton hot = new ToolStripButton("Hot");
                ToolStripButton plain = new ToolStripButton("Plain");
                hot.Checked = true;
                strip.Items.Add(hot);
                strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(plain);
                f.Controls.Add(strip);
                // Adding the strip to the extender turns off the strip's own item tooltips, as
                // asserted after the form is shown.
                vtExtender x = new vtExtender();
                x.Add(strip);
                x.ToolStripGradientBegin = Color.Navy;
                x.ToolStripGradientEnd = Color.Navy;
                x.ToolStripBorderColor = Color.Red;
                x.ButtonGradientBegin = Color.Lime;
                x.ButtonGradientEnd = Color.Lime;
                x.MenuStyle = MenuType.Flat;
                f.Show();

                Assert.False(strip.ShowItemToolTips);
                using (Bitmap bmp = new Bitmap(strip.Width, strip.Height))
                {
                    strip.DrawToBitmap(bmp, new Rectangle(Point.Empty, strip.Size));
                    // The left-edge pixel at mid height has the border colour. The checked button
                    // fills with the button gradient and the plain one shows the strip gradient.
                    // Single-colour gradients make each sampled pixel exact.
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, strip.Height / 2).ToArgb());
                    Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(hot.Bounds.Left + 2, hot.Bounds.Top + 2).ToArgb());
                    Assert.Equal(Color.Navy.ToArgb(), bmp.GetPixel(plain.Bounds.Left + 2, plain.Bounds.Top + 2).ToArgb());
                }
            }
        }

        [Fact]
        public void ExtenderShowsItsOwnTooltipAfterTheDelay()
        {
            using (Form f = new Form())
            {
                ToolStrip strip = new ToolStrip();
                ToolStripButton b = new ToolStripButton("B");
                b.ToolTipText = "tip";
                f.Controls.Add(strip);
                vtExtender x = new vtExtender();
                x.Add(strip);
                // This button is added after the strip has joined the extender, and it still gets
                // the extender's tooltip.
                strip.Items.Add(b);
                x.ToolTipDelayTime = 50;
                x.ToolTipVisibleTime = 2000;
                f.Show();
                ToolTip tip = QuadaVanHost.Field<ToolTip>(x, "_toolTip");
                string shown = null;
                // Records the text when the extender's private tooltip pops up, or "" if it has
                // none for that control.
                tip.Popup += delegate(object s, PopupEventArgs e) { shown = tip.GetToolTip(e.AssociatedControl) ?? ""; };
                QuadaVanHost.Call(b, "OnMouseEnter", EventArgs.Empty);
                // The 50 ms delay has not yet passed.
                Assert.Null(shown);
                // Pumping for 300 ms outlasts the delay, so the popup must have fired.
                QuadaVanHost.Pump(300);
                Assert.NotNull(shown);
            }
        }
    }
}
