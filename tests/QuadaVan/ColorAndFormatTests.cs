/*
 * Drives the colour and format editors the way a user would. Colour lists are clicked through
 * their list boxes, private handlers are called by name through QuadaVanHost, and a modal name
 * dialog is answered from an Application.Idle hook that is registered before the click that opens
 * it. Tests that touch saved settings clear the config directory before and after, so the
 * recent-colour list and the format table start empty and nothing leaks into later tests. Each UI
 * test runs its body through QuadaVanHost.Run, and the saved XML is read back with
 * QuadaVanSerializer to check what reached disk.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuadaVan.Controls;
using QuadaVan.Serialization;
using QuadaVan.Text;
using Xunit;

namespace Tests.QuadaVan
{
    public class ColorAndFormatTests
    {
        /// <summary>Clicks the named colour on the editor's page of that index.</summary>
        private static void ClickColour(ColorEditorEx editor, int page, Color colour)
        {
            // The editor's first child is its tab control, and the page index chooses which colour
            // list gets the click; the tests use pages 1 and 2.
            TabControl tabs = (TabControl)editor.Controls[0];
            tabs.SelectedIndex = page;
            ListBox list = (ListBox)tabs.TabPages[page].Controls[0];
            int i = list.Items.IndexOf(colour);
            // Scrolling the item to the top keeps its rectangle inside the visible list, so the
            // synthetic click at 5,2 within that rectangle lands on the item.
            list.TopIndex = i;
            Rectangle r = list.GetItemRectangle(i);
            QuadaVanHost.Call(list, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 2, 0));
        }

        [Fact]
        public void PickerReturnsTheClickedColourAndKeepsItAsRecent()
        {
            QuadaVanHost.Run(Picker);
        }

        private static void Picker()
        {
            // Clearing first leaves the clicked colour as the only recent entry, which is why it
            // is checked at index 0.
            QuadaVanHost.ClearConfig();
            try
            {
                using (ColorPickerExGrid picker = new ColorPickerExGrid())
                {
                    picker.Color = Color.Blue;
                    picker.Show();
                    QuadaVanHost.Pump(100);
                    // Tomato lies on page 1 of the editor, and the click both sets the colour and
                    // closes the picker with OK.
                    ClickColour(picker.Editor, 1, Color.Tomato);
                    Assert.Equal(DialogResult.OK, picker.DialogResult);
                    Assert.Equal(Color.Tomato, picker.Color);
                }
                // Checked after the using block, once the picker is gone.
                Assert.Equal(Color.Tomato, RecentDataForColor.GetAll()[0]);
                QuadaVanSerializer zs = new QuadaVanSerializer("colorinfo");
                System.Collections.IList saved = (System.Collections.IList)zs.DeSerialize(Path.Combine(QuadaVanHost.ConfigDir, "recent_color.xml"));
                // Compared by ARGB because a Color read back from XML need not keep its
                // known-colour name, and Color equality compares the name as well as the value.
                Assert.Equal(Color.Tomato.ToArgb(), ((Color)saved[0]).ToArgb());
            }
            finally
            {
                QuadaVanHost.ClearConfig();
            }
        }

        /// <summary>
        /// Stands in for the property grid's drop-down host. The control is shown in a throwaway
        /// form, Pick is clicked on page 2 when set, and the control is removed again before the
        /// form's disposal could dispose it. Closed records whether CloseDropDown was called.
        /// </summary>
        private class DropDownService : IWindowsFormsEditorService
        {
            public Color Pick = Color.Empty;
            public bool Closed;
            public void CloseDropDown() { Closed = true; }
            public void DropDownControl(Control control)
            {
                using (Form f = new Form())
                {
                    f.Controls.Add(control);
                    f.Show();
                    QuadaVanHost.Pump(50);
                    if (!Pick.IsEmpty) ClickColour((ColorEditorEx)control, 2, Pick);
                    f.Controls.Remove(control);
                }
            }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
        }

        private class Provider : IServiceProvider
        {
            public object Service;
            /// <summary>
            /// Only the editor service is offered and any other type gets null; a Provider with no
            /// Service set gives null even for the editor service.
            /// </summary>
            public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? Service : null; }
        }

        [Fact]
        public void DropDownColourEditorKeepsTheOldValueUnlessOneIsPicked()
        {
            QuadaVanHost.Run(DropDown);
        }

        private static void DropDown()
        {
            QuadaVanHost.ClearConfig();
            try
            {
                UIEditorColor editor = new UIEditorColor();
                DropDownService svc = new DropDownService();
                Provider provider = new Provider();
                provider.Service = svc;
                // Nothing is picked, so the old value comes back and the drop-down is never
                // closed.
                Assert.Equal(Color.Green, editor.EditValue(null, provider, Color.Green));
                Assert.False(svc.Closed);

                svc.Pick = SystemColors.Window;
                // Picking a system colour returns that colour and makes the editor call
                // CloseDropDown.
                Assert.Equal(SystemColors.Window, editor.EditValue(null, provider, Color.Green));
                Assert.True(svc.Closed);
                // Without an editor service the value is handed back untouched, even when it is
                // not a colour.
                Assert.Equal("x", editor.EditValue(null, new Provider(), "x"));
            }
            finally
            {
                QuadaVanHost.ClearConfig();
            }
        }

        [Fact]
        public void NumberEditorBuildsAPatternForANewUserFormatThatIsSaved()
        {
            QuadaVanHost.Run(NumberEditor);
        }

        private static void AnswerDialog(string name)
        {
            // The dialog opens modally inside the add button's handler, which blocks the test. The
            // answer is therefore queued as an Idle handler, and it runs inside the dialog's own
            // message loop.
            EventHandler idle = null;
            idle = delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    SimpleInputDialog dlg = f as SimpleInputDialog;
                    if (dlg != null && dlg.Visible)
                    {
                        // Unhooked before acting, so only the first visible dialog is answered,
                        // and only once.
                        Application.Idle -= idle;
                        // A taken name is refused and reverted; the free one closes the dialog.
                        dlg.Box.Text = "$";
                        QuadaVanHost.Call(dlg, "ButtonOK_Click", null, EventArgs.Empty);
                        Assert.True(dlg.Visible);
                        dlg.Box.Text = name;
                        QuadaVanHost.Call(dlg, "ButtonOK_Click", null, EventArgs.Empty);
                        return;
                    }
                }
            };
            Application.Idle += idle;
        }

        private static void NumberEditor()
        {
            QuadaVanHost.ClearConfig();
            try
            {
                using (Form f = new Form())
                {
                    FormatEditorForNumber editor = new FormatEditorForNumber();
                    f.Controls.Add(editor);
                    f.Show();
                    AnswerDialog("Shares");
                    // Opens the name dialog, whose answer AnswerDialog has already armed.
                    QuadaVanHost.Call(editor, "buttonAdd_Click", null, EventArgs.Empty);

                    // The new format comes back selected in the list and is a user format, not a
                    // built-in one.
                    FormatHolderNumber added = (FormatHolderNumber)editor.ListBox.SelectedItem;
                    Assert.Equal("Shares", added.Name);
                    Assert.False(FormatHolderSingleton.IsBuiltin(added));
                    // The private controls are reached by field name. Digit index 3 with the
                    // separator ticked gives the asserted pattern, and both the editor and the
                    // selected holder carry it.
                    QuadaVanHost.Field<ComboBox>(editor, "_ctlComboDigit").SelectedIndex = 3;
                    QuadaVanHost.Field<CheckBox>(editor, "_ctlCheckSep").Checked = true;
                    Assert.Equal("#,##0.###", editor.Format);
                    Assert.Equal("#,##0.###", added.Format);
                }
                // Writes the table to formattable.xml, where the user format added last is the
                // final entry.
                FormatHolderSingleton.SerializeTable();
                QuadaVanSerializer zs = new QuadaVanSerializer("formatinfo");
                ZebraList saved = (ZebraList)zs.DeSerialize(Path.Combine(QuadaVanHost.ConfigDir, "formattable.xml"));
                FormatHolderNumber back = (FormatHolderNumber)saved[saved.Count - 1];
                Assert.Equal("Shares", back.Name);
                Assert.Equal("#,##0.###", back.Format);
            }
            finally
            {
                QuadaVanHost.ClearConfig();
            }
        }

        [Fact]
        public void FormatEditorHandsBackTheChosenKindAndPattern()
        {
            QuadaVanHost.Run(PairEditor);
        }

        private static void PairEditor()
        {
            // A date pair keeps its pattern; for the string kind the pattern is dropped and reads
            // back empty.
            FormatEditor editor = new FormatEditor();
            editor.Pair = new FormatTypePair(TextDisplayType.Date, "yyyy/MM/dd");
            Assert.Equal(TextDisplayType.Date, editor.Pair.Type);
            Assert.Equal("yyyy/MM/dd", editor.Pair.Format);
            editor.Pair = new FormatTypePair(TextDisplayType.String, "ignored");
            Assert.Equal("", editor.Pair.Format);
        }
    }
}
