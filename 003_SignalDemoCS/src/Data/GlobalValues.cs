using System; 
using System.Collections.Generic;
using System.Windows.Forms;

using SignalActiveX;

namespace SignalDemoCS.Data 
{
    class GlobalValues
    {
        #region Fields (20) 

        private static System.Collections.Generic.List<Form> AllOpenFormsFreeVersion = new System.Collections.Generic.List<Form>();
        private static System.Collections.Generic.KeyValuePair<String, int> LastFormRemoved =
            new System.Collections.Generic.KeyValuePair<string, int>("SCAN", 0);

        private static int _newZenronexID = 0;
        internal const int HTBORDER = 18;
        internal const int HTBOTTOM = 15;
        internal const int HTBOTTOMLEFT = 16;
        internal const int HTBOTTOMRIGHT = 17;
        internal const int HTLEFT = 10;
        internal const int HTRIGHT = 11;
        internal const int HTTOP = 12;
        internal const int HTTOPLEFT = 13;
        internal const int HTTOPRIGHT = 14;
        internal static string HardwareID = "";
        internal static bool Upgrade = false;
        internal static bool bForceUpgrade = false;
        internal static string SignalScanType = "SIGNALSCAN";
        internal static string FilterScanType = "FILTERSCANFORM";

        #endregion Fields 

        #region Properties (1) 

        internal static int NewZenronexID
        {
            get
            {
                return _newZenronexID;
            }
            set
            {
                _newZenronexID = value;
                // Init runs before the new ID is passed to SignalsManager.
                SignalsManager.Instance.Init();
                SignalsManager.Instance.NewZenronexID = value;
            }
        }

        #endregion Properties 

        #region Methods (9) 

        // Public Methods (6) 

        /// <summary>
        /// Adds a FreeForm to the controlling list if hasnt already been added
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="formID"></param>
        internal static void AddFreeForm(Form frm, int formID, string type)
        {
            // Adding a form that is already listed returns early and leaves MainForm and the
            // config unchanged.
            foreach (Form thisForm in AllOpenFormsFreeVersion)
            {
                if (thisForm.Equals(frm))
                {
                    return;
                }
            }
            // Every new form becomes the main form, so the most recently added one controls when
            // the application exits. The StartupForm of the full workspace stays the main form,
            // since its windows reach it through AppContext.MainForm.
            if (!(Program.AppContext.MainForm is StartupForm))
                Program.AppContext.MainForm = frm;
            AllOpenFormsFreeVersion.Add(frm);
            SignalsManager.Instance.AddFreeOpenForm(type, formID);

            // A "SCAN" key means no closed form is waiting to keep its config entry.
            if (LastFormRemoved.Key != "SCAN")
            {
                // This runs after the new form is added, so the count includes it. If that reaches
                // the limit, the remembered entry is dropped from config and the marker is reset.
                if (!ShouldOpenNewForm())
                {
                    SignalsManager.Instance.RemoveFreeOpenForm(LastFormRemoved.Key, LastFormRemoved.Value);
                    LastFormRemoved = new System.Collections.Generic.KeyValuePair<string, int>("SCAN", 0);
                }
            }
        }

        /// <summary>
        /// Returns the amount of open forms that matter to controlling how many forms running.
        /// </summary>
        /// <returns></returns>
        internal static int GetOpenFormCount()
        {
            return AllOpenFormsFreeVersion.Count;
        }

        /// <summary>
        /// Removes a FreeForm from the controlling list
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="formID"></param>
        /// <param name="bRemoveFromConfig">This is used to indicate if the free form scan ID should stay in the config so they can return 
        /// to the form</param>
        internal static void RemoveFreeForm(Form frm, int formID, bool bRemoveFromConfig, string type)
        {
            if (bRemoveFromConfig)
            {
                SignalsManager.Instance.RemoveFreeOpenForm(type, formID);
            }
            else
            {
                // Only the most recent removal is remembered, so a second removal overwrites the
                // first.
                LastFormRemoved = new KeyValuePair<string, int>(type, formID);
            }

            AllOpenFormsFreeVersion.Remove(frm);

            //if it was the mainform we need a new one so any program exits get reported correctly and properly
            if (Program.AppContext.MainForm == frm && AllOpenFormsFreeVersion.Count > 0)
            {
                Program.AppContext.MainForm = AllOpenFormsFreeVersion[0];
            }
        }

        internal static void ClearFreeForms()
        {
            // The forms are closed while still listed, and the list is emptied only afterwards.
            CloseAllForms();
            AllOpenFormsFreeVersion.Clear();
        }
        internal static bool ShouldOpenNewForm()
        {
            // The limit counts as reached at equality. With a maximum of 3, three open forms
            // return false.
            if (AllOpenFormsFreeVersion.Count >= SignalsManager.Instance.GetCobrandMaxForms())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true if any listed FilterScanForm already uses formID.
        /// </summary>
        internal static bool GetNewFilterID(int formID)
        {
            bool found = false;
            foreach (Form thisForm in AllOpenFormsFreeVersion)
            {
                if (thisForm is FilterScanForm)
                {
                    if (((FilterScanForm)thisForm).FormID == formID)
                    {
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }

        internal static void SaveAllFormsSizeAndLocation()
        {
            // Only FilterScanForm and Form1 instances are saved, and other form types are skipped.
            foreach (Form frm in AllOpenFormsFreeVersion)
            {
                if (frm is FilterScanForm)
                {
                    SignalsManager.Instance.SetFilterFormSizeAndLocation(((FilterScanForm)frm).FormID,
                        frm.Size,
                        frm.Location);
                }
                if (frm is Form1)
                {
                    SignalsManager.Instance.SetFormSizeAndLocation(((Form1)frm).FormID,
                        frm.Size,
                        frm.Location);
                }
            }
        }

        internal static void CloseAllForms()
        {
            foreach (Form form in AllOpenFormsFreeVersion)
            {
                // Close runs on the thread that owns the form.
                if (form.InvokeRequired)
                {
                    form.Invoke(new CloseFormDelegate(form.Close));
                }
                else
                {
                    form.Close();
                }
            }
        }

        // Private Methods (3) 

        private delegate void CloseFormDelegate();
        #endregion Methods 
    }
};
