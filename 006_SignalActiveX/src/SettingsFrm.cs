/*
 * Shows a modal dialog that edits a config object and saves it as an XML file. Three static tables
 * drive all of it: each entry pairs an element name with a getter and a setter that turn a config
 * property into a string and back. The form builds its controls, compares values on OK, and reads
 * and writes the file by walking these same entries. ReadSettingsFromConfig must run first because
 * it records the path that SaveConfigToXML writes to; until then a save does nothing. Both file
 * methods share one lock, so within the process a read and a write never overlap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SignalActiveX.Data;

namespace SignalActiveX
{
    /// <summary>
    /// The program settings dialog over ZenronexConfig: the server endpoints, the start-up options
    /// and the double-click actions. OK writes the values back into the config and saves it to
    /// ZenronexSettings.xml in the data folder, which ReadSettingsFromConfig reads at start.
    /// </summary>
    internal class SettingsFrm : Form
    {
        /// <summary>
        /// Both file methods join this name to the folder that was passed to
        /// ReadSettingsFromConfig.
        /// </summary>
        internal const string SettingsFileName = "ZenronexSettings.xml";
        /// <summary>
        /// Set by ReadSettingsFromConfig and shared by every dialog; while it is null,
        /// SaveConfigToXML returns without writing.
        /// </summary>
        private static string _settingsFile;
        /// <summary>
        /// Serialises reading and writing of the settings file between the threads of this process.
        /// </summary>
        private static readonly object _fileLock = new object();

        /// <summary>
        /// Every setting travels as a string: the getter formats the config value and the setter
        /// parses it back, so the file, the text boxes and the change checks all use one form.
        /// </summary>
        private delegate string Getter(ZenronexConfig c);
        private delegate void Setter(ZenronexConfig c, string v);

        /// <summary>Endpoints shown in the dialog; a change to one of the filter server's sets FilterServerItemChanged.</summary>
        private static readonly Tuple<string, Getter, Setter, bool>[] Endpoints =
        {
            Tuple.Create("ZenronexIP", (Getter)(c => c.ZenronexIP), (Setter)((c, v) => c.ZenronexIP = v), false),
            Tuple.Create("ZenronexPort", (Getter)(c => c.ZenronexPort), (Setter)((c, v) => c.ZenronexPort = v), false),
            Tuple.Create("BackupIP", (Getter)(c => c.BackupIP), (Setter)((c, v) => c.BackupIP = v), false),
            Tuple.Create("BackupPort", (Getter)(c => c.BackupPort), (Setter)((c, v) => c.BackupPort = v), false),
            Tuple.Create("FilterServerIP", (Getter)(c => c.FilterServerIP), (Setter)((c, v) => c.FilterServerIP = v), true),
            Tuple.Create("FilterServerPort", (Getter)(c => c.FilterServerPort), (Setter)((c, v) => c.FilterServerPort = v), true),
            Tuple.Create("NewsIP", (Getter)(c => c.NewsIP), (Setter)((c, v) => c.NewsIP = v), false),
            Tuple.Create("NewsPort", (Getter)(c => c.NewsPort), (Setter)((c, v) => c.NewsPort = v), false),
            Tuple.Create("EcnServerIP", (Getter)(c => c.EcnServerIP), (Setter)((c, v) => c.EcnServerIP = v), false),
            Tuple.Create("LocateIP", (Getter)(c => c.LocateIP), (Setter)((c, v) => c.LocateIP = v), false),
            Tuple.Create("LocatePort", (Getter)(c => c.LocatePort), (Setter)((c, v) => c.LocatePort = v), false),
            Tuple.Create("LocateIPBackup", (Getter)(c => c.LocateIPBackup), (Setter)((c, v) => c.LocateIPBackup = v), false),
            Tuple.Create("LocatePortBackup", (Getter)(c => c.LocatePortBackup), (Setter)((c, v) => c.LocatePortBackup = v), false),
            Tuple.Create("IOIIP", (Getter)(c => c.IOIIP), (Setter)((c, v) => c.IOIIP = v), false),
            Tuple.Create("IOIPort", (Getter)(c => c.IOIPort), (Setter)((c, v) => c.IOIPort = v), false),
            Tuple.Create("MadPicksIP", (Getter)(c => c.MadPicksIP), (Setter)((c, v) => c.MadPicksIP = v), false),
            Tuple.Create("MadPicksPort", (Getter)(c => c.MadPicksPort), (Setter)((c, v) => c.MadPicksPort = v), false),
            Tuple.Create("RedisServer", (Getter)(c => c.RedisServer), (Setter)((c, v) => c.RedisServer = v), false),
            Tuple.Create("RabbitMQServer", (Getter)(c => c.RabbitMQServer), (Setter)((c, v) => c.RabbitMQServer = v), false),
        };

        /// <summary>Options shown in the dialog as check boxes.</summary>
        private static readonly Tuple<string, Getter, Setter>[] Options =
        {
            Tuple.Create("ShowSignalScan", (Getter)(c => c.ShowSignalScan.ToString()), (Setter)((c, v) => c.ShowSignalScan = bool.Parse(v))),
            Tuple.Create("ShowVideoOnStartup", (Getter)(c => c.ShowVideoOnStartup.ToString()), (Setter)((c, v) => c.ShowVideoOnStartup = bool.Parse(v))),
            Tuple.Create("DblClickShowNewsQuery", (Getter)(c => c.DblClickShowNewsQuery.ToString()), (Setter)((c, v) => c.DblClickShowNewsQuery = bool.Parse(v))),
            Tuple.Create("DblClickShowChartWindow", (Getter)(c => c.DblClickShowChartWindow.ToString()), (Setter)((c, v) => c.DblClickShowChartWindow = bool.Parse(v))),
            Tuple.Create("DblClickShowChartWindowFirst", (Getter)(c => c.DblClickShowChartWindowFirst.ToString()), (Setter)((c, v) => c.DblClickShowChartWindowFirst = bool.Parse(v))),
            Tuple.Create("DblClickAddToQuoteboard", (Getter)(c => c.DblClickAddToQuoteboard.ToString()), (Setter)((c, v) => c.DblClickAddToQuoteboard = bool.Parse(v))),
            Tuple.Create("DblClickDetailedQuote", (Getter)(c => c.DblClickDetailedQuote.ToString()), (Setter)((c, v) => c.DblClickDetailedQuote = bool.Parse(v))),
            Tuple.Create("DblClickTimeAndSales", (Getter)(c => c.DblClickTimeAndSales.ToString()), (Setter)((c, v) => c.DblClickTimeAndSales = bool.Parse(v))),
            Tuple.Create("DblClickLightSpeed", (Getter)(c => c.DblClickLightSpeed.ToString()), (Setter)((c, v) => c.DblClickLightSpeed = bool.Parse(v))),
        };

        /// <summary>Kept in the file only: the user, the cobrand and the free user's open windows.</summary>
        private static readonly Tuple<string, Getter, Setter>[] Stored =
        {
            Tuple.Create("DblClickSterling", (Getter)(c => c.DblClickSterling.ToString()), (Setter)((c, v) => c.DblClickSterling = int.Parse(v))),
            Tuple.Create("ZenronexUserName", (Getter)(c => c.ZenronexUserName), (Setter)((c, v) => c.ZenronexUserName = v)),
            Tuple.Create("ZenronexCustID", (Getter)(c => c.EncryptedZenronexCustID), (Setter)((c, v) => c.EncryptedZenronexCustID = v)),
            Tuple.Create("ZenronexPW", (Getter)(c => c.EncryptedZenronexPW), (Setter)((c, v) => c.EncryptedZenronexPW = v)),
            Tuple.Create("CoBrandID", (Getter)(c => c.CoBrandID.ToString()), (Setter)((c, v) => c.CoBrandID = int.Parse(v))),
            Tuple.Create("FreeUser", (Getter)(c => c.FreeUser.ToString()), (Setter)((c, v) => c.FreeUser = bool.Parse(v))),
            Tuple.Create("FreeVersionFormsOpen", (Getter)(c => c.FreeVersionFormsOpen), (Setter)((c, v) => { c.ClearOpenForms(); c.FreeVersionFormsOpen = v; })),
        };

        private readonly ZenronexConfig _config;
        /// <summary>
        /// Parallel to Endpoints: box i shows and edits entry i, so the two arrays must keep the
        /// same order.
        /// </summary>
        private readonly TextBox[] _endpointBoxes = new TextBox[Endpoints.Length];
        /// <summary>
        /// Parallel to Options in the same way, one check box per entry.
        /// </summary>
        private readonly CheckBox[] _optionBoxes = new CheckBox[Options.Length];
        private readonly NumericUpDown _sterling = new NumericUpDown { Name = "DblClickSterling", Maximum = 100 };

        /// <summary>True after OK when a setting of the signal server or an option changed.</summary>
        internal bool ItemChanged { get; private set; }
        /// <summary>True after OK when the filter server's address changed.</summary>
        internal bool FilterServerItemChanged { get; private set; }

        /// <summary>
        /// The dialog keeps the config it was given and changes it in place only in btnOK_Click;
        /// Cancel leaves it as it was.
        /// </summary>
        internal SettingsFrm(ZenronexConfig config)
        {
            _config = config;
            Text = "Settings";
            Name = "SettingsFrm";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            // There are two columns, labels at a fixed 200 pixels and editors filling the rest,
            // and AutoScroll lets the long list scroll inside the fixed client size.
            var table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // A TableLayoutPanel fills its cells left to right, so each label followed by its text
            // box forms one row.
            for (int i = 0; i < Endpoints.Length; i++)
            {
                table.Controls.Add(new Label { Text = Endpoints[i].Item1, AutoSize = true, Anchor = AnchorStyles.Left });
                // The box is named after the element and starts with the config's current value,
                // read through the getter.
                _endpointBoxes[i] = new TextBox { Name = Endpoints[i].Item1, Text = Endpoints[i].Item2(config), Width = 180 };
                table.Controls.Add(_endpointBoxes[i]);
            }
            for (int i = 0; i < Options.Length; i++)
            {
                // The option getters return bool.ToString, so bool.Parse reads back "True" or
                // "False".
                _optionBoxes[i] = new CheckBox { Name = Options[i].Item1, Text = Options[i].Item1, AutoSize = true, Checked = bool.Parse(Options[i].Item2(config)) };
                table.Controls.Add(_optionBoxes[i]);
                // Spanning both columns puts each check box on a row of its own, with no label
                // cell.
                table.SetColumnSpan(_optionBoxes[i], 2);
            }
            table.Controls.Add(new Label { Text = "DblClickSterling", AutoSize = true, Anchor = AnchorStyles.Left });
            // NumericUpDown.Value throws outside Minimum..Maximum, which is 0..100 here, so the
            // stored value is clamped: 250 shows as 100, and pressing OK then saves 100 because
            // the two values differ.
            _sterling.Value = Math.Max(0, Math.Min(100, config.DblClickSterling));
            table.Controls.Add(_sterling);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // A button with a DialogResult closes the modal dialog by itself, so Cancel writes
            // nothing.
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own; btnOK_Click sets one after the save, so the
            // dialog closes only once the save has returned.
            var btnOK = new Button { Name = "btnOK", Text = "OK" };
            btnOK.Click += btnOK_Click;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            // Enter and Escape map to these two buttons.
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // The Fill table is added before the Bottom-docked buttons; WinForms docks the
            // last-added control first, so the buttons take the bottom strip and the table fills
            // what remains.
            Controls.Add(table);
            Controls.Add(buttons);
            ClientSize = new Size(420, 620);
        }

        /// <summary>Applies the changed values to the config, saves it and closes with OK.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each endpoint is trimmed and compared as a string with the config's current value,
            // and only a real change calls the setter and raises a flag. If nothing was edited,
            // both flags stay false.
            for (int i = 0; i < Endpoints.Length; i++)
            {
                string value = _endpointBoxes[i].Text.Trim();
                if (value == Endpoints[i].Item2(_config)) continue;
                Endpoints[i].Item3(_config, value);
                // The fourth tuple item splits the two flags: FilterServerIP and FilterServerPort
                // set FilterServerItemChanged, and every other endpoint sets ItemChanged.
                if (Endpoints[i].Item4) FilterServerItemChanged = true;
                else ItemChanged = true;
            }
            for (int i = 0; i < Options.Length; i++)
            {
                // Checked.ToString gives "True" or "False", the same form the option getters
                // return, so the string compare finds only real changes.
                string value = _optionBoxes[i].Checked.ToString();
                if (value == Options[i].Item2(_config)) continue;
                Options[i].Item3(_config, value);
                ItemChanged = true;
            }
            if ((int)_sterling.Value != _config.DblClickSterling)
            {
                _config.DblClickSterling = (int)_sterling.Value;
                ItemChanged = true;
            }
            // The file is rewritten even when nothing changed.
            SaveConfigToXML(_config);
            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reads ZenronexSettings.xml from the folder into a new config; a missing file, or a value
        /// that does not parse, leaves the defaults. Later saves go to the same file.
        /// </summary>
        internal static ZenronexConfig ReadSettingsFromConfig(string folder)
        {
            // The path is recorded before the existence check, so later saves go to this folder
            // even when the file does not exist yet.
            _settingsFile = Path.Combine(folder, SettingsFileName);
            ZenronexConfig config = new ZenronexConfig();
            lock (_fileLock)
            {
                if (!File.Exists(_settingsFile))
                    return config;
                // A null XmlResolver stops the load from fetching external resources that the file
                // names.
                XmlDocument xdoc = new XmlDocument { XmlResolver = null };
                try
                {
                    // Only XmlException is caught, so a file that cannot be opened raises its IO
                    // exception to the caller.
                    xdoc.Load(_settingsFile);
                }
                catch (XmlException ex)
                {
                    Console.WriteLine("Settings: " + ex.Message);
                    return config;
                }
                // Each known element is looked up by name under the root element. A missing
                // element keeps the config's default, and elements the tables do not name are
                // ignored.
                foreach (var item in AllItems())
                {
                    // The name is used as an XPath, which matches only a direct child of the root
                    // with that name.
                    XmlNode node = xdoc.DocumentElement.SelectSingleNode(item.Item1);
                    if (node == null) continue;
                    // A value that does not parse, such as "yes" for a bool, throws
                    // FormatException, and only that setting keeps its default; only
                    // FormatException is caught here.
                    try { item.Item3(config, node.InnerText); }
                    catch (FormatException) { }
                }
            }
            return config;
        }

        /// <summary>Writes every setting of the config to the settings file.</summary>
        internal static void SaveConfigToXML(ZenronexConfig config)
        {
            // A null path means ReadSettingsFromConfig has not run yet.
            if (_settingsFile == null || config == null) return;
            lock (_fileLock)
            {
                // With a null encoding, XmlTextWriter writes UTF-8 and creates the file anew, so
                // the whole file is replaced on each save.
                using (XmlTextWriter writer = new XmlTextWriter(_settingsFile, null))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("ZenronexSettings");
                    // AllItems gives the same names in the same order as the read does, so a file
                    // written here reads back into the same values.
                    foreach (var item in AllItems())
                        writer.WriteElementString(item.Item1, item.Item2(config));
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
        }

        /// <summary>
        /// Endpoint entries carry an extra flag, so they are reshaped to the three-item tuple. The
        /// order is endpoints, then options, then stored items.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Tuple<string, Getter, Setter>> AllItems()
        {
            foreach (var e in Endpoints) yield return Tuple.Create(e.Item1, e.Item2, e.Item3);
            foreach (var o in Options) yield return o;
            foreach (var s in Stored) yield return s;
        }
    }
}
