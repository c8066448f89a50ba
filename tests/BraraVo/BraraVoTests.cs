/*
 * Exercises the BraraVo settings code against a private copy of the mad.xml found beside the test
 * binaries. xUnit builds a fresh instance for each test, so every test gets its own temp folder:
 * the constructor fills it and Dispose deletes it with its contents, and writes never reach the
 * shipped file. One test drives the property dialog on a live grid and checks what Apply changes
 * on the grid and in the file. Another loads ExStuff from the DLL's bytes and calls it by
 * reflection. The last two check the profile's change events, cancelling, and its read-only copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BraraVo;
using Xunit;

namespace Tests.BraraVo
{
    public class BraraVoTests : IDisposable
    {
        private readonly string _dir;

        /// <summary>A folder holding a copy of the mad.xml shipped beside the program.</summary>
        public BraraVoTests()
        {
            // The GUID in N form (32 hex digits, no dashes) keeps the folders of parallel or
            // leftover runs apart.
            _dir = Path.Combine(Path.GetTempPath(), "bravo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mad.xml"), Path.Combine(_dir, "mad.xml"));
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string MadXml { get { return Path.Combine(_dir, "mad.xml"); } }

        /// <summary>
        /// Runs the message loop for about ms milliseconds, sleeping 10 ms between DoEvents calls,
        /// so a shown form can handle its pending messages before the test reads its controls.
        /// </summary>
        private static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void DialogListsSectionsAndAppliesAndSavesChangedColoursAndFonts()
        {
            using (Form host = new Form())
            {
                DataGridView grid = new DataGridView();
                host.Controls.Add(grid);
                host.Show();
                // The hosts pass the folder of mad.xml in slot 3; the dialog adds @"\mad.xml".
                BraraVoPropDialog dlg = new BraraVoPropDialog("List Scan", new object[] { grid, null, null, _dir });
                dlg.Show(host);
                Pump(100);

                ComboBox sections = (ComboBox)dlg.Controls["cboSection"];
                // The items are copied out as strings so the whole list is compared, order
                // included; the section selected at start is expected to be the one named in the
                // constructor.
                Assert.Equal(new[] { "List Scan", "Streaming News", "Query News", "News Story", "Imbalance", "Open Indicator", "Signal Scan", "Breaking News", "Mad Picks" },
                    new List<object>(new System.Collections.ArrayList(sections.Items).ToArray()).ConvertAll(o => (string)o).ToArray());
                Assert.Equal("List Scan", sections.Text);
                PropGridEx.PropGridEx props = (PropGridEx.PropGridEx)dlg.Controls["propGrid"];
                // List Scan is expected to offer 10 entries; the profile test below removes one of
                // them and then counts 9.
                Assert.Equal(10, props.Item.Count);

                // Values are changed on the entry objects themselves rather than through grid
                // editing; the checks after Apply show the dialog reads them back from there.
                foreach (PropGridEx.CustomProperty p in props.Item)
                {
                    if (p.Name == "Row BackColor") p.Value = Color.Olive;
                    if (p.Name == "Default Font") p.Value = new Font(FontFamily.GenericSansSerif, 11f);
                }
                Button apply = (Button)dlg.Controls["BTN_Apply"];
                // Click is raised by invoking the protected OnClick through reflection, with no
                // mouse input simulated.
                typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(apply, new object[] { EventArgs.Empty });
                dlg.Close();

                // Row BackColor is expected to colour both the grid background and the rows'
                // default cell style.
                Assert.Equal(Color.Olive.ToArgb(), grid.BackgroundColor.ToArgb());
                Assert.Equal(Color.Olive.ToArgb(), grid.RowsDefaultCellStyle.BackColor.ToArgb());
                Assert.Equal(11f, grid.Font.Size);
                BraraVoXml saved = new BraraVoXml(MadXml);
                // Color.Olive is R 128, G 128, B 0, saved as 0x808000; the Imbalance section keeps
                // 0x000000, showing that the save touches only the section being edited.
                Assert.Equal("0x808000", saved.GetValue("List Scan", "Row BackColor", ""));
                Assert.Equal("0x000000", saved.GetValue("Imbalance", "Row BackColor", ""));
            }
        }

        [Fact]
        public void ExStuffLoadedFromBytesAppliesSavedSettingsToGridAndTabs()
        {
            // Each setting is written to the copy through its own BraraVoXml, so ExStuff can only
            // learn it from the file.
            new BraraVoXml(MadXml).SetValue("List Scan", "Header BackColor", "0x102030");
            new BraraVoXml(MadXml).SetValue("Streaming News", "Row BackColor", "0x405060");
            // As SignalActiveX does it: the assembly read from BraraVo.dll's bytes, called by name.
            Assembly asm = Assembly.Load(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BraraVo.dll")));
            Type t = asm.GetType("BraraVo.ExStuff");
            object ex = Activator.CreateInstance(t);

            DataGridView grid = new DataGridView();
            // This overload takes the section name and the same four-slot array the dialog
            // receives, with the mad.xml folder in slot 3.
            t.InvokeMember("ExApplyXMLSettings", BindingFlags.InvokeMethod, null, ex,
                new object[] { "List Scan", new object[] { grid, null, null, _dir } });
            // The value 0x102030 is expected as R 0x10, G 0x20, B 0x30 on the header style.
            Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30).ToArgb(), grid.ColumnHeadersDefaultCellStyle.BackColor.ToArgb());
            // Row ForeColor was not written here and is still expected to come out White.
            Assert.Equal(Color.White.ToArgb(), grid.RowsDefaultCellStyle.ForeColor.ToArgb());

            TabControl tabs = (TabControl)Activator.CreateInstance(asm.GetType("BraraVo.BraraVoCustomTabControl"));
            tabs.TabPages.Add("Streaming");
            tabs.TabPages.Add("Query");
            DataGridView news = new DataGridView();
            // The other overload takes the grid, the section and a tab control; the section's Row
            // BackColor of 0x405060 is expected on the grid background and on the first tab page.
            t.InvokeMember("ExApplyXMLSettings", BindingFlags.InvokeMethod, null, ex, new object[] { news, "Streaming News", tabs });
            Assert.Equal(Color.FromArgb(0x40, 0x50, 0x60).ToArgb(), news.BackgroundColor.ToArgb());
            Assert.Equal(Color.FromArgb(0x40, 0x50, 0x60).ToArgb(), tabs.TabPages[0].BackColor.ToArgb());
            // The selected-tab colour is read through reflection because the property belongs to
            // the byte-loaded type; it is expected to be MidnightBlue.
            Assert.Equal(Color.MidnightBlue.ToArgb(), ((Color)tabs.GetType().GetProperty("TabSelectedBackColor_StreamingNews").GetValue(tabs, null)).ToArgb());
        }

        [Fact]
        public void ProfileRaisesChangingWhichCanCancelThenChangedAfterWriting()
        {
            BraraVoXml profile = new BraraVoXml(MadXml);
            List<string> seen = new List<string>();
            // The handler records every event and cancels only writes to the entry named Locked.
            profile.Changing += delegate(object s, ProfileChangingArgs e)
            {
                seen.Add("changing " + e.ChangeType + " " + e.Entry);
                e.Cancel = (e.Entry == "Locked");
            };
            profile.Changed += delegate(object s, ProfileChangedArgs e) { seen.Add("changed " + e.ChangeType + " " + e.Entry); };

            profile.SetValue("New Grid", "Width", 42);
            profile.SetValue("New Grid", "Locked", "yes");
            profile.RemoveEntry("List Scan", "Header Font");

            // The cancelled Locked write shows a Changing with no Changed, while the other two
            // calls each show both, in call order.
            Assert.Equal(new[] { "changing SetValue Width", "changed SetValue Width", "changing SetValue Locked",
                "changing RemoveEntry Header Font", "changed RemoveEntry Header Font" }, seen.ToArray());
            // A fresh reader checks the file itself: Width reads back as the int 42, Locked was
            // never written, and List Scan drops from 10 entries to 9 once Header Font is removed.
            BraraVoXml reread = new BraraVoXml(MadXml);
            Assert.Equal(42, reread.GetValue("New Grid", "Width", 0));
            Assert.False(reread.HasEntry("New Grid", "Locked"));
            Assert.Equal(9, reread.GetEntryNames("List Scan").Length);
            // 10 section names are expected with New Grid among them, and an unknown section gives
            // null rather than an empty array.
            Assert.Equal(10, reread.GetSectionNames().Length);
            Assert.Null(reread.GetEntryNames("No Such Section"));
        }

        [Fact]
        public void ReadOnlyCopyRefusesChangesAndMissingFileHasNoSections()
        {
            // The read-only copy still reads values, here the News Story header colour 0x191970.
            IReadOnlyProfile copy = new BraraVoXml(MadXml).CloneReadOnly();
            Assert.Equal("0x191970", copy.GetValue("News Story", "Header BackColor", ""));
            // The copy can be cast to the writable profile type, but SetValue on it throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(delegate { ((BraraVoIProfile)copy).SetValue("News Story", "Header BackColor", "0x000000"); });
            // A profile over a file that doesn't exist reports null section names, not an empty
            // array.
            Assert.Null(new BraraVoXml(Path.Combine(_dir, "absent.xml")).GetSectionNames());
        }
    }
}
