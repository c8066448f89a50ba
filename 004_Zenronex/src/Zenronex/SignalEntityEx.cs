/*
 * Holds one trading signal for a symbol as a flat row of text, counters and prices. It is built
 * either from raw strings or from a SignalMsg.Signal message. Both constructors set the display
 * fields and take the direction from GetDirection. For news signals they also read an
 * '&'-separated key=value news string, keep the earliest time per source group, write each as
 * elapsed Sec or Min before the trade, and may clear DisplayTag based on ZenronexUser permissions.
 * GetSignalDesc fills a description template from Public.SignalDescriptions. Market figures are
 * assigned after construction, and the percent getters derive from them, two of them caching on
 * first read.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenronex.Data;
using System.Xml.Serialization;
using ZenroNex.Data.Messages;
namespace Zenronex
{
    /// <summary>
    /// Mutable holder with no locking or validation. Callers assign prices, volumes and the public
    /// fields after construction. Read derived getters such as PercentChange and PrePostRange only
    /// once their inputs are set, because both store their first usable result.
    /// </summary>
    public class SignalEntityEx
    {
        #region Fields
        /// <summary>
        /// Stays null until a caller assigns Icon; neither constructor sets it.
        /// </summary>
        private Bitmap _icon = null;
        /// <summary>
        /// Elapsed-time text for the earliest press-wire item, such as "45 Sec" or "3 Min". It
        /// stays empty when no such item was parsed; the other source fields below follow the same
        /// format.
        /// </summary>
        private string _pressWires=string.Empty;
        /// <summary>
        /// Filled only from the "BZ" key; unlike its sibling source fields, neither constructor
        /// resets it before parsing.
        /// </summary>
        private string _benzinga = string.Empty;
        /// <summary>
        /// Starts true; the constructors can only turn it false, or set it true again in the
        /// no-permissions branch.
        /// </summary>
        private bool _displayTag = true;
        private string _secFilings = string.Empty;
        private string _fly = string.Empty;
        private string _briefing = string.Empty;
        private string _street = string.Empty;
        /// <summary>
        /// Receives the raw value of a "TAG" pair. If the news string holds several, the last one
        /// read wins.
        /// </summary>
        private string _newsTag = "";
        /// <summary>
        /// Copied unparsed from the news1MVM argument or from the message's Para_4.
        /// </summary>
        private string _news1MVM = string.Empty;
        private int _formID = 0;
        private int _count = 0;
        /// <summary>
        /// Keeps its empty default when the raw time text has no space and also fails
        /// DateTime.TryParse.
        /// </summary>
        private string _tradeTime = string.Empty;
        private string _symbol = string.Empty;
        private string _desc = string.Empty;
        private int _signalID = 0;
        private int _groupID = 0;
        private string _groupName = string.Empty;
        /// <summary>
        /// Default arrow, always replaced by a constructor. The raw-string constructor stores
        /// GetDirection's word "up" or "down"; the message constructor stores an arrow.
        /// </summary>
        private string _direction = "▲";
        private string _storyCodes = string.Empty;
        private double _histHighInterval = 0;
        private double _histLowInterval = 0;
        private double _lastPrice = 0;
        /// <summary>
        /// Exposed through the Value property; the message constructor stores signal.Value rounded
        /// to two decimals.
        /// </summary>
        private double _para2 = 0;
        private double _ask = 0;
        private double _bid = 0;
        private long _askSize = 0;
        private long _bidSize = 0;
        private long _volume = 0;
        private double _adv = 0;
        private double _atr = 0;
        private int _consecutive = 0;
        private double _high = 0;
        private double _minuteVwap = 0;
        private double _shortOfFloat = 0;
        private double _trueRange = 0;
        private double _range1Minute = 0;
        private double _range5Minute = 0;
        private double _range10Minute = 0;
        private double _range30Minute = 0;
        private double _range60Minute = 0;
        private double _range120Minute = 0;
        private double _low = 0;
        private double _open = 0;

        /// <summary>
        /// Public fields like these are never set by either constructor; callers write them
        /// directly.
        /// </summary>
        public bool signalabove5min12MA = false;
        public bool signalabove5min21MA = false;

        public bool signalabove15min12MA = false;

        public bool signalabove15min21MA = false;

        /// <summary>
        /// These feed SignalWeek52HighPercent and SignalWeek52LowPercent; leaving one at zero makes
        /// its getter return 0.
        /// </summary>
        public double SignalWeek52High = 0;
        public double SignalWeek52Low = 0;
        public double SignalRange1 = 0;
        public double SignalRange5 = 0;
        public double SignalRange10 = 0;

        public long signalPre5MinVolume = 0;
        public double signalSPYRange = 0;
        public double signalSPYRangePercent = 0;

        private double _signalWeek52LowPercent = 0;
        private double _signalWeek52HighPercent = 0;
        private double _highPercent = 0;
        private double _lowPercent = 0;
        public long signalPre1MinVolume = 0;
        private double _preClose = 0;
        private double _preLastClose = 0;
        private double _netChange = 0;
        private double _prePostNetChange = 0;
        private double _prePostPctChange = 0;
        private double _prePostHigh = 0;
        private double _prePostLow = 0;
        private long _prePostVolume = 0;
        private double _yestHigh = 0;
        private double _yestLow = 0;
        /// <summary>
        /// Backing cache for PercentChange, which has no setter. It is filled lazily on read from
        /// _netChange and _preClose.
        /// </summary>
        private double _pctChange = 0;
        private double _currentVolumeRatio = 0;
        private double _float = 0;
        private double _sharesOutstanding = 0;
        /// <summary>
        /// These three start at -1 rather than 0 and are only ever changed by callers.
        /// </summary>
        public int signalCross20Today = -1;
        public int signalCross50Today = -1;
        public int signalCross200Today = -1;
        /// <summary>
        /// Holds the range text taken from signal.Range in the message constructor.
        /// </summary>
        private string _range = string.Empty;
        /// <summary>
        /// Cache for PrePostRange; empty means the getter rebuilds it from the pre/post high and
        /// low.
        /// </summary>
        private string _prePostRange = string.Empty;
        private double _realTimeVolumeRatio = 0;
        private double _relativeVolume = 0;
        private long _signalSeconds = 0;
        /// <summary>
        /// Initialised with the local clock time as a long time string when the object is created.
        /// The message constructor overwrites it with signal.NewsString.
        /// </summary>
        private string _lastNewsTime = System.DateTime.Now.ToLongTimeString();
        private int _consecutive5Count = 0;
        private int _consecutive10Count = 0;
        private int _consecutive30Count = 0;
        private double _percentOfOpen = 0;
        /// <summary>
        /// News Count
        /// </summary>
        public int NewsCount = 0;
        /// <summary>
        /// NewsSeconds, NewsSource and NewsType are set only by callers.
        /// </summary>
        public double NewsSeconds = 0;
        private string _lastGapNewsTime = string.Empty;
        public string NewsSource = "";
        public string NewsType = "";
        #endregion

        #region Construct

        /// <summary>
        /// Builds a row from raw text. The time text is cut down to a time part, and identity
        /// fields are copied. When newsString contains '&amp;' pairs, per-source elapsed times and
        /// the display flag are derived from it.
        /// </summary>
        public SignalEntityEx(string tradeTime, string symbol, string desc, int count,
            int signalID, int groupID, string newsString, string news1MVM)
        {
            // Trimming first keeps a leading space from being taken as the date/time separator
            // below.
            tradeTime = tradeTime.Trim();
            // Example: "9:31:05 AM" has its space at index 7, so the split branch runs.
            int spaceIndex = tradeTime.IndexOf(' ');
            if (spaceIndex > 0)
            {
                int colonIndex = tradeTime.IndexOf(':');
                // If the first colon comes before the space, the time sits in front. In "9:31:05
                // AM" the colon is at 1 and the space at 7, so "9:31:05" is kept and the suffix
                // after the space is dropped. A text with no colon gives -1 and also takes this
                // branch.
                if (colonIndex < spaceIndex)
                {
                    _tradeTime = tradeTime.Substring(0, spaceIndex);
                }
                else
                {
                    // Otherwise the time follows the space. In "Mon 9:31:05" the space is at 3 and
                    // the colon at 5, so "9:31:05" is kept.
                    _tradeTime = tradeTime.Substring(spaceIndex + 1);
                }
            }
            else
            {
                DateTime dt;
                // With no space the whole text must parse as a date/time. On failure _tradeTime
                // keeps its empty default.
                if (DateTime.TryParse(tradeTime, out dt))
                {
                    // ToLongTimeString formats by the current culture, so the stored text differs
                    // between machines with different culture settings.
                    _tradeTime = dt.ToLongTimeString();
                }
            }
            
            _symbol = symbol;
            _desc = desc;
            _count = count;
            _signalID = signalID;
            // GetDirection returns the word "up" or "down"; this constructor stores that word
            // as-is in _direction.
            _direction = GetDirection(_signalID);
            _groupID = groupID;
            // Source fields are reset before parsing so a failed or absent news string leaves them
            // empty. _benzinga is not reset here.
            _pressWires = string.Empty;
            _secFilings = string.Empty;
            _briefing = string.Empty;
            _fly = string.Empty;
            _street = string.Empty;
            _newsTag= string.Empty; 
            // The whole news block runs inside a catch-all. A null newsString, or any exception
            // while parsing, leaves the fields set so far and continues to _news1MVM.
            try
            {
                // Parsing needs at least one '&'. A single "key=value" with no '&' is skipped
                // entirely, and the display flag keeps its default true.
                if (newsString.Length > 0 && newsString.IndexOf("&") > -1)
                {
                    Console.WriteLine("newsString: {0}|{1}", symbol, newsString);
                    DateTime tradeTimeDT;
                    // Parses the trimmed original text, not the cut-down _tradeTime. If it fails,
                    // tradeTimeDT is DateTime.MinValue and every elapsed time below is measured
                    // from that.
                    DateTime.TryParse(tradeTime, out tradeTimeDT);
                    // DateTime.MinValue marks "no time seen" for each source group, and the later
                    // checks depend on that marker.
                    DateTime pressWiresDateTime = DateTime.MinValue;
                    DateTime secFilingsDateTime = DateTime.MinValue;
                    DateTime flyDateTime = DateTime.MinValue;
                    DateTime briefingDateTime = DateTime.MinValue;
                    DateTime benzingaDateTime = DateTime.MinValue;
                    DateTime streetDateTime = DateTime.MinValue;

                    // Example input: "PR=9:30:00&BF=9:28:10&TAG=xyz" gives three pairs.
                    string[] Ses = newsString.Split('&');
                    foreach (string s in Ses)
                    {
                        string[] ss = s.Split('=');
                        // Items without '=' are skipped. Only the text between the first and
                        // second '=' is used as the value.
                        if (ss.Length > 1)
                        {
                            DateTime dt;
                            
                            // A value that does not parse leaves dt at DateTime.MinValue. For a
                            // date group that is the "unset" marker, so it either leaves the group
                            // unset or, through the earlier-than test, resets it to unset.
                            DateTime.TryParse(ss[1], out dt);
                            switch (ss[0])
                            {
                                // These seven keys all feed one press-wire slot, so the earliest
                                // time among any of them is kept.
                                case "PR":
                                case "BW":
                                case "MW":
                                case "PZ":
                                case "CN":
                                case "CC":
                                case "PW":
                                    {
                                        // Keeps the minimum. With PR=9:30:00 then BW=9:29:40, the
                                        // slot ends at 9:29:40. The first time seen is taken as
                                        // is, and later ones replace it only if earlier.
                                        if (pressWiresDateTime == DateTime.MinValue)
                                            pressWiresDateTime = dt;
                                        else
                                        {
                                            if (dt < pressWiresDateTime)
                                                pressWiresDateTime = dt;
                                        }
                                        break;
                                    }
                                // Briefing slot, same earliest-time rule.
                                case "BF":
                                    {
                                        if (briefingDateTime == DateTime.MinValue)
                                            briefingDateTime = dt;
                                        else
                                        {
                                            if (dt < briefingDateTime)
                                                briefingDateTime = dt;
                                        }
                                        break;
                                    }
                                // Filing slot, same earliest-time rule. Together with press wires
                                // it is the only slot that clears noValue below.
                                case "ED":
                                    {
                                        if (secFilingsDateTime == DateTime.MinValue)
                                            secFilingsDateTime = dt;
                                        else
                                        {
                                            if (dt < secFilingsDateTime)
                                                secFilingsDateTime = dt;
                                        }
                                        break;
                                    }
                                // Fly slot, same earliest-time rule.
                                case "FW":
                                    {
                                        if (flyDateTime == DateTime.MinValue)
                                            flyDateTime = dt;
                                        else
                                        {
                                            if (dt < flyDateTime)
                                                flyDateTime = dt;
                                        }
                                        break;
                                    }
                                // Street slot, same rule, written without the braces the other
                                // cases use.
                                case "SI":
                                    if (streetDateTime == DateTime.MinValue)
                                        streetDateTime = dt;
                                    else
                                    {
                                        if (dt < streetDateTime)
                                            streetDateTime = dt;
                                    }
                                    break;
                                // Benzinga slot, same earliest-time rule.
                                case "BZ":
                                    {
                                        if (benzingaDateTime == DateTime.MinValue)
                                            benzingaDateTime = dt;
                                        else
                                        {
                                            if (dt < benzingaDateTime)
                                                benzingaDateTime = dt;
                                        }
                                        break;
                                    }
                                case "TAG":
                                    {
                                        // Stores the raw tag text and does not parse it as a time.
                                        _newsTag = ss[1];
                                        break;
                                    }
                            }
                        }
                    }
                    // hasValueCount counts every slot that received a time. noValue is cleared
                    // only by the press-wire and filing slots.
                    int hasValueCount = 0;
                    bool noValue = true;
                    if (pressWiresDateTime != DateTime.MinValue)
                    {
                        hasValueCount++;
                        noValue = false;
                        // Elapsed time is trade time minus news time. Example: trade 10:05:30 and
                        // news 10:03:00 give 150 s and 2 min.
                        int iSecs = (int)((tradeTimeDT - pressWiresDateTime).TotalSeconds);
                        int iMins = (int)((tradeTimeDT - pressWiresDateTime).TotalMinutes);
                        // Above 60 s the text is whole minutes truncated toward zero, so 150 s
                        // gives "2 Min". Up to and including 60 s it shows seconds, so 60 gives
                        // "60 Sec". News later than the trade gives a negative "Sec" value.
                        _pressWires = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                    }
                    if (secFilingsDateTime != DateTime.MinValue)
                    {
                        hasValueCount++;
                        noValue = false;
                        int iSecs = (int)((tradeTimeDT - secFilingsDateTime).TotalSeconds);
                        int iMins = (int)((tradeTimeDT - secFilingsDateTime).TotalMinutes);
                        _secFilings = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                    }
                    if (flyDateTime != DateTime.MinValue)
                    {
                        hasValueCount++;
                        // Fly, briefing, Benzinga and street times increase the count but leave
                        // noValue true, so they can still lead into the permission check.
                        int iSecs = (int)((tradeTimeDT - flyDateTime).TotalSeconds);
                        int iMins = (int)((tradeTimeDT - flyDateTime).TotalMinutes);
                        _fly = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                    }
                    if (briefingDateTime != DateTime.MinValue)
                    {
                        hasValueCount++;
                        int iSecs = (int)((tradeTimeDT - briefingDateTime).TotalSeconds);
                        int iMins = (int)((tradeTimeDT - briefingDateTime).TotalMinutes);
                        _briefing = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                    }
                    if (benzingaDateTime != DateTime.MinValue)
                    {
                        hasValueCount++;
                        int iSecs = (int)((tradeTimeDT - benzingaDateTime).TotalSeconds);
                        int iMins = (int)((tradeTimeDT - benzingaDateTime).TotalMinutes);
                        _benzinga = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                    }
                    if (streetDateTime != DateTime.MinValue)
                    {
                        hasValueCount++;
                        int iSecs = (int)((tradeTimeDT - streetDateTime).TotalSeconds);
                        int iMins = (int)((tradeTimeDT - streetDateTime).TotalMinutes);
                        _street = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                    }
                    // Entered only when neither a press-wire nor a filing time was found.
                    if (noValue)
                    {
                        //根据用户权限设置是否显示
                        if (ZenronexUser.Instance.UserInfo.UserPerms == null)
                        {
                            // Inside this block both the filing and press-wire times are still
                            // MinValue, so this condition holds and the flag is set false.
                            if (secFilingsDateTime == DateTime.MinValue && pressWiresDateTime == DateTime.MinValue)
                                _displayTag = false;
                            else
                                _displayTag = true;
                        }
                        else if (hasValueCount < 2) //小于两个消息来源，那么就要要根据用户权限判断一下
                        {
                            // Tests run in order and the first match clears the flag. With zero
                            // sources none applies and the flag stays true. With exactly one
                            // source, the flag is cleared if the user lacks that source's
                            // permission.
                            if (flyDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.FlyOnTheWall))
                                _displayTag = false;
                            else if (briefingDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.Briefing))
                                _displayTag = false;
                            else if (benzingaDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.BenZinga))
                                _displayTag = false;
                            else if (streetDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.StreetInsider))
                                _displayTag = false;
                        }
                    }
                }
            }
            catch { }
            // Runs even after the catch above swallowed an exception, so news1MVM is always
            // stored.
            _news1MVM = news1MVM;
        }
        /// <summary>
        /// Builds the entity from a signal message
        /// </summary>
        /// <param name="signal"></param>
        public SignalEntityEx(ZenroNex.Data.Messages.SignalMsg.Signal signal)
        {
            // Builds a row from a decoded signal message. Ids 904 and 905 carry news data in
            // Para_3 and Para_4 and return early; every other id takes its net change from
            // signal.Change.
            _signalID = signal.Id;
            // TradeTime is already a DateTime here, so no text splitting is needed. The stored
            // text is culture-formatted.
            _tradeTime = signal.TradeTime.ToLongTimeString();
            _symbol = signal.Symbol;
            // Count is narrowed to int with an unchecked cast.
            _count = (int)signal.Count;
            // Maps GetDirection's word to an arrow: "up" becomes ▲ and anything else ▼.
            _direction = GetDirection(signal.Id)=="up"? "▲" : "▼";
            _relativeVolume = signal.RelativeVolume;
            _realTimeVolumeRatio = signal.RealTimeVolumeRatio;
            _range = signal.Range;
            // Value is rounded to two decimals for display. The description below still uses the
            // unrounded signal.Value text.
            _para2 = Math.Round(signal.Value,2);
            _signalSeconds = signal.Seconds;
            // This field receives the message's NewsString, not a clock time as its initial value
            // suggests.
            _lastNewsTime = signal.NewsString;
            _lastPrice = signal.Price;
            // Ids 740 and 741 reuse the description templates of ids 1 and 2. Example: 741 - 739 =
            // 2, which also selects the extendParam2 branch in GetSignalDesc.
            if (_signalID == 740 || _signalID == 741)
            { 
            // The value text is passed both as the main parameter and as extendParam1; the
            // remaining two parameters are "0".
            _desc = GetSignalDesc(_signalID - 739, signal.Value.ToString(), signal.Value.ToString(), "0", "0"); 
            }
            else
            {
                _desc = GetSignalDesc(_signalID, signal.Value.ToString(), signal.Value.ToString(), "0", "0"); 
            }
            if (signal.Id == 904 || signal.Id == 905)
            {
                // For these two ids the net change comes from Value instead of signal.Change,
                // because the method returns before the final assignment.
                _netChange = signal.Value;
                // All source fields except _benzinga are cleared before parsing, as in the
                // raw-string constructor.
                _pressWires = string.Empty;
                _secFilings = string.Empty;
                _briefing = string.Empty;
                _fly = string.Empty;
                _street = string.Empty;
                _newsTag = string.Empty;
                // Para_3 carries the same '&'-separated key=value news format the raw-string
                // constructor reads from newsString.
                string signalAllString = signal.Para_3;
                // Catch-all as in the other constructor: a null Para_3 or any parsing exception is
                // swallowed, and Para_4 is still copied afterwards.
                try
                {
                    if (signalAllString.Length > 0 && signalAllString.IndexOf("&") > -1)
                    {
                        // Uses the message's own DateTime, so elapsed times here never fall back
                        // to DateTime.MinValue the way a failed text parse can.
                        DateTime tradeTimeDT = signal.TradeTime;
                        DateTime pressWiresDateTime = DateTime.MinValue;
                        DateTime secFilingsDateTime = DateTime.MinValue;
                        DateTime flyDateTime = DateTime.MinValue;
                        DateTime briefingDateTime = DateTime.MinValue;
                        DateTime benzingaDateTime = DateTime.MinValue;
                        DateTime streetDateTime = DateTime.MinValue;

                        string[] Ses = signalAllString.Split('&');
                        foreach (string s in Ses)
                        {
                            string[] ss = s.Split('=');
                            if (ss.Length > 1)
                            {
                                DateTime dt;

                                // An unparsable value leaves dt at DateTime.MinValue, with the
                                // same effect on the slots as in the raw-string constructor.
                                DateTime.TryParse(ss[1], out dt);
                                switch (ss[0])
                                {
                                    // Same key groups and earliest-time rule as the raw-string
                                    // constructor; any change to one parser should be made in
                                    // both.
                                    case "PR":
                                    case "BW":
                                    case "MW":
                                    case "PZ":
                                    case "CN":
                                    case "CC":
                                    case "PW":
                                        {
                                            if (pressWiresDateTime == DateTime.MinValue)
                                                pressWiresDateTime = dt;
                                            else
                                            {
                                                if (dt < pressWiresDateTime)
                                                    pressWiresDateTime = dt;
                                            }
                                            break;
                                        }
                                    case "BF":
                                        {
                                            if (briefingDateTime == DateTime.MinValue)
                                                briefingDateTime = dt;
                                            else
                                            {
                                                if (dt < briefingDateTime)
                                                    briefingDateTime = dt;
                                            }
                                            break;
                                        }
                                    case "ED":
                                        {
                                            if (secFilingsDateTime == DateTime.MinValue)
                                                secFilingsDateTime = dt;
                                            else
                                            {
                                                if (dt < secFilingsDateTime)
                                                    secFilingsDateTime = dt;
                                            }
                                            break;
                                        }
                                    case "FW":
                                        {
                                            if (flyDateTime == DateTime.MinValue)
                                                flyDateTime = dt;
                                            else
                                            {
                                                if (dt < flyDateTime)
                                                    flyDateTime = dt;
                                            }
                                            break;
                                        }
                                    case "SI":
                                        if (streetDateTime == DateTime.MinValue)
                                            streetDateTime = dt;
                                        else
                                        {
                                            if (dt < streetDateTime)
                                                streetDateTime = dt;
                                        }
                                        break;
                                    case "BZ":
                                        {
                                            if (benzingaDateTime == DateTime.MinValue)
                                                benzingaDateTime = dt;
                                            else
                                            {
                                                if (dt < benzingaDateTime)
                                                    benzingaDateTime = dt;
                                            }
                                            break;
                                        }
                                    case "TAG":
                                        {
                                            _newsTag = ss[1];
                                            break;
                                        }
                                }
                            }
                        }
                        // Same counting and elapsed Sec/Min formatting as above, measured from the
                        // message's trade time.
                        int hasValueCount = 0;
                        bool noValue = true;
                        if (pressWiresDateTime != DateTime.MinValue)
                        {
                            hasValueCount++;
                            noValue = false;
                            int iSecs = (int)((tradeTimeDT - pressWiresDateTime).TotalSeconds);
                            int iMins = (int)((tradeTimeDT - pressWiresDateTime).TotalMinutes);
                            _pressWires = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                        }
                        if (secFilingsDateTime != DateTime.MinValue)
                        {
                            hasValueCount++;
                            noValue = false;
                            int iSecs = (int)((tradeTimeDT - secFilingsDateTime).TotalSeconds);
                            int iMins = (int)((tradeTimeDT - secFilingsDateTime).TotalMinutes);
                            _secFilings = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                        }
                        if (flyDateTime != DateTime.MinValue)
                        {
                            hasValueCount++;
                            int iSecs = (int)((tradeTimeDT - flyDateTime).TotalSeconds);
                            int iMins = (int)((tradeTimeDT - flyDateTime).TotalMinutes);
                            _fly = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                        }
                        if (briefingDateTime != DateTime.MinValue)
                        {
                            hasValueCount++;
                            int iSecs = (int)((tradeTimeDT - briefingDateTime).TotalSeconds);
                            int iMins = (int)((tradeTimeDT - briefingDateTime).TotalMinutes);
                            _briefing = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                        }
                        if (benzingaDateTime != DateTime.MinValue)
                        {
                            hasValueCount++;
                            int iSecs = (int)((tradeTimeDT - benzingaDateTime).TotalSeconds);
                            int iMins = (int)((tradeTimeDT - benzingaDateTime).TotalMinutes);
                            _benzinga = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                        }
                        if (streetDateTime != DateTime.MinValue)
                        {
                            hasValueCount++;
                            int iSecs = (int)((tradeTimeDT - streetDateTime).TotalSeconds);
                            int iMins = (int)((tradeTimeDT - streetDateTime).TotalMinutes);
                            _street = iSecs > 60 ? string.Format("{0} Min", iMins) : string.Format("{0} Sec", iSecs);
                        }
                        // Same display-flag logic: reached only without press-wire or filing
                        // times, so the no-permissions branch always clears the flag.
                        if (noValue)
                        {
                            //根据用户权限设置是否显示
                            if (ZenronexUser.Instance.UserInfo.UserPerms == null)
                            {
                                if (secFilingsDateTime == DateTime.MinValue && pressWiresDateTime == DateTime.MinValue)
                                    _displayTag = false;
                                else
                                    _displayTag = true;
                            }
                            else if (hasValueCount < 2) //小于两个消息来源，那么就要要根据用户权限判断一下
                            {
                                if (flyDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.FlyOnTheWall))
                                    _displayTag = false;
                                else if (briefingDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.Briefing))
                                    _displayTag = false;
                                else if (benzingaDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.BenZinga))
                                    _displayTag = false;
                                else if (streetDateTime != DateTime.MinValue && !ZenronexUser.Instance.UserInfo.UserPerms.Contains(UserPermissions.Perms.StreetInsider))
                                    _displayTag = false;
                            }
                        }
                    }
                }
                catch { }
                // Para_4 fills the same field as the news1MVM argument of the other constructor.
                _news1MVM = signal.Para_4;
                // Returning here skips the final assignment, so _netChange keeps the Value set
                // above.
                return;
            }
            // Non-news signals take their net change straight from the message.
            _netChange = signal.Change;
        }

        /// <summary>
        /// Maps a signal code to "up" or "down". The listed codes give "down" and every other code,
        /// including unknown ones, gives "up". Adding a code means adding a case to the list.
        /// </summary>
        private string GetDirection(int signalCode)
        {
            // "up" is the default for any code not listed below.
            string direction = "up";
            switch (signalCode)
            {
                case 2:
                case 4:
                case 6:
                case 9:
                case 10:
                case 12:
                case 14:
                case 16:
                case 18:
                case 20:
                case 22:
                case 24:
                case 26:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 41:
                case 43:
                case 66:
                case 67:
                case 68:
                case 69:
                case 70:
                case 73:
                case 75:
                case 80:
                case 81:
                case 83:
                case 84:
                case 86:
                case 89:
                case 115:
                case 116:
                case 118:
                case 121:
                case 144:
                case 151:
                case 155:
                case 157:
                case 159:
                case 161:
                case 163:
                case 165:
                case 169:
                case 182:
                case 183:
                case 184:
                case 185:
                case 190:
                case 191:
                case 192:
                case 193:
                case 194:
                case 195:
                case 196:
                case 204:
                case 205:
                case 209:
                case 211:
                case 213:
                case 215:
                case 217:
                case 219:
                case 230:
                case 233:
                case 236:
                case 238:
                case 240:
                case 242:
                case 244:
                case 246:
                case 249:
                case 251:
                case 262:
                case 263:
                case 264:
                case 265:
                case 266:
                case 342:
                case 343:
                case 431:
                case 433:
                case 435:
                case 438:
                case 440:
                case 442:
                case 444:
                case 446:
                case 448:
                case 509:
                case 510:
                case 645:
                case 647:
                case 741:
                case 742:
                case 745:
                case 746:
                case 762:
                case 763:
                case 764:
                case 765:
                case 766:
                case 783:
                case 786:
                case 788:
                case 790:
                case 791:
                case 859:
                case 871:
                case 889:
                case 891:
                case 893:
                case 895:
                case 897:
                case 899:
                case 901:
                case 902:
                case 905:
                case 921:
                case 923:
                case 925:
                case 927:
                case 929:
                    // Every case above falls through to here.
                    direction = "down";
                    break;
            }
            return direction;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Every property in this region except UpFromPreCloseP carries this attribute with
        /// DataTableConversion true and AllowDbNull false.
        /// </summary>
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public Bitmap Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string PressWires
        {
            get { return _pressWires; }
            set { _pressWires = value; }
        } 
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Benzinga
        {
            get { return _benzinga; }
            set { _benzinga = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public bool DisplayTag
        {
            get { return _displayTag; }
            set { _displayTag = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string SECFilings
        {
            get { return _secFilings; }
            set { _secFilings = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Fly
        {
            get { return _fly; }
            set { _fly = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Briefing
        {
            get { return _briefing; }
            set { _briefing = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Street
        {
            get { return _street; }
            set { _street = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string NewsTag
        {
            get { return _newsTag; }
            set { _newsTag = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string News1MVM
        {
            get { return _news1MVM; }
            set { _news1MVM = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string TradeTime
        {
            get { return _tradeTime; }
            set { _tradeTime = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int SignalID
        {
            get { return _signalID; }
            set { _signalID = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Direction
        {
            // Holds a word ("up"/"down") or an arrow (▲/▼) depending on which constructor built
            // the row.
            get { return _direction; }
            set { _direction = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double HistHighInterval
        {
            get { return _histHighInterval; }
            set { _histHighInterval = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double HistLowInterval
        {
            get { return _histLowInterval; }
            set { _histLowInterval = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double LastPrice
        {
            get { return _lastPrice; }
            set { _lastPrice = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Value
        {
            // Backed by _para2; the message constructor rounds it to two decimals.
            get { return _para2; }
            set { _para2 = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Ask
        {
            get { return _ask; }
            set { _ask = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Bid
        {
            get { return _bid; }
            set { _bid = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public long AskSize
        {
            get { return _askSize; }
            set { _askSize = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public long BidSize
        {
            get { return _bidSize; }
            set { _bidSize = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public long Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double ADV
        {
            get { return _adv; }
            set { _adv = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double ATR
        {
            get { return _atr; }
            set { _atr = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int Consecutive
        {
            get { return _consecutive; }
            set { _consecutive = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double High
        {
            get { return _high; }
            set { _high = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double MinuteVwap
        {
            get { return _minuteVwap; }
            set { _minuteVwap = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double ShortOfFloat
        {
            get { return _shortOfFloat; }
            set { _shortOfFloat = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double TrueRange
        {
            // Largest of High minus Low, High minus PreClose and PreClose minus Low. The two
            // PreClose terms are skipped when PreClose is not positive. Example: High 10.5, Low
            // 10.0, PreClose 9.8 give 0.5, 0.7 and -0.2, so 0.7. It is always computed on read,
            // never stored.
            get
            {
                double trueRange = 0;
                double offsetRange = 0;
                trueRange = High - Low;
                if (PreClose > 0)
                {
                    offsetRange = High - PreClose;
                    if (trueRange < offsetRange)
                        trueRange = offsetRange;
                    offsetRange = PreClose - Low;
                    if (trueRange < offsetRange)
                        trueRange = offsetRange;
                }
                return trueRange;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range1Minute
        {
            get { return _range1Minute; }
            set { _range1Minute = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range1Percent
        {
            get
            {
                // Range as a percent of the last price, and 0 when there is no positive price.
                // Example: range 0.25 at price 50 gives 0.5. The 5, 10, 30, 60 and 120 minute
                // versions below follow the same formula.
                if (_lastPrice > 0)
                    return _range1Minute / _lastPrice * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range5Minute
        {
            get { return _range5Minute; }
            set { _range5Minute = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range5Percent
        {
            get
            {
                if (_lastPrice > 0)
                    return _range5Minute / _lastPrice * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range10Minute
        {
            get { return _range10Minute; }
            set { _range10Minute = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range10Percent
        {
            get
            {
                if (_lastPrice > 0)
                    return _range10Minute / _lastPrice * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range30Minute
        {
            get { return _range30Minute; }
            set { _range30Minute = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range30Percent
        {
            get
            {
                if (_lastPrice > 0)
                    return _range30Minute / _lastPrice * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range60Minute
        {
            get { return _range60Minute; }
            set { _range60Minute = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range60Percent
        {
            get
            {
                if (_lastPrice > 0)
                    return _range60Minute / _lastPrice * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string StoryCodes
        {
            get { return _storyCodes; }
            set { _storyCodes = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range120Minute
        {
            get { return _range120Minute; }
            set { _range120Minute = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Range120Percent
        {
            get
            {
                if (_lastPrice > 0)
                    return _range120Minute / _lastPrice * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Low
        {
            get { return _low; }
            set { _low = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Open
        {
            get { return _open; }
            set { _open = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double SignalWeek52LowPercent
        {
            get
            {
                // Absolute distance from the 52-week low as a percent of that low. Example: low 20
                // and last 25 give 25. It is 0 when the low is not positive.
                if (SignalWeek52Low > 0)
                    return Math.Abs(_lastPrice - SignalWeek52Low) / SignalWeek52Low * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double SignalWeek52HighPercent
        {
            get
            {
                // Absolute distance below the 52-week high as a percent of the high. Example: high
                // 50 and last 40 give 20. It is 0 when the high is not positive.
                if (SignalWeek52High >0)
                    return Math.Abs(SignalWeek52High - _lastPrice) / SignalWeek52High * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double HighPercent
        {
            get
            {
                // Same form against the day high. It is never negative because of Math.Abs, so a
                // price above the high still gives a positive figure.
                if (_high > 0)
                    return Math.Abs(_high - _lastPrice) / _high * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double LowPercent
        {
            get
            {
                // Absolute distance from the day low as a percent of the low, and 0 when the low
                // is not positive.
                if (_low > 0)
                    return Math.Abs(_lastPrice - _low) / _low * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public long SignalPre1MinVolume
        {
            // Wraps the public field signalPre1MinVolume; both names reach the same value.
            get { return signalPre1MinVolume; }
            set { signalPre1MinVolume = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PreClose
        {
            get { return _preClose; }
            set { _preClose = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PreLastClose
        {
            get { return _preLastClose; }
            set { _preLastClose = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double NetChange
        {
            get { return _netChange; }
            set { _netChange = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PrePostNetChange
        {
            get { return _prePostNetChange; }
            set { _prePostNetChange = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PrePostPctChange
        {
            get { return _prePostPctChange; }
            set { _prePostPctChange = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PrePostHigh
        {
            get { return _prePostHigh; }
            set { _prePostHigh = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PrePostLow
        {
            get { return _prePostLow; }
            set { _prePostLow = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public long PrePostVolume
        {
            get { return _prePostVolume; }
            set { _prePostVolume = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double YestHigh
        {
            get { return _yestHigh; }
            set { _yestHigh = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double YestLow
        {
            get { return _yestLow; }
            set { _yestLow = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PercentChange
        {
            get 
            {
                // Computed lazily and stored. Example: net change 1.5 and PreClose 30 give 5,
                // which is kept. A zero or negative result stays at or below zero, so it is
                // recomputed on every read and follows later changes. A positive one is frozen
                // even if NetChange or PreClose change later.
                if (_pctChange <= 0 && _preClose > 0)
                {
                    _pctChange = _netChange / _preClose * 100;
                }
                return _pctChange; 
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double UpFromCloseP
        {
            get
            {
                double percnet = 0;
                if (PreClose > 0)
                {
                    // Signed move from the previous close in percent. Example: PreClose 20 and
                    // last 21 give 5. The result is 0 when PreClose is not positive.
                    percnet = ((LastPrice - PreClose) * 1.0 / PreClose) * 100;
                }

                return percnet;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double DownFromCloseP
        {
            get
            {
                double percnet = 0;
                if (PreClose > 0)
                {
                    // Mirror of UpFromCloseP with the sign reversed, so a fall from 20 to 19 gives
                    // 5.
                    percnet = ((PreClose - LastPrice) * 1.0 / PreClose) * 100;
                }

                return percnet;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double GapUpP
        {
            get
            {
                double percnet = 0;
                if (PreClose > 0)
                {
                    // Opening gap against the previous close. Example: Open 10.4 over PreClose 10
                    // gives 4. The result is negative for a gap down.
                    percnet = ((Open - PreClose) * 1.0 / PreClose) * 100;
                }

                return percnet;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double GapUpHighP
        {
            get
            {
                double percnet = 0;
                if (YestHigh > 0)
                {
                    // Gap measured against yesterday's high instead of the close, and 0 when
                    // YestHigh is not positive.
                    percnet = ((Open - YestHigh) * 1.0 / YestHigh) * 100;
                }

                return percnet;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double GapDownP
        {
            get
            {
                double percnet = 0;
                if (PreClose > 0)
                {
                    // Mirror of GapUpP, so an open of 9.5 under a close of 10 gives 5.
                    percnet = ((PreClose - Open) * 1.0 / PreClose) * 100;
                }

                return percnet;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double GapDownLowP
        {
            get
            {
                double percnet = 0;
                if (YestLow > 0)
                {
                    // Gap below yesterday's low in percent, and 0 when YestLow is not positive.
                    percnet = ((YestLow - Open) * 1.0 / YestLow) * 100;
                }

                return percnet;
            }
        }
        /// <summary>
        /// Carries no ConversionAttributeEx, unlike the properties around it.
        /// </summary>
        public double UpFromPreCloseP
        {
            get
            {
                double percnet = 0;
                if (PreLastClose > 0)
                {
                    // Change between the two stored closes, PreClose over PreLastClose. Example:
                    // 10 then 11 gives 10.
                    percnet = ((PreClose - PreLastClose) * 1.0 / PreLastClose) * 100;
                }

                return percnet;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double DownFromPreCloseP
        {
            get
            {
                double percnet = 0;
                if (PreLastClose > 0)
                {
                    // Mirror of UpFromPreCloseP, positive when PreClose is below PreLastClose.
                    percnet = ((PreLastClose - PreClose) * 1.0 / PreLastClose) * 100;
                }

                return percnet;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double CurrentVolumeRatio
        {
            get { return _currentVolumeRatio; }
            set { _currentVolumeRatio = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double Float
        {
            get { return _float; }
            set { _float = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double SharesOutstanding
        {
            get { return _sharesOutstanding; }
            set { _sharesOutstanding = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string Range
        {
            get { return _range; }
            set { _range = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string PrePostRange
        {
            get
            {
                // Built on first read from the pre/post high and low, for example 12.35/11.80.
                // Once built it is kept. Reading it before those two are set stores "0.00/0.00"
                // until the setter assigns a new value; assigning null or empty triggers a
                // rebuild.
                if (String.IsNullOrEmpty(_prePostRange))
                {
                    _prePostRange = String.Format("{0:0.00}/{1:0.00}",_prePostHigh,_prePostLow);
                }
                return _prePostRange;
            }
            set { _prePostRange = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double RealTimeVolumeRatio
        {
            get { return _realTimeVolumeRatio; }
            set { _realTimeVolumeRatio = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double RelativeVolume
        {
            get { return _relativeVolume; }
            set { _relativeVolume = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public long SignalSeconds
        {
            get { return _signalSeconds; }
            set { _signalSeconds = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int Consecutive5Count
        {
            get { return _consecutive5Count; }
            set { _consecutive5Count = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int Consecutive10Count
        {
            get { return _consecutive10Count; }
            set { _consecutive10Count = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public int Consecutive30Count
        {
            get { return _consecutive30Count; }
            set { _consecutive30Count = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string LastNewsTime
        {
            get { return _lastNewsTime; }
            set { _lastNewsTime = value; }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public double PercentOfOpen
        {
            get
            {
                // Absolute move from the open as a percent of the open, and 0 without a positive
                // open.
                if (_open > 0)
                    return Math.Abs(_lastPrice - _open) / _open * 100;
                else return 0;
            }
        }
        [ConversionAttributeEx(DataTableConversion = true, AllowDbNull = false)]
        public string LastGapNewsTime
        {
            get { return _lastGapNewsTime; }
            set { _lastGapNewsTime = value; }
        }
        #endregion
        #region FuncIons


        /// <summary>
        /// Builds display text for a signal code from a template in Public.SignalDescriptions.
        /// "{0}" is filled from signalParam and, for some codes, "{1}" from an extend parameter.
        /// Codes 88, 89, 120 and 121 choose half of the template by time of day. Code 796 uses a
        /// different template, chosen by extendParam1.
        /// </summary>
        public string GetSignalDesc(int SignalCode, string signalParam, string extendParam1, string extendParam2, string extendParam3)
        {
            string sResult = null;
            string newsTag = null;

            // Unknown codes fall back to "code: value", for example "999: 1.5", with no template
            // processing.
            if (Public.SignalDescriptions.ContainsKey(SignalCode) == false)
            {
                return SignalCode.ToString() + ": " + signalParam;
            }

            sResult = Public.SignalDescriptions[SignalCode].ToString();
            string sParam = null;
            // signalParam must convert to a double under the current culture or this throws; the
            // message constructor passes the value's own ToString text.
            if (Convert.ToDouble(signalParam) < 1 & Convert.ToDouble(signalParam) > 0)
            {
                // A value strictly between 0 and 1 gets a "0" prefix, so ".25" becomes "0.25".
                // Other values are used as given.
                sParam = "0" + signalParam.ToString();//处理0.反正*100为整数
            }
            else
            {
                sParam = signalParam.ToString();
            }

            int iPos = 0;
            iPos = sResult.IndexOf("{0}");
            // The placeholder must appear at index 1 or later. A template that begins with "{0}"
            // counts as having none and is returned unchanged.
            if (iPos >= 1)
            {
                // Positive values replace every "{0}" with the text prepared above.
                if (Convert.ToDouble(signalParam) > 0)
                {
                    newsTag = sResult.Replace("{0}", sParam);
                }
                else if (Convert.ToDouble(signalParam) == -1)
                {
                    // A value of exactly -1 is shown as "60".
                    newsTag = sResult.Replace("{0}", "60");
                }
                else
                {
                    // For zero or other negative values, a template containing "Day" past index 0
                    // loses every "{0} Day". Without "Day", the value text fills "{0}".
                    int iPos1 = 0;
                    iPos1 = sResult.IndexOf("Day");
                    if (iPos1 >= 1)
                    {
                        newsTag = sResult.Replace("{0} Day", "");
                    }
                    else
                    {
                        newsTag = sResult.Replace("{0}", sParam);
                    }
                }


                //某些信号需要两个参数
                if (SignalCode == 1 | (SignalCode >= 45 & SignalCode <= 47) | SignalCode == 340 | SignalCode == 341 | SignalCode == 342 | SignalCode == 343)
                {
                    // For this code set "{1}" is filled from extendParam1; for the next set from
                    // extendParam2. Other codes leave any "{1}" in place. Both conditions use
                    // non-short-circuit operators, so every comparison is evaluated.
                    newsTag = newsTag.Replace("{1}", extendParam1.ToString());
                }
                else if (SignalCode == 2 | (SignalCode >= 48 & SignalCode <= 50))
                {
                    newsTag = newsTag.Replace("{1}", extendParam2.ToString());
                }
            }
            else
            {
                // Templates without a usable "{0}" are returned as stored, with no "{1}"
                // replacement.
                newsTag = sResult;
            }
            // This post-processing runs on every template result, including ones with no
            // placeholders.
            switch (SignalCode)
            {
                case 88:
                case 89:
                case 120:
                case 121:
                    // These templates hold two variants split by ';'. The split applies only when
                    // the ';' is at index 2 or later.
                    iPos = newsTag.IndexOf(";");
                    if (iPos > 1)
                    {
                        // From 13:00 local time onward the text before ';' is used; before that,
                        // including 12:xx, the text after it is used.
                        if (DateTime.Now.Hour > 12)//切换到下午以后
                        {
                            newsTag = newsTag.Substring(0, iPos);
                        }
                        else
                        {
                            newsTag = newsTag.Substring(iPos + 1);
                        }
                    }
                    break;
                // Code 796 ignores the template built above and loads the one stored at 20000 plus
                // extendParam1.
                case 796:
                    int param1 = 0;
                    int SignalID = 0;
                    double d1 = 0;
                    double d2 = 0;
                    d1 = Convert.ToDouble(extendParam2);
                    d2 = Convert.ToDouble(extendParam3);
                    // extendParam1 must be whole-number text for Convert.ToInt32, and extendParam2
                    // and extendParam3 must be numeric.
                    param1 = Convert.ToInt32(extendParam1);
                    // Example: extendParam1 "3" selects key 20003.
                    SignalID = 20000 + param1;
                    newsTag = Public.SignalDescriptions[SignalID].ToString();
                    // Fills "{0}" with d2 and "{1}" with the absolute gap between d2 and d1, both
                    // grouped to two decimals. Example: d1 1000 and d2 1234.5 give "1,234.50" and
                    // "234.50".
                    newsTag = string.Format(newsTag, d2.ToString("##,##0.00"), Math.Abs(d2 - d1).ToString("##,##0.00"));
                    break;

            }
            // A template holding "{0}" with no special handling for its code comes back with the
            // value or "60" filled in.
            return newsTag;
        }
        #endregion
    }
}
