/*
 * Holds one scanner row for a symbol, built from a positional string array, from a long argument
 * list, from the symbol alone or from a FilterMsg. The array path parses fields by fixed index,
 * reads optional groups at the end only when the array is long enough, and turns a news timestamp
 * into a short age text. Properties derive the distance and percent from the day high and low, and
 * the percent change, from stored fields. Rows compare and test equal by symbol alone, and Update
 * copies a subset of fields from a newer row in place. A row with ClearForm set carries no market
 * fields.
 */
using System;
using System.ComponentModel;

using ZenroNex.Data.Messages;


namespace Zenronex
{
    public class FilterData : INotifyPropertyChanged, IComparable<FilterData>, IEquatable<FilterData>, IComparable, UpdatableItem<FilterData>
    {
		

        #region Properties
        public string m_state;
        public string m_symbol;
        public double m_high;
        public double m_low;
        /// <summary>
        /// Percent the last price sits below the high, e.g. high 50 and last 45 give (50 - 45) / 50
        /// * 100 = 10; a high of zero or less gives 0 rather than a division by zero.
        /// </summary>
        public double m_pOffHigh
        {
            get
            {
                if (m_high > 0)
                {
                    return ((m_high - m_lastprice) / m_high) * 100;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Percent the last price sits above the low, e.g. low 40 and last 45 give 5 / 40 * 100 =
        /// 12.5; a low of zero or less gives 0.
        /// </summary>
        public double m_pOffLow
        {
            get
            {
                if (m_low > 0)
                {
                    return ((m_lastprice - m_low) / m_low) * 100;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Plain dollar distance with no guard, so a zero high yields the negated last price, e.g.
        /// 0 - 45 = -45.
        /// </summary>
        public double m_dOffHigh
        {
            get
            {
                return (m_high - m_lastprice);
            }
        }
        public double m_dOffLow
        {
            get
            {
                return (m_lastprice - m_low);
            }
        }
        public double m_rtvratio;
        public double m_lastprice;
        public int m_volume;
        public string m_newseventtime;
        public string m_consecutive;
        public double m_weekhigh52;
        public double m_weeklow52;
        public double m_oneminrange;
        public double m_fiveminrange;
        public double m_tenminrange;
        public double m_dayrange;
        public double m_beta;
        public double m_netchange;
        /// <summary>
        /// Prefers the stored m_pctchange when it is non-zero, else derives from net change and
        /// previous close, e.g. 1.5 / 30 * 100 = 5. A stored value of exactly 0 falls through to
        /// the derived form, and with no previous close the result is 0.
        /// </summary>
        public double m_PercentChange
        {
            get { 
                if (m_pctchange != 0) 
                    return m_pctchange;
                if(m_preclose  >  0)
                return (m_netchange / m_preclose) * 100; 
                return 0; 
            }
        }
        public double m_preclose;
        //vars for filtered column in interface
        public int m_imbalance;
        //vars for pco fitlered page
        public double m_p15lasttrade;
        public double m_p30lasttrade;
        public double m_p60lasttrade;
        public double m_popen;
        public double m_pclose;
        // pre post data
        public double m_prepostnetchange;
        public double m_prepostpctchange;
        public double m_preposthigh;
        public double m_prepostlow;
        public double m_prepostvolume;
        // vars for advanced users,
        public double m_50dayaveragevolume;
        public double m_pace;
        public int m_dayssince52wkhigh;
        public int m_dayssince52wklow;
        public double m_pctawayfrom52wkhigh;
        public double m_pctawayfrom52wklow;
        public int m_dayssincelastcloseabove50dayma;
        public int m_dayssincelastclosebelow50dayma;
        public double m_centsawayfrom50dayma;
        public int m_dayssincelastcloseabove200dayma;
        public int m_dayssincelastclosebelow200dayma;
        public double m_centsawayfrom200dayma;

        public bool m_bNewHigh;
        public bool m_bNewLow;
        public double m_lasttradechange;
        public int m_FormID;


        public string m_newsString;

        #region Advanced user data 3/7/2008
        public double m_ADVMultiple;
        public double m_BidGTClose;
        public double m_AskLTClose;
        public double m_OneMinVolMult;
        public double m_pctchange; // if set, use this for percent change
        #endregion

        /// <summary>
        /// Set when the array's first element is "-1" or the message type is QUITFILTER; every
        /// other field then keeps its default.
        /// </summary>
        public bool ClearForm;
        #endregion

        #region Construction
        /// <summary>
        /// Reads fields by fixed position: indices 0 to 27 are always read, so shorter arrays throw
        /// IndexOutOfRangeException. Numeric fields go through Convert, which throws
        /// FormatException on text that does not parse. This path never sets m_state.
        /// </summary>
        public FilterData(string [] easy, int formID)
        {
            m_FormID = formID;
            // Only the form ID is kept for a clear row; no other index is read.
            if (easy[0] == "-1")
                ClearForm = true;
            else
            {
                m_symbol = easy[0];
                m_high = Convert.ToDouble(easy[1]);
                m_low = Convert.ToDouble(easy[2]);
                m_rtvratio = Convert.ToDouble(easy[3]);
                m_lastprice = Convert.ToDouble(easy[4]);
                m_volume = Convert.ToInt32(easy[5]);
                string[] s = easy[6].Split(' ');
                // An empty news time leaves the age text empty.
                if (easy[6].Length >= 1)
                {
                    // With 30 or more elements, index 29 supplies the current time of day, and the
                    // age is today's date plus that time minus the news time. For example,
                    // "10:30:00" against a news time of 10:05:20 today gives 24m 40s, shown as
                    // "24m " because seconds only appear when hours and minutes are both 0. Days
                    // are ignored, and a negative span prints nothing. An empty index 29 leaves
                    // the age null.
                    if (easy.Length >= 30)
                    {
                        if (easy[29].Length > 0)
                        {
                                TimeSpan tsTest = TimeSpan.Parse(easy[29]);
                                DateTime dtNow = DateTime.Now.Date + tsTest;
                                DateTime dtFilter = DateTime.Parse(easy[6]);
                                TimeSpan ts = dtNow - dtFilter;
                                m_newseventtime = ((ts.Hours > 0) ? ts.Hours + "h " : "") +
                                ((ts.Minutes > 0) ? ts.Minutes + "m " : "") +
                                ((ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds > 0) ? ts.Seconds + "s" : "");
                        }
                    }
                    else
                    {
                        // Shorter arrays treat the news time as local, convert it to UTC and
                        // measure against the UTC clock, using the same hour, minute and second
                        // format as above.
                        DateTime utcNew = TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(easy[6]));
                        TimeSpan timeDiff = DateTime.UtcNow - utcNew;
                        m_newseventtime = ((timeDiff.Hours > 0) ? timeDiff.Hours + "h " : "") +
                        ((timeDiff.Minutes > 0) ? timeDiff.Minutes + "m " : "") +
                       ((timeDiff.Hours == 0 && timeDiff.Minutes == 0 && timeDiff.Seconds > 0) ? timeDiff.Seconds + "s" : "");
                    }
                }
                else
                    m_newseventtime = "";

                // Wraps index 23 in parentheses after the age, e.g. "24m " and "X" give "24m (X)".
                // The news string stays null when index 23 is empty.
                if (easy[23].Length > 0)
                    m_newsString = m_newseventtime + "(" + easy[23] + ")";
                // A positive count at index 28 is appended in parentheses, e.g. "24m (X)(3)". If
                // the news string is still null, concatenation treats it as empty and gives "(3)".
                // int.Parse throws on non-numeric text here.
                if (easy.Length >= 29)
                {
                    if (int.Parse(easy[28]) > 0)
                        m_newsString = m_newsString + "(" + easy[28] + ")";
                }
                m_consecutive = easy[7];
                m_weekhigh52 = Convert.ToDouble(easy[8]);
                m_weeklow52 = Convert.ToDouble(easy[9]);
                m_oneminrange = Convert.ToDouble(easy[10]);
                m_fiveminrange = Convert.ToDouble(easy[11]);
                m_tenminrange = Convert.ToDouble(easy[12]);
                m_dayrange = Convert.ToDouble(easy[13]);
                m_beta = Convert.ToDouble(easy[14]);
                m_netchange = Convert.ToDouble(easy[15]);
                m_preclose = Convert.ToDouble(easy[16]);
                // TryParse leaves the imbalance at 0 on bad text instead of throwing, unlike the
                // fields around it.
                int.TryParse(easy[17],out m_imbalance);
                m_p15lasttrade = Convert.ToDouble(easy[18]);
                m_p30lasttrade = Convert.ToDouble(easy[19]);
                m_p60lasttrade = Convert.ToDouble(easy[20]);
                m_popen = Convert.ToDouble(easy[21]);
                m_pclose = Convert.ToDouble(easy[22]);
                
                // volume/adv data
                double ADV = Convert.ToDouble(easy[24]);
                // Volume over average daily volume as a double, e.g. 150000 / 50000 = 3; the
                // multiple stays 0 when ADV is zero or negative.
                if (ADV > 0) m_ADVMultiple = m_volume / ADV;
                // bid/ask
                this.m_BidGTClose = Convert.ToDouble(easy[25]);
                this.m_AskLTClose = Convert.ToDouble(easy[26]);
                this.m_OneMinVolMult = Convert.ToDouble(easy[27]);

                // Indices 30 to 34 are read only when all five exist; otherwise these fields stay
                // 0.
                if (easy.Length >= 35) // pre post fields
                {
                    this.m_prepostnetchange = Convert.ToDouble(easy[30]);
                    this.m_prepostpctchange = Convert.ToDouble(easy[31]);
                    this.m_preposthigh = Convert.ToDouble(easy[32]);
                    this.m_prepostlow = Convert.ToDouble(easy[33]);
                    this.m_prepostvolume = Convert.ToDouble(easy[34]);
                }
                // advanced data
                if (easy.Length >= 47) // advanced stock metric fields
                {
                    // Reached only with 47 or more elements. The day counts go through
                    // Convert.ToInt32, so those positions must hold whole numbers.
                    this.m_50dayaveragevolume = Convert.ToDouble(easy[35]);
                    this.m_pace = Convert.ToDouble(easy[36]);
                    this.m_dayssince52wkhigh = Convert.ToInt32(easy[37]);
                    this.m_dayssince52wklow = Convert.ToInt32(easy[38]);
                    this.m_pctawayfrom52wkhigh = Convert.ToDouble(easy[39]);
                    this.m_pctawayfrom52wklow = Convert.ToDouble(easy[40]);
                    this.m_dayssincelastcloseabove50dayma = Convert.ToInt32(easy[41]);
                    this.m_dayssincelastclosebelow50dayma = Convert.ToInt32(easy[42]);
                    this.m_centsawayfrom50dayma = Convert.ToDouble(easy[43]);
                    this.m_dayssincelastcloseabove200dayma = Convert.ToInt32(easy[44]);
                    this.m_dayssincelastclosebelow200dayma = Convert.ToInt32(easy[45]);
                    this.m_centsawayfrom200dayma = Convert.ToDouble(easy[46]);
                }
            }
        }
        /// <summary>
        /// Sets only the listed basic columns. The news string, m_pctchange, the ADV multiple, the
        /// bid/ask fields and the pre/post and advanced fields keep their defaults. This and Update
        /// are the only places that set m_state.
        /// </summary>
        public FilterData(string state, string symbol, double high, double low,
            double rtvratio, double lastprice, int volume, string newseventtime,
            string consecutive, double weekhigh52, double weeklow52,
            double oneminrange, double fiveminrange, double tenminrange, double dayrange,
            double beta, double netchange, double preclose, int imbalance,
            double p15lasttrade, double p30lasttrade, double p60lasttrade, double popen, double pclose)
        {
            m_state = state;
            m_symbol = symbol;
            m_high = high;
            m_low = low;
            m_rtvratio = rtvratio;
            m_lastprice = lastprice;
            m_volume = volume;
            m_newseventtime = newseventtime;
            m_consecutive = consecutive;
            m_weekhigh52 = weekhigh52;
            m_weeklow52 = weeklow52;
            m_oneminrange = oneminrange;
            m_fiveminrange = fiveminrange;
            m_tenminrange = tenminrange;
            m_dayrange = dayrange;
            m_beta = beta;
            m_netchange = netchange;
            m_preclose = preclose;
            m_imbalance = imbalance;
            m_p15lasttrade = p15lasttrade;
            m_p30lasttrade = p30lasttrade;
            m_p60lasttrade = p60lasttrade;
            m_popen = popen;
            m_pclose = pclose;
        }

        /// <summary>
        /// CompareTo and Equals look only at the symbol, so a row built this way equals any full
        /// row with the same symbol.
        /// </summary>
        public FilterData(string symbol)
        {
            m_symbol = symbol;
        }

        /// <summary>
        /// Message types not handled by the switch leave every field at its default, including a
        /// null symbol and ClearForm false.
        /// </summary>
        public FilterData(FilterMsg msg)
        {
            switch (msg.TYPE)
            {


                case FilterMsg.FilterType.QUITFILTER:
                    ClearForm = true;
                    break;

                case FilterMsg.FilterType.VALUE:
                    m_symbol = msg.ValueFilter.Symbol;
                    m_high = msg.ValueFilter.High;
                    m_low = msg.ValueFilter.Low;
                    // The ratio is rounded to three decimals, e.g. 1.23456 becomes 1.235.
                    m_rtvratio = Math.Round(msg.ValueFilter.RealTimeVolumeRatio, 3);
                    m_lastprice = msg.ValueFilter.Price;
                    m_volume = (int)msg.ValueFilter.Volume;
                    m_newseventtime = msg.ValueFilter.LastNewsTime;
                    m_newsString = msg.ValueFilter.NewsString;
                    m_consecutive = msg.ValueFilter.Consecutive.ToString();
                    m_weekhigh52 = msg.ValueFilter.Week52High;
                    m_weeklow52 = msg.ValueFilter.Week52Low;
                    m_oneminrange = msg.ValueFilter.Range1Minute;
                    m_fiveminrange = msg.ValueFilter.Range5Minute;
                    m_tenminrange = msg.ValueFilter.Range10Minute;
                    // The day range is derived as high minus low rather than read, e.g. 52.4 -
                    // 50.1 = 2.3.
                    m_dayrange = msg.ValueFilter.High - msg.ValueFilter.Low;
                    m_beta = msg.ValueFilter.Beta;
                    m_netchange = msg.ValueFilter.Change;
                    m_p15lasttrade = msg.ValueFilter.Percent15Minute;
                    m_p30lasttrade = msg.ValueFilter.Percent30Minute;
                    m_p60lasttrade = msg.ValueFilter.Percent60Miute;
                    m_popen = msg.ValueFilter.PercentOpen;
                    // Storing the percent change here lets m_PercentChange use it directly,
                    // because m_preclose is never set on this path.
                    m_pctchange = msg.ValueFilter.PercentChange;
                    // new advanced fields
                    m_ADVMultiple = msg.ValueFilter.ADV > 0 ? (double)m_volume / (double)msg.ValueFilter.ADV : 0; // check for 0 division
                    m_BidGTClose = msg.ValueFilter.BidGTClose;
                    m_AskLTClose = msg.ValueFilter.AskLTClose;
                    m_OneMinVolMult = msg.ValueFilter.RelativeVolume;


                    break;
                // Only symbol, percent change, net change, price and volume are filled; all other
                // fields stay at their defaults.
                case FilterMsg.FilterType.GAINER:
                    m_symbol = msg.ValueGainer.Symbol;
                    m_pctchange = msg.ValueGainer.PercentChange;
                    m_netchange = msg.ValueGainer.Change;
                    m_lastprice = msg.ValueGainer.Price;
                    m_volume = (int)msg.ValueGainer.Volume;
                    break;
            }
        }


        #endregion
        #region Event Handling
        /// <summary>
        /// Backing delegate for PropertyChanged. The custom add and remove accessors are
        /// synchronized, so they lock on the instance while changing the subscription.
        /// </summary>
        event PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this._propertyChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this._propertyChanged -= value;
            }
        }
        // shortcut to fire propertychanged event
        void NotifyPropertyChanged(string name)
        {
            // An exception from any handler is swallowed, so it never reaches the caller, but
            // handlers after the failing one in the invocation list do not run.
            try
            {
                if (_propertyChanged != null)
                {
                    _propertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Change Access

        public bool isNewHigh()
        {
            return this.m_bNewHigh;
        }

        public bool isNewLow()
        {
            return this.m_bNewLow;
        }

        public double getLastTradeChange()
        {
            return this.m_lasttradechange;
        }
        #endregion
        #region Interface Implementation


        /// <summary>
        /// A null other returns -1, so this row sorts before null. The string comparison throws if
        /// this row's own symbol is null, as on clear rows.
        /// </summary>
        public int CompareTo(FilterData other)
        {
            if (other == null)
                return -1;
            return this.m_symbol.CompareTo(other.m_symbol);
        }

        /// <summary>
        /// Equality is symbol identity only, and Equals(null) is false because CompareTo returns
        /// -1.
        /// </summary>
        public bool Equals(FilterData other)
        {
            return (this.CompareTo(other) == 0);
        }
        #endregion
        #region IComparable Members

        /// <summary>
        /// An object that is not a FilterData becomes null through the as cast, giving -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            FilterData item = obj as FilterData;
            return this.CompareTo(item);
        }

        #endregion
        #region IUpdatable<FilterData> Members

        /// <summary>
        /// Copies the basic columns plus news string, m_pctchange, ADV multiple and bid/ask.
        /// Pre/post and advanced fields keep their old values.
        /// </summary>
        public void Update(FilterData newitem)
        {
            // Each field is assigned only when it differs, which ends in the same state as a plain
            // copy. m_symbol is copied too, so an update can change the sort key. m_OneMinVolMult,
            // m_FormID, ClearForm and the new-high/low flags keep their old values, and no
            // PropertyChanged is raised.
            if (m_state != newitem.m_state) m_state = newitem.m_state;
            if (m_symbol != newitem.m_symbol) m_symbol = newitem.m_symbol;
            if (m_high != newitem.m_high) m_high = newitem.m_high;
            if (m_low != newitem.m_low) m_low = newitem.m_low;
            if (m_rtvratio != newitem.m_rtvratio) m_rtvratio = newitem.m_rtvratio;
            if (m_lastprice != newitem.m_lastprice) m_lastprice = newitem.m_lastprice;
            if (m_volume != newitem.m_volume) m_volume = newitem.m_volume;
            if (m_newseventtime != newitem.m_newseventtime) m_newseventtime = newitem.m_newseventtime;
            if (m_consecutive != newitem.m_consecutive) m_consecutive = newitem.m_consecutive;
            if (m_weekhigh52 != newitem.m_weekhigh52) m_weekhigh52 = newitem.m_weekhigh52;
            if (m_weeklow52 != newitem.m_weeklow52) m_weeklow52 = newitem.m_weeklow52;
            if (m_oneminrange != newitem.m_oneminrange) m_oneminrange = newitem.m_oneminrange;
            if (m_fiveminrange != newitem.m_fiveminrange) m_fiveminrange = newitem.m_fiveminrange;
            if (m_tenminrange != newitem.m_tenminrange) m_tenminrange = newitem.m_tenminrange;
            if (m_dayrange != newitem.m_dayrange) m_dayrange = newitem.m_dayrange;
            if (m_beta != newitem.m_beta) m_beta = newitem.m_beta;
            if (m_netchange != newitem.m_netchange) m_netchange = newitem.m_netchange;
            if (m_preclose != newitem.m_preclose) m_preclose = newitem.m_preclose;
            if (m_imbalance != newitem.m_imbalance) m_imbalance = newitem.m_imbalance;
            if (m_p15lasttrade != newitem.m_p15lasttrade) m_p15lasttrade = newitem.m_p15lasttrade;
            if (m_p30lasttrade != newitem.m_p30lasttrade) m_p30lasttrade = newitem.m_p30lasttrade;
            if (m_p60lasttrade != newitem.m_p60lasttrade) m_p60lasttrade = newitem.m_p60lasttrade;
            if (m_popen != newitem.m_popen) m_popen = newitem.m_popen;
            if (m_pclose != newitem.m_pclose) m_pclose = newitem.m_pclose;
            if (m_pctchange != newitem.m_pctchange) m_pctchange = newitem.m_pctchange;
            if (m_newsString != newitem.m_newsString) m_newsString = newitem.m_newsString;
            if (m_ADVMultiple != newitem.m_ADVMultiple) m_ADVMultiple = newitem.m_ADVMultiple;
            if (m_BidGTClose != newitem.m_BidGTClose) m_BidGTClose = newitem.m_BidGTClose;
            if (m_AskLTClose != newitem.m_AskLTClose) m_AskLTClose = newitem.m_AskLTClose;
        }

        #endregion
    }
}
