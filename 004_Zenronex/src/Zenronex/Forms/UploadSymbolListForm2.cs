/*
 * Lets the user name a symbol list and fill it by typing or by loading a file. The Load button
 * reads the file with TxtSymbolReader and shows one symbol per line. Save splits the box's text
 * into symbols, stores them under the trimmed name and writes all symbol lists to file.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Zenronex.Forms
{
    /// <summary>
    /// The symbol-list upload dialog of the scan settings: a list name and its symbols (typed, or
    /// loaded from a text file with one symbol a line), saved into the user's symbol lists.
    /// </summary>
    public class UploadSymbolListForm2 : Form
    {
        private readonly TextBox txtName = new TextBox();
        private readonly TextBox txtSymbols = new TextBox();
        private readonly Button btnLoad = new Button();
        private readonly Button btnSave = new Button();

        public UploadSymbolListForm2()
        {
            Text = "Upload Symbol List";
            Width = 320;
            Height = 400;
            txtName.SetBounds(10, 10, 285, 20);
            txtSymbols.Multiline = true;
            txtSymbols.ScrollBars = ScrollBars.Vertical;
            txtSymbols.SetBounds(10, 40, 285, 270);
            btnLoad.Text = "Load File...";
            btnLoad.SetBounds(10, 320, 100, 25);
            btnLoad.Click += btnLoad_Click;
            btnSave.Text = "Save";
            btnSave.SetBounds(195, 320, 100, 25);
            btnSave.Click += btnSave_Click;
            Controls.AddRange(new Control[] { txtName, txtSymbols, btnLoad, btnSave });
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Cancelling the file dialog leaves the symbols box unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ArrayList symbols = new TxtSymbolReader().ReadSymbolFromFile(dialog.FileName);
                    txtSymbols.Text = string.Join(Environment.NewLine, symbols.ToArray());
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // With a blank name, Save does nothing and the dialog stays open.
            if (txtName.Text.Trim() == "")
                return;
            // The text is upper-cased and split on commas, spaces and line breaks, with empty
            // pieces dropped. For example, "abc, de\r\nfg" gives ABC, DE and FG; duplicates are
            // passed on as typed.
            ArrayList symbols = new ArrayList(txtSymbols.Text.ToUpper().Split(new[] { ',', ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            ZenronexUser.Instance.SymbolLists.UpdateSymbolListByName(txtName.Text.Trim(), symbols);
            ZenronexUser.Instance.SymbolLists.WriteSymbolListsToFile();
            // Setting DialogResult closes the dialog when it is shown modally.
            DialogResult = DialogResult.OK;
        }
    }
}
