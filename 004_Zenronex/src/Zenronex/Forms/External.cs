/*
 * Exposes a COM-visible object whose public string-returning methods stage settings and report
 * user state to a caller outside .NET, and pass button actions on to an SSSettings window.
 * ApplyTempSettings stores values by category in TempSettings. BtnApply later turns those values
 * into a config string and a settings string and hands both to the window. GetSignalDescription
 * reads the same stored values, together with a signal table loaded once in the constructor, to
 * fill in display text. Most methods swallow exceptions and return an empty string, so the caller
 * sees "" rather than an error.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Zenronex.Data;

namespace Zenronex.Forms
{
    [ComVisible(true)]
    public class External
    {
        #region Vars

        /// <summary>
        /// Static, so every External instance shares it and each constructor call replaces it; all
        /// window calls go to the most recently passed window.
        /// </summary>
        private static SSSettings m_mainWindow;
        private bool _signalScan;
        /// <summary>
        /// The initializer's instance is replaced by the constructor argument; GetSymbolListNames
        /// reads this one.
        /// </summary>
        private SymbolLists _symbolLists = new SymbolLists();
        /// <summary>
        /// Keyed by numeric signal ID; GetSignalDescription only formats signals whose ID is
        /// present here, using DisplayText, SecondID and ThirdID.
        /// </summary>
        private Dictionary<int, NewZenronexDB.SignalData> SignalInfo = new Dictionary<int, NewZenronexDB.SignalData>();
        #endregion


        public External(SSSettings mainWindow, bool bSignalScan, SymbolLists symbolLists)
        {
            TempSettings = new Dictionary<string, string>();
            m_mainWindow = mainWindow;
            _signalScan = bSignalScan;
            _symbolLists = symbolLists;

            // The signal table is fetched once per instance, so signals added later are not seen
            // until a new External is created.
            SignalInfo = NewZenronexDB.NewZenronexDBDAL.GetAllSignals();
        }

        /// <summary>
        /// Always returns an empty string, whether or not the window call throws.
        /// </summary>
        public string BtnCancel()
        {
            string strval = "";

            try
            {
                m_mainWindow.BtnCancel();
            }
            catch 
            {

            }
            finally
            {
                strval = "";
            }

            return strval;
        }

        public string BtnApply()
        {
            string strval = "";

            try
            {
                StringBuilder strsql = new StringBuilder();
                // Both strings are built from TempSettings at the moment of the call, so every
                // ApplyTempSettings call made before this is included; the config string is passed
                // first.
                m_mainWindow.BtnApply(_fullConfigString, _fullSettingsString);
            }
            catch
            {
            }

            return strval;
        }

        /// <summary>
        /// Each entry becomes "????" + key + "~_~" + value, joined in dictionary enumeration order;
        /// e.g. {a:x, b:y} gives "????a~_~x????b~_~y", and an empty dictionary gives "".
        /// </summary>
        private string _fullSettingsString
        {
            get
            {
                string strval = "";
                try
                {
                    int i = 0;
                    foreach (var setting in TempSettings)
                    {
                        strval += "????" + setting.Key + "~_~" + setting.Value;
                        i++;
                    }
                }
                catch
                {
                }

                return strval;
            }
        }

        /// <summary>
        /// Concatenates values with no separator and skips any value equal to "NONE". Outside
        /// signal-scan mode only the four filter/exchange/symbol-list keys contribute; e.g.
        /// {vv_filters:"F1", ss_other:"S1"} gives "F1" normally and "F1S1" in signal-scan mode.
        /// </summary>
        private string _fullConfigString
        {
            get
            {
                string strval = "";

                foreach (var setting in TempSettings)
                {
                    if (!_signalScan)
                    {
                        if (setting.Key == "vv_filters" || setting.Key == "vv_newsfilters" || setting.Key == "ff_exchanges" || setting.Key == "ff_symbolList")
                        {
                            if (setting.Value != "NONE")
                            {
                                strval += setting.Value;
                            }
                        }
                    }
                    else
                    {
                        if (setting.Value != "NONE")
                        {
                            strval += setting.Value;
                        }
                    }
                }

                return strval;
            }
        }
            /// <summary>
            /// Category name to raw setting string; written by ApplyTempSettings and read by
            /// GetSetting, GetSecondParam and both combined strings.
            /// </summary>
            private Dictionary<string, string> TempSettings = new Dictionary<string, string>();

            public string ApplyTempSettings(string category, string settings)
            {

                try
                {
                    // This check reads the window's _bSignalScan, not this object's _signalScan.
                    // When the window is not in signal-scan mode, the six ss_ categories are
                    // dropped silently and nothing is stored.
                    if (!m_mainWindow._bSignalScan)
                    {
                        if (category.CompareTo("ss_highslows") == 0 || category.CompareTo("ss_openclose") == 0 ||
                            category.CompareTo("ss_movingaverage") == 0 ||
                            category.CompareTo("ss_technical") == 0 || category.CompareTo("ss_reversal") == 0 ||
                            category.CompareTo("ss_other") == 0)
                        {
                            return "";
                        }
                    }

                    // An empty category is ignored; storing a category again replaces its earlier
                    // value instead of adding a second entry.
                    if (category != "")
                    {
                        if (category == "vv_filters")
                        {
                            Console.WriteLine("setting vv_filters: {0}", settings);
                        }

                        if (TempSettings.ContainsKey(category))
                        {
                            TempSettings[category] = settings;
                        }
                        else
                        {
                            TempSettings.Add(category, settings);
                        }
                    }
                }
                catch
                {
                }

                return "";
            }

            /// <summary>
            /// Each exchange flag becomes 1 when the user holds that permission or is a free user;
            /// e.g. a paying user with only NYSE gets "{amex:0,nasd:0,nyse:1}". Returns "" if any
            /// exception occurs.
            /// </summary>
            public string GetExchangePermissions()
            {
                try
                {
                    var strAMex = "amex:0";
                    var strNyse = "nyse:0";
                    var strNasd = "nasd:0";

                    if (
                            ZenronexUser.Instance.UserInfo.UserPerms.Contains(
                                UserPermissions.Perms.AMEX) || ZenronexUser.Instance.FreeUser)
                    {
                        strAMex = "amex:1";
                    }
                    if (
                            ZenronexUser.Instance.UserInfo.UserPerms.Contains(
                                UserPermissions.Perms.NASDAQ) || ZenronexUser.Instance.FreeUser)
                    {
                        strNasd = "nasd:1";
                    }

                    if (
                            ZenronexUser.Instance.UserInfo.UserPerms.Contains(
                                UserPermissions.Perms.NYSE) || ZenronexUser.Instance.FreeUser)
                    {
                        strNyse = "nyse:1";
                    }
                    // The doubled braces in the interpolated string produce literal "{" and "}"
                    // around the comma-joined flags.
                    var strMarkets = $"{{{strAMex},{strNasd},{strNyse}}}";

                    return strMarkets;
                }
                catch
                {
                }

                return "";
            }

            /// <summary>
            /// Unlike the exchange flags, free users do not get this flag automatically; only the
            /// PostMarketPullback permission sets "{pmpb:1}".
            /// </summary>
            public string GetPostMarketPullback()
            {
                try
                {
                    var strMarkets = "pmpb:0";
                    if (
                            ZenronexUser.Instance.UserInfo.UserPerms.Contains(
                                UserPermissions.Perms.PostMarketPullback))
                    {
                        strMarkets = "pmpb:1";
                    }

                    strMarkets = $"{{{strMarkets}}}";

                    return strMarkets;
                }
                catch
                {
                }

                return "";
            }

            /// <summary>
            /// Same pattern as GetPostMarketPullback: "{gab:1}" only with the GapAndBreak
            /// permission, otherwise "{gab:0}".
            /// </summary>
            public string GetGapAndBreak()
            {
                try
                {
                    var strMarkets = "gab:0";
                    if (
                            ZenronexUser.Instance.UserInfo.UserPerms.Contains(
                                UserPermissions.Perms.GapAndBreak))
                    {
                        strMarkets = "gab:1";
                    }

                    strMarkets = $"{{{strMarkets}}}";

                    return strMarkets;
                }
                catch
                {
                }

                return "";
            }

            /// <summary>
            /// Reports "{Enabled:0}" only when both the news feature flag and FreeFullUser are
            /// false. There is no try block here, so exceptions reach the caller.
            /// </summary>
            public string GetEnableNewsFeature()
            {
                var strMarkets = "Enabled:1";
                if (
                        !ZenronexUser.Instance.UserInfo.EnableNewsFeature &&
                        !ZenronexUser.Instance.FreeFullUser
                        )
                {
                    strMarkets = "Enabled:0";
                }

                strMarkets = $"{{{strMarkets}}}";

                return strMarkets;
            }

            /// <summary>
            /// Returns "NONE" for an unknown category, the same value the config string skips.
            /// </summary>
            public string GetSetting(string category)
            {

                try
                {
                    if (TempSettings.ContainsKey(category))
                    {
                        return TempSettings[category];
                    }

                    return "NONE";
                }
                catch
                {
                }

                return "";
            }

        /// <summary>
        /// Returns "" whenever the signal is suppressed, unknown or fails to format. Int32.Parse on
        /// signalID or param is outside any try for the special cases, so a non-numeric value there
        /// throws to the caller.
        /// </summary>
        public string GetSignalDescription(string signalID, string param)
        {
            if (signalID == "20500") return "";
            // News signal: param is a time code, and values of 0 or less produce no description;
            // otherwise the code is replaced by its label.
            if (signalID == "20000")
            {
                if (Int32.Parse(param) <= 0) 
                    return "";
                param = GetNewsTimeString(param);
            }

            // An empty param, given directly or produced by GetNewsTimeString for an unknown code,
            // ends with no description.
            if (param == "")
                return "";

            if (signalID == "10006")
                param = GetIPOParamString(param);
            if (signalID == "10012" || signalID == "10013" || signalID == "10014")
                param = GetEarningsParamString(param);
            // These two signals carry a symbol list ID, which is replaced by that list's name
            // through the user's SymbolLists, not through _symbolLists.
            if (signalID == "10001" || signalID == "10091")
                param = ZenronexUser.Instance.SymbolLists.GetListNameByID(Int32.Parse(param));

            // Suppressed when either related signal has a stored value; GetSecondParam returns -1
            // when a value is absent, so any stored value of 0 or more hides this one.
            if (signalID == "144")
            {
                //52 Week Low within last
                var secParamVal2 = GetSecondParam(343);
                var secParamVal3 = GetSecondParam(342);

                if (secParamVal2 >= 0 || secParamVal3 >= 0)
                    return "";
            }

            if (signalID == "231")
            {
                //1 Year Low within last
                var secParamVal2 = GetSecondParam(340);
                var secParamVal3 = GetSecondParam(341);

                if (secParamVal2 >= 0 || secParamVal3 >= 0)
                    return "";
            }

            if (signalID == "10010") //Gaps
            {
                var secParamVal = GetSecondParam(10016);
                if (secParamVal >= 0)
                    return "";
            }

            if (signalID == "10009") //Earnings
            {
                var secParamVal = GetSecondParam(10015);
                if (secParamVal >= 0)
                    return "";
            }

                // The format takes {0} as param, {1} as the second value and {2} as the third,
                // each -1 when there is no ID or no stored value; e.g. DisplayText "{0} to {1}",
                // param "5" and a stored 10 give "5 to 10". Format errors are logged and fall
                // through to "".
                if (
                    SignalInfo.ContainsKey(Int32.Parse(signalID))
                )
            {
                try
                {
                    double secondParam = -1;
                    double thirdParam = -1;
                    if (SignalInfo[Int32.Parse(signalID)].SecondID > 0)
                        secondParam = GetSecondParam(SignalInfo[Int32.Parse(signalID)].SecondID);
                    if (SignalInfo[Int32.Parse(signalID)].ThirdID > 0)
                        thirdParam = GetSecondParam(SignalInfo[Int32.Parse(signalID)].ThirdID);
                    var description = string.Format(SignalInfo[Int32.Parse(signalID)].DisplayText, param, secondParam,
                        thirdParam);
                    return description;
                }
                catch (Exception ex)
                {
                    Zenronex.Loggers.ExceptionLogger.WriteLogWithTime(ex);
                }
            }

            return "";
        }

        private double GetSecondParam(int sigID)
        {
            foreach (
               var setting in
                   TempSettings)
            {
                var settingArray = setting.Value.Split('&');

                if (settingArray.Length > 0)
                {
                    foreach (
                        var setValueSplits in
                            settingArray)
                    {
                        var setVal = setValueSplits.Split('=');

                        if (setVal.Length > 1)
                        {
                            if (setVal[0].Contains("0:" + sigID.ToString()))
                            {
                                return Convert.ToDouble(setVal[1]);
                            }
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Codes combine as bits, with 1 = pre market, 2 = during and 4 = post market; e.g. 5 = 1 +
        /// 4 gives "Pre Market &amp; Post Market". Any other code gives "".
        /// </summary>
        private string GetEarningsParamString(string param)
        {
            switch (param)
            {
                case "1":
                    return "Pre Market";
                case "2":
                    return "During";
                case "3":
                    return "Pre Market & During";
                case "4":
                    return "Post Market";
                case "5":
                    return "Pre Market & Post Market";
                case "6":
                    return "During & Post Market";
                case "7":
                    return "Pre Market, During, & Post Market";
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Covers codes 0 through 10; any other code gives "", which makes GetSignalDescription
        /// return "".
        /// </summary>
        private string GetNewsTimeString(string param)
        {
            switch (param)
            {
                case "0":
                    return "Last 1 Minute";
                case "1":
                    return "Last 10 Minutes";
                case "2":
                    return "Last 30 Minutes";
                case "3":
                    return "Last 60 Minutes";
                case "4":
                    return "Anytime Today";
                case "5":
                    return "Anytime Yesterday";
                case "6":
                    return "Yesterday Post Market";
                case "7":
                    return "Today Pre Market";
                case "8":
                    return "Today Post Market";
                case "9":
                    return "Last 7 Days";
                case "10":
                    return "Last 30 Days";
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// An unknown code gives "N/A" rather than "", so the description is still produced.
        /// </summary>
        private string GetIPOParamString(string param)
        {
            switch (param)
            {
                case "0":
                    return "0 - 3 Months";
                case "1":
                    return "1 - 6 Months";
                case "2":
                    return "1 Year";
            }

            return "N/A";
        }

        /// <summary>
        /// Ignores its argument and always returns an empty string; LoadBrowser and LaunchApp
        /// behave the same way.
        /// </summary>
        public string LoadToolbar(string zname)
        {
            return "";
        }

        public string LoadBrowser(string zurl)
        {
            return "";
        }

        /// <summary>
        /// Returns the window's result, or "" if the window call throws.
        /// </summary>
        public string UploadSymbolListForm(bool bShow)
        {
            try
            {
                return m_mainWindow.UploadSymbolListForm(bShow);
            }
            catch
            {
            }

            return "";
        }

        public string LaunchApp(string zapp)
        {
            return "";
        }

        /// <summary>
        /// Closes the window; any exception is swallowed and "" is returned either way.
        /// </summary>
        public string CloseApplication()
        {
            try
            {
                m_mainWindow.Close();
            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// An invalid format string makes ToString throw, and the catch falls back to the default
        /// format with a fresh DateTime.Now reading.
        /// </summary>
        public string CurrentDate(string format)
        {
            try
            {
                var zdate = DateTime.Now;
                return zdate.ToString(format);
            }
            catch
            {
            }

            return DateTime.Now.ToString();
        }

        /// <summary>
        /// Whatever the window writes to b is replaced by an empty string afterwards, so callers
        /// receive "" in both b and the return value, even after an exception.
        /// </summary>
        public string btnSaveList(string s, out string b)
        {
            try
            {
                m_mainWindow.btnSaveList(s, out b);
            }
            catch
            {
                
            }
            b = "";
            return "";
        }

        public string btnLoadFromFile(string s)
        {
            try
            {
               // Returns the window's result, or "" if the window call throws.
               return m_mainWindow.btnLoadFromFile(s);
            }
            catch
            {
            }
            return "";
        }

        public string BtnBrowse()
        {
            try
            {
                m_mainWindow.BtnBrowse();
            }
            catch
            {
                
            }
            return "";
        }

        /// <summary>
        /// True only for a free user who is not also an ActiveX user.
        /// </summary>
        public bool IsFreeUser()
        {
            return ZenronexUser.Instance.FreeUser && !ZenronexUser.Instance.ActiveXUser;
        }

        /// <summary>
        /// Produces "id:name," for each list with a trailing comma, e.g. "3:Tech,7:Watch,", or ""
        /// when there are no lists.
        /// </summary>
        public string GetSymbolListNames()
        {
            var ret = new StringBuilder();
            foreach (SymbolList t in _symbolLists.GetAllLists())
            {
                ret.AppendFormat("{0}:{1},", t.SymbolID, t.ListName);
            }
            return ret.ToString();
        }

        public string ShowUploadForm()
        {
            // ShowDialog is modal and blocks until the upload form closes, so the names returned
            // include any list it added. There is no try block, so exceptions propagate.
            m_mainWindow.uploadSymbolForm.ShowDialog(m_mainWindow);
            return GetSymbolListNames();
        }
    }
}
