/*
 * Tests how SignalsManager saves settings and the window workspace in its data folder and reads
 * them back. NewManager builds a fresh manager through its non-public constructor, so what it
 * reads comes from the files on disk and not from the singleton's memory. Config reads values out
 * of the manager's private ZenronexConfig by reflection. OnDialog drives a modal dialog from a UI
 * timer while the call that opened it is still running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SignalActiveX;
using Xunit;

namespace Tests.SignalActiveX
{
    // The settings and the workspace that SignalsManager keeps in the data folder.
    [Collection("SignalsManager")]
    public class WorkspaceTests : IDisposable
    {
        /// <summary>
        /// The data folder is read from the singleton when the test instance is built; xUnit builds
        /// a new instance for each test.
        /// </summary>
        readonly string data = SignalsManager.Instance.CommAppData.ToString();
        readonly string settingsFile;
        /// <summary>
        /// Built together with each test instance and disposed in Dispose after the test.
        /// </summary>
        readonly DataFolderFiles saved = new DataFolderFiles();

        public WorkspaceTests()
        {
            settingsFile = Path.Combine(data, SettingsFrm.SettingsFileName);
        }

        public void Dispose()
        {
            saved.Dispose();
        }

        static SignalsManager NewManager()
        {
            // Passing true lets Activator use the non-public constructor, giving a second manager
            // alongside the singleton.
            return (SignalsManager)Activator.CreateInstance(typeof(SignalsManager), true);
        }

        static T Config<T>(SignalsManager manager, string property)
        {
            // The field name is looked up at run time. If ZenronexConfig is renamed, GetField
            // returns null and the next line throws.
            object config = typeof(SignalsManager).GetField("ZenronexConfig", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
            return (T)config.GetType().GetProperty(property).GetValue(config);
        }

        // Runs action on the dialog that the call opens, then lets the call return.
        static void OnDialog<T>(Action<T> action, Action call) where T : Form
        {
            // As in the grid tests, the ticks run inside the modal loop of the dialog that call
            // opens, and the timer is disposed once call returns. Here action itself must close
            // the dialog, for example by clicking OK.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                action(dialog);
            };
            timer.Start();
            call();
            timer.Dispose();
        }

        [Fact]
        public void SettingsChangedInTheDialogAreSavedAndReadByANewManager()
        {
            // The starting values are the opposite of the expected ones, so both assertions fail
            // if the tick never reached the dialog.
            bool filterChanged = false, itemChanged = true;
            OnDialog<SettingsFrm>(dialog =>
            {
                // Controls.Find searches nested containers too; taking [0] fails loudly if no
                // control has that name.
                dialog.Controls.Find("FilterServerIP", true)[0].Text = "127.0.0.1";
                dialog.Controls.Find("FilterServerPort", true)[0].Text = "17018";
                ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                // The flags are read after OK is clicked. They show that only the filter-server
                // fields count as changed.
                filterChanged = dialog.FilterServerItemChanged;
                itemChanged = dialog.ItemChanged;
            }, () => SignalsManager.Instance.ChangeZenronexSettings(false, null));

            Assert.True(filterChanged);
            Assert.False(itemChanged);
            // Reading the values through a new manager proves they were written to the settings
            // file, not just kept in memory.
            SignalsManager reread = NewManager();
            Assert.Equal("127.0.0.1", Config<string>(reread, "FilterServerIP"));
            Assert.Equal("17018", Config<string>(reread, "FilterServerPort"));
        }

        [Fact]
        public void AnUnreadableSettingsFileLeavesTheDefaults()
        {
            // The XML is cut off mid-tag, so it cannot be parsed.
            File.WriteAllText(settingsFile, "<ZenronexSettings><FilterServerIP>10.1.1.1</Filter");
            Assert.Equal("203.0.113.26", Config<string>(NewManager(), "FilterServerIP"));
        }

        [Fact]
        public void AllWindowsAndTheirColumnLayoutsSurviveSaveAndLoad()
        {
            SignalsManager sm = SignalsManager.Instance;
            // One form of each kind is created, so that the save-and-load round trip covers every
            // list that LoadAllSavedForms fills.
            int signal = sm.AddNewSignalsConfig();
            int filter = sm.AddNewFilterConfig(false);
            int news = sm.AddNewNewsConfig();
            int ioi = sm.AddNewIOIConfig();
            int picks = sm.AddNewMadPicksConfig();
            int moc = sm.AddNewMOCImbalanceConfig();

            // The column chooser of a signal grid hides a column; that layout is saved.
            var grid = new ZSignalActiveX { FormID = signal };
            using (Form form = GridHost.Show(grid))
            {
                // cs is the grid's column chooser; it is reached by reflection into the grid.
                var chooser = GridHost.Field<DataGridViewColumnSelector>(grid, "cs");
                // A right click on a header opens it (Mono raises ColumnHeaderMouseClick there).
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GridHost.Grid(grid, "lvSignal"),
                    new object[] { new DataGridViewCellMouseEventArgs(1, -1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)) });
                // The chooser's popup must be open before its list is used.
                Assert.True(GridHost.Field<ToolStripDropDown>(chooser, "_popup").Visible);
                var list = GridHost.Field<CheckedListBox>(chooser, "_list");
                int volume = GridHost.Grid(grid, "lvSignal").Columns["Volume"].Index;
                // The list is indexed by the Volume column's index, so its items follow the grid's
                // column order.
                list.SetItemChecked(volume, false);
                Assert.False(GridHost.Grid(grid, "lvSignal").Columns["Volume"].Visible);
            }
            // A Mad Picks column widened is kept too.
            var picksGrid = new ZMadPicksGrid { FormID = picks };
            using (Form form = GridHost.Show(picksGrid))
                GridHost.Grid(picksGrid, "lvMadPicks").Columns["Type"].Width = 217;
            sm.SaveAllForms("");

            // The lists start as null, and LoadAllSavedForms fills each of them through ref; the
            // signal ids come back as the return value.
            List<int> filters = null, charts = null, newsIDs = null, iois = null, mps = null, mocs = null;
            List<int> signals = sm.LoadAllSavedForms("", ref filters, ref charts, ref newsIDs, ref iois, ref mps, ref mocs, true);
            Assert.Contains(signal, signals);
            Assert.Contains(filter, filters);
            Assert.Contains(news, newsIDs);
            Assert.Contains(ioi, iois);
            Assert.Contains(picks, mps);
            Assert.Contains(moc, mocs);
            // The hidden Volume column is kept per form, while Symbol, which was not touched,
            // stays visible.
            Assert.False(sm.GetColVisible(SignalsManager.FormType.Signal, signal, "Volume"));
            Assert.True(sm.GetColVisible(SignalsManager.FormType.Signal, signal, "Symbol"));

            // A grid opened again for the form shows the kept layout.
            var again = new ZSignalActiveX { FormID = signal };
            using (Form form = GridHost.Show(again))
                Assert.False(GridHost.Grid(again, "lvSignal").Columns["Volume"].Visible);
            var picksAgain = new ZMadPicksGrid { FormID = picks };
            using (Form form = GridHost.Show(picksAgain))
                Assert.Equal(217, GridHost.Grid(picksAgain, "lvMadPicks").Columns["Type"].Width);
        }
    }
}
