using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Data;

namespace SignalDemoCS
{
    /// <summary>
    /// The main window of the full workspace (AppContext.MainForm after TestForm). It reopens the
    /// saved windows of every kind, keeps the ones it opened, opens new ones from its File menu and
    /// saves them all when it closes. Chart windows are saved by SignalsManager but have no window
    /// class in the program, so they are not reopened.
    /// </summary>
    internal class StartupForm : Form
    {
        /// <summary>
        /// List scan and gainers and losers windows by filter config ID.
        /// </summary>
        internal Dictionary<int, FilterScanForm> FilterScanList = new Dictionary<int, FilterScanForm>();
        /// <summary>
        /// The other windows opened here, with their config IDs.
        /// </summary>
        private Dictionary<Form, int> OpenForms = new Dictionary<Form, int>();

        private MenuStrip menuStrip1;
        private ToolStripMenuItem settingsToolStripMenuItem;

        internal StartupForm()
        {
            InitializeComponent();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IOIForm));
            Icon = ((Icon)(resources.GetObject("$this.Icon2")));
            Text = CobrandData.ProgramName;
            settingsToolStripMenuItem.Text = string.Format("{0} Settings...", CobrandData.ProgramName);
        }

        /// <summary>
        /// Reopens the saved windows, in the order LoadAllSavedForms lists their IDs. With
        /// bCloseOpenForms the windows open now are closed first; with bShowForms each window is
        /// shown. When nothing is reopened, the default window opens as on TestForm's limited
        /// path: a list scan for the Signal cobrand, else a signal scan.
        /// </summary>
        internal void LoadAllForms(List<int> chartIDs, List<int> signalIDs, List<int> filterIDs, List<int> newsIDs,
            List<int> ioiIDs, List<int> madPicksIDs, List<int> mocIDs, bool bCloseOpenForms, bool bShowForms)
        {
            if (bCloseOpenForms)
            {
                foreach (Form frm in new List<Form>(OpenForms.Keys))
                    frm.Close();
                foreach (FilterScanForm frm in new List<FilterScanForm>(FilterScanList.Values))
                    frm.Close();
            }
            SignalsManager.Instance.AllowConnect = true;
            int nCount = 0;
            foreach (int id in signalIDs)
            {
                AddForm(new Form1(id, SignalsManager.Instance.GetFormSignalScan(id), SignalsManager.Instance.GetFormBrazilScan(id)), id, bShowForms);
                SignalsManager.Instance.ResetSendConfig(id);
                nCount++;
            }
            // The scans are sent once every grid is open: a grid not open yet drops its signals.
            if (signalIDs.Count > 0)
                SignalsManager.Instance.Connect2Server();
            foreach (int id in filterIDs)
            {
                AddFilterForm(id, !SignalsManager.Instance.GetFilterFormGainersLosers(id), bShowForms);
                nCount++;
            }
            foreach (int id in newsIDs)
            {
                AddForm(new NewsGridForm(id, false), id, bShowForms);
                nCount++;
            }
            foreach (int id in ioiIDs)
            {
                AddForm(new IOIForm(id, false), id, bShowForms);
                nCount++;
            }
            foreach (int id in madPicksIDs)
            {
                AddForm(new MadPicksForm(id, false), id, bShowForms);
                nCount++;
            }
            foreach (int id in mocIDs)
            {
                AddForm(new MOCImbalanceForm(id, false), id, bShowForms);
                nCount++;
            }

            if (nCount == 0)
            {
                if (SignalsManager.Instance.GetCobrandID() == (int)CobrandConfigId.Signal)
                {
                    int nFilter = SignalsManager.Instance.GetFirstFilterConfig();
                    AddFilterForm(nFilter, !SignalsManager.Instance.GetFilterFormGainersLosers(nFilter), bShowForms);
                }
                else
                {
                    int nSignal = SignalsManager.Instance.GetFirstSignalConfig();
                    AddForm(new Form1(nSignal, true, false) { SendConfigOnLoad = true, SetTitle = "New Highs / New Lows" }, nSignal, bShowForms);
                }
            }
        }

        private void AddForm(Form frm, int formID, bool bShow)
        {
            OpenForms.Add(frm, formID);
            frm.FormClosed += new FormClosedEventHandler(OpenForm_FormClosed);
            if (bShow)
                frm.Show();
        }

        private void AddFilterForm(int filterID, bool bListScan, bool bShow)
        {
            FilterScanForm form = new FilterScanForm(filterID, SignalsManager.Instance.GetFilterFormSize(filterID),
                SignalsManager.Instance.GetFilterFormLocation(filterID), SignalsManager.Instance.GetFilterFormTitle(filterID),
                bListScan, -1, SignalsManager.Instance.GetFilterFormBrazilScan(filterID));
            FilterScanList.Add(filterID, form);
            form.FormClosed += new FormClosedEventHandler(OpenForm_FormClosed);
            if (bShow)
                form.Show();
        }

        private void OpenForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (sender is FilterScanForm)
                RemoveFilterScan(((FilterScanForm)sender).FormID);
            else
                OpenForms.Remove((Form)sender);
        }

        internal void RemoveFilterScan(int formID)
        {
            FilterScanList.Remove(formID);
        }

        internal void RemoveNewsForm(int formID)
        {
            RemoveForm(typeof(NewsGridForm), formID);
        }

        internal void RemoveMadPicksForm(int formID)
        {
            RemoveForm(typeof(MadPicksForm), formID);
        }

        private void RemoveForm(Type type, int formID)
        {
            foreach (KeyValuePair<Form, int> kvp in OpenForms)
            {
                if (kvp.Key.GetType() == type && kvp.Value == formID)
                {
                    OpenForms.Remove(kvp.Key);
                    return;
                }
            }
        }

        /// <summary>
        /// A grid's double-click on a symbol. With "show news" set, the symbol's news of today is
        /// queried in the first news window, which is opened if there is none. The other
        /// double-click settings name outside programs (chart, quote board, LightSpeed, Sterling).
        /// </summary>
        internal void DoubleClickAction(string symbol)
        {
            if (!SignalsManager.Instance.GetShowNews())
                return;

            NewsGridForm news = null;
            foreach (Form frm in OpenForms.Keys)
            {
                if (frm is NewsGridForm)
                {
                    news = (NewsGridForm)frm;
                    break;
                }
            }
            if (news == null)
            {
                news = (NewsGridForm)OpenNewForm("NEWS");
            }
            news.SendRequest(symbol);
        }

        /// <summary>
        /// Opens a new window of the kind named by a File menu item's Tag.
        /// </summary>
        private Form OpenNewForm(string kind)
        {
            int id;
            Form frm;
            switch (kind)
            {
                case "SIGNALSCAN":
                case "BREAKINGNEWS":
                    id = SignalsManager.Instance.AddNewSignalsConfig();
                    Form1 f1 = new Form1(id, kind == "SIGNALSCAN", false) { SendConfigOnLoad = true };
                    if (kind == "BREAKINGNEWS")
                        f1.SampleScanType = SignalsManager.SampleScans.BreakingNews;
                    SignalsManager.Instance.SetConfigShowSignalScan(true);
                    frm = f1;
                    break;
                case "LISTSCAN":
                case "GAINERSLOSERS":
                    id = SignalsManager.Instance.AddNewFilterConfig(false);
                    AddFilterForm(id, kind == "LISTSCAN", true);
                    return FilterScanList[id];
                case "NEWS":
                    id = SignalsManager.Instance.AddNewNewsConfig();
                    frm = new NewsGridForm(id, true);
                    break;
                case "IOI":
                    id = SignalsManager.Instance.AddNewIOIConfig();
                    frm = new IOIForm(id, true);
                    break;
                case "MADPICKS":
                    id = SignalsManager.Instance.AddNewMadPicksConfig();
                    frm = new MadPicksForm(id, true);
                    break;
                default:
                    id = SignalsManager.Instance.AddNewMOCImbalanceConfig();
                    frm = new MOCImbalanceForm(id, true);
                    break;
            }
            AddForm(frm, id, true);
            return frm;
        }

        private void newFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenNewForm(((ToolStripItem)sender).Tag.ToString());
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SignalsManager.Instance.ChangeZenronexSettings(true, this);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stores the size and place of every open window, then saves the workspace before the
        /// windows close, so the next start reopens them.
        /// </summary>
        private void StartupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SignalsManager sm = SignalsManager.Instance;
            foreach (KeyValuePair<int, FilterScanForm> kvp in FilterScanList)
                sm.SetFilterFormSizeAndLocation(kvp.Key, kvp.Value.Size, kvp.Value.Location);
            foreach (KeyValuePair<Form, int> kvp in OpenForms)
            {
                Form frm = kvp.Key;
                if (frm is Form1)
                    sm.SetFormSizeAndLocation(kvp.Value, frm.Size, frm.Location);
                else if (frm is NewsGridForm)
                    sm.SetNewsFormSizeAndLocation(kvp.Value, frm.Size, frm.Location);
                else if (frm is IOIForm)
                    sm.SetIOISizeAndPosition(kvp.Value, frm.Size, frm.Location);
                else if (frm is MadPicksForm)
                    sm.SetMadPicksSizeAndPosition(kvp.Value, frm.Size, frm.Location);
                else if (frm is MOCImbalanceForm)
                    sm.SetMOCImbalanceSizeAndPosition(kvp.Value, frm.Size, frm.Location);
            }
            GlobalValues.SaveAllFormsSizeAndLocation();
            sm.AppClosing = true;
            sm.SaveAllForms("");
        }

        /// <summary>
        /// Closing the main window ends the program with the other windows.
        /// </summary>
        private void StartupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.ExitApplication(null);
        }

        private ToolStripMenuItem MenuItem(string text, string tag, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Tag = tag;
            item.Click += click;
            return item;
        }

        private void InitializeComponent()
        {
            EventHandler open = new EventHandler(newFormToolStripMenuItem_Click);
            menuStrip1 = new MenuStrip();
            settingsToolStripMenuItem = MenuItem("Zenronex Settings...", "SETTINGS", new EventHandler(settingsToolStripMenuItem_Click));
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("File");
            fileMenu.DropDownItems.AddRange(new ToolStripItem[] {
                MenuItem("New Signal Scan", "SIGNALSCAN", open),
                MenuItem("New Stocks Moving On Breaking News", "BREAKINGNEWS", open),
                MenuItem("New List Scan", "LISTSCAN", open),
                MenuItem("New Gainers && Losers", "GAINERSLOSERS", open),
                MenuItem("New News Window", "NEWS", open),
                MenuItem("New Imbalance / Open Indicators", "IOI", open),
                MenuItem("New Mad Picks", "MADPICKS", open),
                MenuItem("New MOC Imbalance", "MOCIMBALANCE", open),
                new ToolStripSeparator(),
                MenuItem("Exit", "EXIT", new EventHandler(exitToolStripMenuItem_Click)) });
            ToolStripMenuItem toolsMenu = new ToolStripMenuItem("Tools");
            toolsMenu.DropDownItems.Add(settingsToolStripMenuItem);
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileMenu, toolsMenu });
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 24);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "StartupForm";
            FormClosing += new FormClosingEventHandler(StartupForm_FormClosing);
            FormClosed += new FormClosedEventHandler(StartupForm_FormClosed);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
