using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Zenronex.Forms
{
    /// <summary>
    /// The scan-settings dialog. It hosts the settings page (Settings\_filterX.htm) in a
    /// WebBrowser with External as window.external: the page reads the current settings through
    /// External.GetSetting and sends them back with ApplyTempSettings and BtnApply, which closes
    /// the dialog with OK and leaves the scan config in SignalsFilter and the page settings in
    /// UserConfigSettings ("????category~_~value" for each category).
    /// </summary>
    public class SSSettings : Form
    {
        public static string UserConfigSettings = "";
        public string SignalsFilter = "";
        public bool _bSignalScan;
        public Form uploadSymbolForm;

        private readonly string _url;
        private readonly SymbolLists _symbolLists;
        private readonly External _external;
        private readonly WebBrowser _browser = new WebBrowser();

        public SSSettings(string url, bool signalScan, SymbolLists lists, Form uploadForm)
        {
            _url = url;
            _bSignalScan = signalScan;
            _symbolLists = lists;
            uploadSymbolForm = uploadForm;
            _external = new External(this, signalScan, lists);

            Text = "Scan Settings";
            Width = 640;
            Height = 560;
            StartPosition = FormStartPosition.CenterParent;
            _browser.Dock = DockStyle.Fill;
            _browser.ObjectForScripting = _external;
            Controls.Add(_browser);
        }

        /// <summary>The page starts from the settings that the caller put in UserConfigSettings.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (string setting in UserConfigSettings.Split(new[] { "????" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = setting.Split(new[] { "~_~" }, StringSplitOptions.None);
                if (pair.Length == 2)
                    _external.ApplyTempSettings(pair[0], pair[1]);
            }
            _browser.Navigate(new Uri(Path.GetFullPath(_url)));
        }

        public void BtnCancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public void BtnApply(string config, string settings)
        {
            SignalsFilter = config;
            UserConfigSettings = settings;
            DialogResult = DialogResult.OK;
            Close();
        }

        public string UploadSymbolListForm(bool bShow)
        {
            if (bShow)
                uploadSymbolForm.Show(this);
            else
                uploadSymbolForm.Hide();
            return "";
        }

        /// <summary>
        /// Saves "name~_~SYM1,SYM2,..." as the symbol list of that name (created when new) and
        /// writes the lists to their file; b is the list's ID.
        /// </summary>
        public void btnSaveList(string s, out string b)
        {
            string[] pair = s.Split(new[] { "~_~" }, StringSplitOptions.None);
            ArrayList symbols = new ArrayList(pair[1].ToUpper().Split(new[] { ',', ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            _symbolLists.UpdateSymbolListByName(pair[0], symbols);
            _symbolLists.WriteSymbolListsToFile();
            b = _symbolLists.GetListByName(pair[0]).SymbolID.ToString();
        }

        /// <summary>The symbols of a text file, one a line, joined by commas.</summary>
        public string btnLoadFromFile(string s)
        {
            return string.Join(",", new TxtSymbolReader().ReadSymbolFromFile(s).ToArray());
        }

        /// <summary>Picks a symbol file and saves it as a list named after the file.</summary>
        public void BtnBrowse()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string id;
                    btnSaveList(Path.GetFileNameWithoutExtension(dialog.FileName) + "~_~" + btnLoadFromFile(dialog.FileName), out id);
                }
            }
        }
    }
}
