/*
 * Describes one alert signal raised for a symbol. The constructor normalizes the trade time and
 * derives an up or down direction from the signal ID, while callers fill the many market fields
 * afterwards through properties or public fields. Several read-only properties derive percentages
 * from those prices and return 0 when the base price is not positive. The static GetSignalDesc
 * turns a signal code and its parameters into display text, using templates from
 * Public.SignalDescriptions, filling placeholders and choosing variants by code.
 */
using System;
using Zenronex;

namespace Zenronex
{
    public class SignalEntity
    {
        private string _tradeTime;
        private string _symbol;
        private string _desc;
        private int _count;
        private int _signalID;
        private int _groupID;
        private string _groupName = string.Empty;
        private string _direction;
        private double _histHighInterval;
        private double _histLowInterval;
        private double _lastPrice;
        private double _para2;
        private double _ask;
        private double _bid;
        private long _askSize;
        private long _bidSize;
        private long _volume;
        private double _adv;
        private double _atr;
        private int _consecutive;
        private double _high;
        private double _minuteVwap;
        private double _shortOfFloat;
        private double _trueRange;
        private double _range30Minute;
        private double _range60Minute;
        private double _range120Minute;

        private string _storyCodes = "";
        public int signalCross20Today = -1;
        public int signalCross50Today = -1;
        public int signalCross200Today = -1;

        public bool signalabove5min12MA = false;
        public bool signalabove5min21MA = false;
        public bool signalabove15min12MA = false;
        public bool signalabove15min21MA = false;

        public double SignalWeek52High = 0;
        public double SignalWeek52Low = 0;
        public double SignalRange1 = 0;
        public double SignalRange5 = 0;
        public double SignalRange10 = 0;
        private string _range = "";

        private double _low;
        private double _open;
        private double _yestHigh;
        private double _yestLow;

        public long signalPre1MinVolume = 0;
        public long signalPre5MinVolume = 0;

        public double signalSPYRange = 0;
        public double signalSPYRangePercent = 0;
        
        private double _preClose;
        private double _preLastClose;

        private double _netChange;
        private double _currentVolumeRatio = 0;
        private double _float = 0;
        private double _sharesOutstanding = 0;

        private double _realTimeVolumeRatio = 0;
        private double _relativeVolume = 0;
        private long _signalSeconds = 0;

        private int _consecutive5Count;
        private int _consecutive10Count;
        private int _consecutive30Count;

        /// <summary>
        /// Defaults to the local time at construction, formatted by ToLongTimeString in the current
        /// culture, until a caller sets LastNewsTime.
        /// </summary>
        private string _lastNewsTime = DateTime.Now.ToLongTimeString();
        private string _lastGapNewsTime = "";


        // NEWS specific properties go here

        public int NewsCount = 0;
        public double NewsSeconds = 0;
        public string NewsSource = "";
        public string NewsType = "";

        /// <summary>
        /// tradeTime must not be null, since Trim is called on it; GroupName keeps its empty
        /// default and every market field stays at zero until a caller sets it.
        /// </summary>
        public SignalEntity(string tradeTime, string symbol, string desc, int count,
           int signalID, int groupID)
        {
            tradeTime = tradeTime.Trim();
            int pos = tradeTime.IndexOf(' ');
            // Only a value that contains a space is shortened; without one, _tradeTime stays null.
            // Because the value is trimmed first, a space at index 0 cannot occur.
            if (pos > 0)
            {
                int pos2 = tradeTime.IndexOf(':');
                // Compares the first colon with the first space to tell which half holds the time.
                // Example: "09:31:05 AM" has its colon at 2, before the space at 8, so "09:31:05"
                // is kept. "X 09:31:05" has its colon after the space at 1, so the part after the
                // space is kept. With no colon, IndexOf gives -1 and the first half is kept.
                if (pos2 < pos)
                {
                    _tradeTime = tradeTime.Substring(0, pos);
                }
                else
                {
                    _tradeTime = tradeTime.Substring(pos + 1);
                }
            }
            _symbol = symbol;
            _desc = desc;
            _count = count;
            _signalID = signalID;
            // Direction is fixed here from the ID; assigning SignalID later does not recompute it,
            // so Direction must be set as well if the ID changes.
            _direction = GetDirection(_signalID);
            _groupID = groupID;
        }

        /// <summary>
        /// Returns "down" for every code listed in the switch and "up" for all others, including
        /// codes the application does not know. A new falling signal needs its own case added above
        /// the shared assignment.
        /// </summary>
        private string GetDirection(int signalCode)
        {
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
                case 165://New HIGH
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
                case 209://News

                case 211:
                case 213:
                case 215:
                case 217:
                case 219://1 day News
                case 230:
                case 233:
                case 236:
                case 238:// Local high based on Trade Intervals
                case 240://Local high based on Quotes
                case 242://Local high based on Trade Intervals 2
                case 244://Local high based on Quotes 2
                case 246://Local high based on Quotes3

                case 249: //Day high extrapolation 
                case 251://Intraday 52 week high broke
                //Local highest
                case 262:
                case 263:
                case 264:
                case 265:
                case 266:
                //Intraday Support Break
                case 342://Cross below Support 1
                case 343://Cross below Support 2


                case 431://Break a downward 5 bar Informative High 1
                case 433://Break a Downward 5 bar Informative High 2
                case 435://Bounce off a 75% match of 5 bar Informative High 
                case 438:
                case 440://Fast bounce off a 75% match of 5 bar Informative High 
                case 442://Double top formation
                case 444://Double Window formation
                case 446://Break of a 75% of 5 bar consensus High
                case 448://Break of a 50% of 5 bar consensus High
                //Configurable Alerts
                case 509://PM Newhigh day
                case 510://INT New High
                
                case 645://Double top reversal INdown
                case 647://DEsciding Triangle
                case 762://FlashFrontSide
                case 763://FlashFrontSidePrice
                case 764://FlashBackSide
                case 765://FlashBackSidePrice
                case 766://FlashBackSideUR
                
                case 783:
                case 786://Double BottomBounce
                case 788://Double top breakdown
                case 790://RangeReversalMM
                case 791://RangeReversalSell
                //New MM Mistakes
                case 859://ApphireBottom
                case 871://SupportUndercut
                case 889://2 - Bar Round Up
                case 891://3 - Bar Round Up
                case 893://4 - Bar Round Up
                case 895://5 - Bar Round Up
                case 897://6 - Bar Round Up
                case 899://7 - Bar Round Up 
                case 901://8 - Bar Round Up
                case 902://9 - Bar Round Up
				//Double Support
				case 921://2 - Bar Round Up
                case 923://3 - Bar Round Up
                case 925://4 - Bar Round Up
                case 927://5 - Bar Round Up
                case 929://6 - Bar Round Up
                    direction = "down";
                    break;
                default:
                    break;
            }
            return direction;
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public string TradeTime
        {
            get{ return _tradeTime; }
            set{ _tradeTime = value; }
        }

        public string Symbol
        {
            get{ return _symbol; }
            set{ _symbol = value; }
        }

        public string Description
        {
            get{ return _desc; }
            set{ _desc = value; }
        }

        public int SignalID
        {
            get{ return _signalID; }
            set{ _signalID = value; }
        }

        public int GroupID
        {
            get{ return _groupID; }
            set{ _groupID = value; }
        }

        public string GroupName
        {
            get{ return _groupName; }
            set{ _groupName = value; }
        }

        public string Direction
        {
            get{ return _direction; }
            set{ _direction = value; }
        }

        public double HistHighInterval
        {
            get{ return _histHighInterval; }
            set{ _histHighInterval = value; }
        }

        public double HistLowInterval
        {
            get{ return _histLowInterval; }
            set{ _histLowInterval = value; }
        }

        public double LastPrice
        {
            get{ return _lastPrice; }
            set{ _lastPrice = value; }
        }

        /// <summary>
        /// Value exposes the second signal parameter, stored in _para2.
        /// </summary>
        public double Value
        {
            get{ return _para2; }
            set{ _para2 = value; }
        }

        public double Ask
        {
            get{ return _ask; }
            set{ _ask = value; }
        }

        public double Bid
        {
            get{ return _bid; }
            set{ _bid = value; }
        }

        public long AskSize
        {
            get{ return _askSize; }
            set{ _askSize = value; }
        }

        public long BidSize
        {
            get{ return _bidSize; }
            set{ _bidSize = value; }
        }

        public long Volume
        {
            get{ return _volume; }
            set{ _volume = value; }
        }

        public double ADV
        {
            get{ return _adv; }
            set{ _adv = value; }
        }

        public double ATR
        {
            get { return _atr; }
            set { _atr = value; }
        }

        public int Consecutive
        {
            get{ return _consecutive; }
            set{ _consecutive = value; }
        }

        public double High
        {
            get{ return _high; }
            set{ _high = value; }
        }

        public double MinuteVwap
        {
            get{ return _minuteVwap; }
            set{ _minuteVwap = value; }
        }

        public double ShortOfFloat
        {
            get { return _shortOfFloat; }
            set { _shortOfFloat = value; }
        }

        public double TrueRange
        {
            get { return _trueRange; }
        }

        public double Range30Minute
        {
            get { return _range30Minute; }
            set { _range30Minute = value; }
        }

        /// <summary>
        /// Expresses the 30-minute range as a percent of the last price: a range of 0.5 at a last
        /// price of 25 gives 2. A last price of 0 or less gives 0 instead of dividing by it.
        /// Range60Percent and Range120Percent follow the same rule.
        /// </summary>
        public double Range30Percent
        {
            get 
            {
                if (_lastPrice > 0)
                {
                    return (_range30Minute / _lastPrice)*100;
                }
                else
                {
                    return 0;
                }
            }
        }

        public double Range60Minute
        {
            get { return _range60Minute; }
            set { _range60Minute = value; }
        }

        public double Range60Percent
        {
            get
            {
                if (_lastPrice > 0)
                {
                    return (_range60Minute / _lastPrice) * 100;
                }
                else
                {
                    return 0;
                }
            }
        }

        public string StoryCodes
        {
            get { return _storyCodes; }
            set { _storyCodes = value; }
        }

        public double Range120Minute
        {
            get { return _range120Minute; }
            set { _range120Minute = value; }
        }

        public double Range120Percent
        {
            get
            {
                if (_lastPrice > 0)
                {
                    return (_range120Minute / _lastPrice) * 100;
                }
                else
                {
                    return 0;
                }
            }
        }

        public double Low
        {
            get{ return _low; }
            set{ _low = value; }
        }

        public double Open
        {
            get{ return _open; }
            set{ _open = value; }
        }

        public double YestHigh
        {
            get{ return _yestHigh; }
            set{ _yestHigh = value; }
        }

        public double YestLow
        {
            get{ return _yestLow; }
            set{ _yestLow = value; }
        }

        public double PreClose
        {
            get{ return _preClose; }
            set{ _preClose = value; }
        }

        public double PreLastClose
        {
            get { return _preLastClose; }
            set { _preLastClose = value; }
        }

        public double NetChange
        {
            get{ return _netChange; }
            set{ _netChange = value; }
        }

        /// <summary>
        /// Percent move of the last price from the previous close: last 10.5 against close 10 gives
        /// 5. The value is negative below the close and 0 when PreClose is not positive.
        /// </summary>
        public double UpFromCloseP
        {
            get
            {
                double netChange = 0;
                if (this.PreClose > 0)
                {
                    netChange = (this.LastPrice - this.PreClose) * 1.0/ this.PreClose * 100;
                }
                return netChange;
            }
        }

        /// <summary>
        /// Same as UpFromCloseP with the sign flipped, so the same prices give -5; a positive value
        /// means the price is below the close.
        /// </summary>
        public double DownFromCloseP
        {
            get
            {
                double netChange = 0;
                if (this.PreClose > 0)
                {
                    netChange = (this.PreClose - this.LastPrice) * 1.0/ this.PreClose * 100;
                }
                return netChange;
            }
        }

        /// <summary>
        /// Opening gap as a percent of the previous close: open 10.2 over close 10 gives 2, and
        /// GapDownP gives -2 for the same prices.
        /// </summary>
        public double GapUpP
        {
            get
            {
                double netChange = 0;
                if (this.PreClose > 0)
                {
                    netChange = (this.Open - this.PreClose) * 1.0 / this.PreClose * 100;
                }
                return netChange;
            }
        }

        public double GapDownP
        {
            get
            {
                double netChange = 0;
                if (this.PreClose > 0)
                {
                    netChange = (this.PreClose - this.Open) * 1.0 / this.PreClose * 100;
                }
                return netChange;
            }
        }

        /// <summary>
        /// Measures the previous session's own change, PreClose against PreLastClose, not today's
        /// price: 11 against 10 gives 10, and DownFromPreCloseP gives -10.
        /// </summary>
        public double UpFromPreCloseP
        {
            get
            {
                double netChange = 0;
                if (this.PreLastClose > 0)
                {
                    netChange = (this.PreClose - this.PreLastClose) * 1.0 / this.PreLastClose * 100;
                }
                return netChange;
            }
        }

        public double DownFromPreCloseP
        {
            get
            {
                double netChange = 0;
                if (this.PreLastClose > 0)
                {
                    netChange = (this.PreLastClose - this.PreClose) * 1.0 / this.PreLastClose * 100;
                }
                return netChange;
            }
        }

        public double CurrentVolumeRatio
        {
            get{ return _currentVolumeRatio; }
            set{ _currentVolumeRatio = value; }
        }

        public double Float
        {
            get { return _float; }
            set { _float = value; }
        }

        public double SharesOutstanding
        {
            get { return _sharesOutstanding; }
            set { _sharesOutstanding = value; }
        }

        public string Range
        {
            get { return _range; }
            set { _range = value; }
        }

        public double RealTimeVolumeRatio
        {
            get { return _realTimeVolumeRatio; }
            set { _realTimeVolumeRatio = value; }
        }

        public double RelativeVolume
        {
            get { return _relativeVolume; }
            set { _relativeVolume = value; }
        }

        public long SignalSeconds
        {
            get { return _signalSeconds; }
            set { _signalSeconds = value; }
        }

        public int Consecutive5Count
        {
            get { return _consecutive5Count; }
            set { _consecutive5Count = value; }
        }

        public int Consecutive10Count
        {
            get { return _consecutive10Count; }
            set { _consecutive10Count = value; }
        }

        public int Consecutive30Count
        {
            get { return _consecutive30Count; }
            set { _consecutive30Count = value; }
        }

        public string LastNewsTime
        {
            get { return _lastNewsTime; }
            set { _lastNewsTime = value; }
        }

        public string LastGapNewsTime
        {
            get { return _lastGapNewsTime; }
            set { _lastGapNewsTime = value; }
        }

        public static string GetSignalDesc(int SignalCode, string signalParam, string extendParam1, string extendParam2, string extendParam3)
        {
            string sigDesc = null, finalDesc = null;
            // The lookup is checked first, so an unknown code never reaches the numeric parsing;
            // code 7 with "1.5" returns "7: 1.5".
            if (!Public.SignalDescriptions.ContainsKey(SignalCode))
            {
                return SignalCode.ToString() + ": " + signalParam;
            }

            sigDesc = Public.SignalDescriptions[SignalCode].ToString();
            string param2 = null;
            // Adds a leading zero for values strictly between 0 and 1, so ".5" is shown as "0.5";
            // every value in that range gets the prefix, whatever its text.
            if ((Convert.ToDouble(signalParam) < 1) & (Convert.ToDouble(signalParam) > 0))
            {
                param2 = "0" + signalParam.ToString();
            }
            else
            {
                param2 = signalParam.ToString();
            }
            int pos = 0;
            pos = sigDesc.IndexOf("{0}");
            // A template counts as having a placeholder only when "{0}" appears after its first
            // character. If it sits at index 0 or is absent, the template is used as it is and {1}
            // is never filled.
            if (pos >= 1)
            {
                // Positive values are substituted as formatted above; exactly -1 is rendered as 60
                // rather than as itself.
                if (Convert.ToDouble(signalParam) > 0)
                {
                    finalDesc = sigDesc.Replace("{0}", param2);
                }
                else if (Convert.ToDouble(signalParam) == -1)
                {
                    finalDesc = sigDesc.Replace("{0}", "60");
                }
                else
                {
                    // For 0 and for negatives other than -1, a template that mentions "Day" loses
                    // its "{0} Day" phrase: "New {0} Day High" becomes "New  High", with two
                    // spaces. If the phrase is not literally "{0} Day", the {0} stays in the text.
                    // Templates without "Day" still get the raw value.
                    int pos2 = 0;
                    pos2 = sigDesc.IndexOf("Day");
                    if (pos2 >= 1)
                    {
                        finalDesc = sigDesc.Replace("{0} Day", "");
                    }
                    else
                    {
                        finalDesc = sigDesc.Replace("{0}", param2);
                    }
                }

                // For the second placeholder, codes 1, 45 to 47 and 340 to 343 take extendParam1,
                // and codes 2 and 48 to 50 take extendParam2. For every other code, any {1} stays
                // in the text. The single & and | evaluate every operand but give the same result
                // as && and ||.
                if (SignalCode == 1 | (SignalCode >= 45 & SignalCode <= 47) | SignalCode == 340 | SignalCode == 341 | SignalCode == 342 | SignalCode == 343  )
                {
                    finalDesc = finalDesc.Replace("{1}", extendParam1.ToString());
                }
                //Flip
                else if (SignalCode == 2 | (SignalCode >= 48 & SignalCode <= 50))
                {
                    finalDesc = finalDesc.Replace("{1}", extendParam2.ToString());
                }
            }
            else
            {
                finalDesc = sigDesc;
            }

            switch (SignalCode)
            {
                case 88:
                case 89:
                case 120:
                case 121:
                    // Templates for these codes hold two variants separated by ';'. From 13:00
                    // local time (Hour above 12) the part before ';' is shown, and earlier the
                    // part after it. If ';' sits at index 0 or 1, or is missing, the text stays
                    // whole.
                    pos = finalDesc.IndexOf(";");
                    if (pos > 1)
                    {
                        if (DateTime.Now.Hour > 12)
                        {
                            finalDesc = finalDesc.Substring(0, pos);
                        }
                        else
                        {
                            finalDesc = finalDesc.Substring(pos + 1);
                        }
                    }
                    break;
                //Local High
                case 796:
                    {
                        int hasFake = 0;
                        int vwapSig = 0;
                        double fakePrice = 0;
                        double curPrice = 0;
                        fakePrice = System.Convert.ToDouble(extendParam2);
                        curPrice = System.Convert.ToDouble(extendParam3);
                        vwapSig = System.Convert.ToInt32(extendParam1);
                        // Discards the text built above and picks a second template keyed by 20000
                        // plus the number in extendParam1, so "3" selects 20003; all three extend
                        // parameters must be numeric.
                        hasFake = 20000 + vwapSig;
                        finalDesc = Public.SignalDescriptions[hasFake].ToString();
                        // Fills the template with the current price and its absolute distance to
                        // the extendParam2 price, both in ##,##0.00 form: 12.5 and 12.3 give
                        // "12.50" and "0.20".
                        finalDesc = String.Format(finalDesc, curPrice.ToString("##,##0.00"), (Math.Abs(curPrice - fakePrice)).ToString("##,##0.00"));
                    }
                    break;

                default:
                    break;
            }
            return finalDesc;
        }

    }
}
