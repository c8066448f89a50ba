namespace Zenronex
{
    /// <summary>
    /// Constant variables used by Zenronex Server
    /// </summary>
    public partial class Consts
    {


        /// <summary>
        /// New 52 Week High News Alert
        /// </summary>
        public const int CMD_Signal_NewsAlertNewHigh = 904;

        /// <summary>
        /// New 52 Week Low News Alert
        /// </summary>
        public const int CMD_Signal_NewsAlertNewLow = 905;

        /// <summary>
        /// New high command
        /// </summary>
        public const short CMD_Signal_NewHigh = 1;

        /// <summary>
        /// New brazil high
        /// </summary>
        public const short CMD_Signal_NewBrazilHigh = 740;

        /// <summary>
        /// New low command
        /// </summary>
        public const short CMD_Signal_NewLow = 2;

        /// <summary>
        /// New brazil low
        /// </summary>
        public const short CMD_Signal_NewBrazilLow = 741;

        /// <summary>
        /// New pre market high
        /// </summary>
        public const short CMD_Signal_NewPreMarketHigh = 3;

        /// <summary>
        /// New pre market low
        /// </summary>
        public const short CMD_Signal_NewPreMarketLow = 4;

        /// <summary>
        /// New post market high
        /// </summary>
        public const short CMD_Signal_NewPostMarketHigh = 5;

        /// <summary>
        /// New post market low
        /// </summary>
        public const short CMD_Signal_NewPostMarketLow = 6;
        /// <summary>
        /// 75% rebound from the low of the day
        /// </summary>
        public const short CMD_Signal_75ReboundFromLow = 7;
        /// <summary>
        /// 25% rebound from the low of the day
        /// </summary>
        public const short CMD_Signal_25ReboundFromLow = 8;
        /// <summary>
        /// 75% reatrace from the high of the day
        /// </summary>
        public const short CMD_Signal_75RetraceFromHigh = 9;
        /// <summary>
        /// 25% retrace from the high of the day
        /// </summary>
        public const short CMD_Signal_25RetraceFromHigh = 10;
        /// <summary>
        /// Cross above open price
        /// </summary>
        public const short CMD_Signal_CrossAboveOpen = 11;
        /// <summary>
        /// Cross below open price
        /// </summary>
        public const short CMD_Signal_CrossBelowOpen = 12;
        /// <summary>
        /// Cross above 20 day moving average
        /// </summary>
        public const short CMD_Signal_CrossAbove20DayMA = 13;
        /// <summary>
        /// Cross below 20 day moving average
        /// </summary>
        public const short CMD_Signal_CrossBelow20DayMA = 14;
        /// <summary>
        /// Cross above 50 day moving average
        /// </summary>
        public const short CMD_Signal_CrossAbove50DayMA = 15;
        /// <summary>
        /// Cross below 50 day moving average
        /// </summary>
        public const short CMD_Signal_CrossBelow50DayMA = 16;
        /// <summary>
        /// New 5 minute high
        /// </summary>
        public const short CMD_Signal_New5MinuteHigh = 17;
        /// <summary>
        /// New 5 minute low
        /// </summary>
        public const short CMD_Signal_New5MinuteLow = 18;
        /// <summary>
        /// New 10 minute high
        /// </summary>
        public const short CMD_Signal_New10MinuteHigh = 19;
        /// <summary>
        /// New 10 minute low
        /// </summary>
        public const short CMD_Signal_New10MinuteLow = 20;
        /// <summary>
        /// New 15 minute high
        /// </summary>
        public const short CMD_Signal_15MinutesHigh = 21;
        /// <summary>
        /// New 15 minute low
        /// </summary>
        public const short CMD_Signal_15MinutesLow = 22;
        /// <summary>
        /// New 30 minute high
        /// </summary>
        public const short CMD_Signal_New30MinuteHigh = 23;
        /// <summary>
        /// New 30 minute low
        /// </summary>
        public const short CMD_Signal_New30MinuteLow = 24;
        /// <summary>
        /// New 60 minute high
        /// </summary>
        public const short CMD_Signal_New60MinuteHigh = 25;
        /// <summary>
        /// New 60 minute low
        /// </summary>
        public const short CMD_Signal_New60MinuteLow = 26;
        /// <summary>
        /// Volume is above 3 day average day at the same moment
        /// </summary>
        public const short CMD_Signal_VolumeAbove3DayAverage = 27;
        /// <summary>
        /// Volume is above 5 day average day at the same moment
        /// </summary>
        public const short CMD_Signal_VolumeAbove5DayAverage = 29;

        /// <summary>
        /// Approach the high within certain percentage of the high
        /// </summary>
        public const short CMD_Signal_ApproachingHighPercentage = 31;
        /// <summary>
        /// Approach 5 day high within certain percentage of the high
        /// </summary>
        public const short CMD_Signal_Approaching5DayHighPercentage = 32;
        /// <summary>
        /// Approach 60 day high within certain percentage of the high
        /// </summary>
        public const short CMD_Signal_Approaching60DayHighPercentage = 33;
        /// <summary>
        /// Approach the low within certain percentage of the low
        /// </summary>
        public const short CMD_Signal_ApproachingLowPercentage = 34;
        /// <summary>
        /// Approach 5 day low within certain percentage of the 5 day low
        /// </summary>
        public const short CMD_Signal_Approaching5DayLowPercentage = 35;
        /// <summary>
        /// Approach 60 day low within certain percentage of the 60 day low
        /// </summary>
        public const short CMD_Signal_Approaching60DayLowPercentage = 36;
        /// <summary>
        /// Approach the 20 day moving average from above within certain percentage of the average
        /// </summary>
        public const short CMD_Signal_Approaching20DaySMAFromAbovePercentage = 37;
        /// <summary>
        /// Approach the 50 day moving average from above within certain percentage of the average
        /// </summary>
        public const short CMD_Signal_Approaching50DaySMAFromAbovePercentage = 38;
        /// <summary>
        /// Approach the 20 day moving average from below within certain percentage of the average
        /// </summary>
        public const short CMD_Signal_Approaching20DaySMAFromBelowPercentage = 39;
        /// <summary>
        /// Approach the 50 day moving average from below within certain percentage of the average
        /// </summary>
        public const short CMD_Signal_Approaching50DaySMAFromBelowPercentage = 40;
        /// <summary>
        /// Approach the round number from above within certain percentage of the round number
        /// </summary>
        public const short CMD_Signal_ApproachingRoundNumberFromAbovePercentage = 41;
        /// <summary>
        /// Approach the round number from below within certain percentage of the round number
        /// </summary>
        public const short CMD_Signal_ApproachingRoundNumberFromBelowPercentage = 42;

        /// <summary>
        /// Approaching high within certain amount of cents
        /// </summary>
        public const short CMD_Signal_ApproachingHighDollar = 63;
        /// <summary>
        /// Approaching 5 day high within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching5DayHighDollar = 64;
        /// <summary>
        /// Approaching 60 day high within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching60DayHighDollar = 65;
        /// <summary>
        /// Approaching low within certain amount of cents
        /// </summary>
        public const short CMD_Signal_ApproachingLowDollar = 66;
        /// <summary>
        /// Approaching 5 day low within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching5DayLowDollar = 67;
        /// <summary>
        /// Approaching 60 day low within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching60DayLowDollar = 68;
        /// <summary>
        /// Approaching 20 day moving average from above within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching20DaySMAFromAboveDollar = 69;
        /// <summary>
        /// Approaching 50 day moving average from above within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching50DaySMAFromAboveDollar = 70;
        /// <summary>
        /// Approaching 20 day moving average from below within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching20DaySMAFromBelowDollar = 71;
        /// <summary>
        /// Approaching 50 day moving average from below within certain amount of cents
        /// </summary>
        public const short CMD_Signal_Approaching50DaySMAFromBelowDollar = 72;
        /// <summary>
        /// Approaching round number from above within certain amount of cents
        /// </summary>
        public const short CMD_Signal_ApproachingRoundNumberFromAboveDollar = 73;
        /// <summary>
        /// Approaching round number from below within certain amount of cents
        /// </summary>
        public const short CMD_Signal_ApproachingRoundNumberFromBelowDollar = 74;

        /// <summary>
        /// These two codes extend the dollar-distance group, which ends at 74 with the round-number
        /// pair. Each dollar code is its percentage twin plus 32: 43 + 32 = 75 and 44 + 32 = 76.
        /// Keep that offset if either side of a pair is renumbered.
        /// </summary>
        public const short CMD_Signal_Approaching5FromAboveDollar = 75;
        public const short CMD_Signal_Approaching5FromBelowDollar = 76;
        /// <summary>
        /// These percentage codes fill 43 and 44, straight after the round-number pair at 41 and
        /// 42, so the percentage group runs without a break from 31 to 44. Their dollar twins are
        /// 75 and 76, 32 higher.
        /// </summary>
        public const short CMD_Signal_Approaching5FromAbovePercentage = 43;
        public const short CMD_Signal_Approaching5FromBelowPercentage = 44;



        /// <summary>
        /// New 52 Weeks High
        /// </summary>
        public const short CMD_Signal_New52WeekHigh = 78;
        /// <summary>
        /// Cross above yesterday close
        /// </summary>
        public const short CMD_Signal_CrossAboveYesterdayClose = 79;
        /// <summary>
        /// Cross below yesterday close
        /// </summary>
        public const short CMD_Signal_CrossDownYesterdayClose = 80;
        /// <summary>
        /// New 52 Weeks Low
        /// </summary>
        public const short CMD_Signal_New52WeekLow = 81;
        /// <summary>
        /// Approaching 52 weeks high with certain percentage
        /// </summary>
        public const short CMD_Signal_Approaching52WeekHighPercentage = 82;
        /// <summary>
        /// Approaching 52 weeks low with certain percentage
        /// </summary>
        public const short CMD_Signal_Approaching52WeekLowPercentage = 83;
        /// <summary>
        /// Approaching open from above with certain percentage
        /// </summary>
        public const short CMD_Signal_ApproachingOpenFromAbovePercentage = 84;
        /// <summary>
        /// Approaching open from below with certain percentage
        /// </summary>
        public const short CMD_Signal_ApproachingOpenFromBelowPercentage = 85;
        /// <summary>
        /// Approaching close from above with certain percentage
        /// </summary>
        public const short CMD_Signal_ApproachingCloseFromAbovePercentage = 86;
        /// <summary>
        /// Approaching close from below with certain percentage
        /// </summary>
        public const short CMD_Signal_ApproachingCloseFromBelowPercentage = 87;
        /// <summary>
        /// Approaching pre post market high with certain percentage
        /// </summary>
        public const short CMD_Signal_ApproachingPrePostMarketHighPercentage = 88;
        /// <summary>
        /// Approaching pre post market low with certain percentage
        /// </summary>
        public const short CMD_Signal_ApproachingPrePostMarketLowPercentage = 89;


        /// <summary>
        /// Approaching 52 weeks high with certain cents
        /// </summary>
        public const short CMD_Signal_Approaching52WeekHighDollar = 114;
        /// <summary>
        /// Approaching 52 weeks low with certain cents
        /// </summary>
        public const short CMD_Signal_Approaching52WeekLowDollar = 115;
        /// <summary>
        /// Approaching open from above with certain cents
        /// </summary>
        public const short CMD_Signal_ApproachingOpenFromAboveDollar = 116;
        /// <summary>
        /// Approaching open from below with certain cents
        /// </summary>
        public const short CMD_Signal_ApproachingOpenFromBelowDollar = 117;
        /// <summary>
        /// Approaching close from above with certain cents
        /// </summary>
        public const short CMD_Signal_ApproachingCloseFromAboveDollar = 118;
        /// <summary>
        /// Approaching close from below with certain cents
        /// </summary>
        public const short CMD_Signal_ApproachingCloseFromBelowDollar = 119;
        /// <summary>
        /// Approaching pre post market high with certain cents
        /// </summary>
        public const short CMD_Signal_ApproachingPrePostMarketHighDollar = 120;
        /// <summary>
        /// Approaching pre post market low with certain cents
        /// </summary>
        public const short CMD_Signal_ApproachingPrePostMarketLowDollar = 121;
        /// <summary>
        /// Volume is below 5 day average day at the same moment
        /// </summary>
        public const short CMD_Signal_VolumeSpikeDown = 144;

        /// <summary>
        /// Reversal Going Up
        /// </summary>
        public const short CMD_Signal_ReversalUp = 150;
        /// <summary>
        /// Reversal Going Down
        /// </summary>
        public const short CMD_Signal_ReversalDown = 151;


        /// <summary>
        /// Opening Range Breakout For 1 Minute
        /// </summary>
        public const short CMD_Signal_1MinuteOpeningRangeBreakout = 154;
        /// <summary>
        /// Opening Range Breakdown For 1 Minute
        /// </summary>
        public const short CMD_Signal_1MinuteOpeningRangeBreakdown = 155;
        /// <summary>
        /// Opening Range Breakout For 5 Minute
        /// </summary>
        public const short CMD_Signal_5MinuteOpeningRangeBreakout = 156;
        /// <summary>
        /// Opening Range Breakdown For 5 Minute
        /// </summary>
        public const short CMD_Signal_5MinuteOpeningRangeBreakdown = 157;
        /// <summary>
        /// Opening Range Breakout For 10 Minute
        /// </summary>
        public const short CMD_Signal_10MinuteOpeningRangeBreakout = 158;
        /// <summary>
        /// Opening Range Breakdown For 10 Minute
        /// </summary>
        public const short CMD_Signal_10MinuteOpeningRangeBreakdown = 159;
        /// <summary>
        /// Opening Range Breakout For 15 Minute
        /// </summary>
        public const short CMD_Signal_15MinuteOpeningRangeBreakout = 160;
        /// <summary>
        /// Opening Range Breakdown For 15 Minute
        /// </summary>
        public const short CMD_Signal_15MinuteOpeningRangeBreakdown = 161;
        /// <summary>
        /// Opening Range Breakout For 30 Minute
        /// </summary>
        public const short CMD_Signal_30MinuteOpeningRangeBreakout = 162;
        /// <summary>
        /// Opening Range Breakdown For 30 Minute
        /// </summary>
        public const short CMD_Signal_30MinuteOpeningRangeBreakdown = 163;
        /// <summary>
        /// Opening Range Breakout For 60 Minute
        /// </summary>
        public const short CMD_Signal_60MinuteOpeningRangeBreakout = 164;
        /// <summary>
        /// Opening Range Breakdown For 60 Minute
        /// </summary>
        public const short CMD_Signal_60MinuteOpeningRangeBreakdown = 165;


        /// <summary>
        /// Trade Above Ask
        /// </summary>
        public const short CMD_Signal_TradeAboveAsk = 168;
        /// <summary>
        /// Trade Below Bid
        /// </summary>
        public const short CMD_Signal_TradeBelowBid = 169;


        /// <summary>
        /// 5 Minute Bullish Engulfing
        /// </summary>
        public const short CMD_Signal_5MinuteBullishEngulfing = 178;
        /// <summary>
        /// 10 Minute Bullish Engulfing
        /// </summary>
        public const short CMD_Signal_10MinuteBullishEngulfing = 179;
        /// <summary>
        /// 15 Minute Bullish Engulfing
        /// </summary>
        public const short CMD_Signal_15MinuteBullishEngulfing = 180;
        /// <summary>
        /// 30 Minute Bullish Engulfing
        /// </summary>
        public const short CMD_Signal_30MinuteBullishEngulfing = 181;

        /// <summary>
        /// 5 Minute Bearish Engulfing
        /// </summary>
        public const short CMD_Signal_5MinuteBearishEngulfing = 182;
        /// <summary>
        /// 10 Minute Bearish Engulfing
        /// </summary>
        public const short CMD_Signal_10MinuteBearishEngulfing = 183;
        /// <summary>
        /// 15 Minute Bearish Engulfing
        /// </summary>
        public const short CMD_Signal_15MinuteBearishEngulfing = 184;
        /// <summary>
        /// 30 Minute Bearish Engulfing
        /// </summary>
        public const short CMD_Signal_30MinuteBearishEngulfing = 185;

        /// <summary>
        /// 5 Minute Piercing
        /// </summary>
        public const short CMD_Signal_5MinutePiercing = 186;
        /// <summary>
        /// 10 Minute Piercing
        /// </summary>
        public const short CMD_Signal_10MinutePiercing = 187;
        /// <summary>
        /// 15 Minute Piercing
        /// </summary>
        public const short CMD_Signal_15MinutePiercing = 188;
        /// <summary>
        /// 30 Minute Piercing
        /// </summary>
        public const short CMD_Signal_30MinutePiercing = 189;

        /// <summary>
        /// 5 Minute Dark Cloud Cover
        /// </summary>
        public const short CMD_Signal_5MinuteDarkCloudCover = 190;
        /// <summary>
        /// 10 Minute Dark Cloud Cover
        /// </summary>
        public const short CMD_Signal_10MinuteDarkCloudCover = 191;
        /// <summary>
        /// 15 Minute Dark Cloud Cover
        /// </summary>
        public const short CMD_Signal_15MinuteDarkCloudCover = 192;
        /// <summary>
        /// 30 Minute Dark Cloud Cover
        /// </summary>
        public const short CMD_Signal_30MinuteDarkCloudCover = 193;

        /// <summary>
        /// 5 Minute Hanging Man
        /// </summary>
        public const short CMD_Signal_5MinuteHangingMan = 194;
        /// <summary>
        /// 10 Minute Hanging Man
        /// </summary>
        public const short CMD_Signal_10MinuteHangingMan = 195;
        /// <summary>
        /// 15 Minute Hanging Man
        /// </summary>
        public const short CMD_Signal_15MinuteHangingMan = 205;
        /// <summary>
        /// 30 Minute Hanging Man
        /// </summary>
        public const short CMD_Signal_30MinuteHangingMan = 196;

        /// <summary>
        /// 5 Minute Hammer
        /// </summary>
        public const short CMD_Signal_5MinuteHammer = 197;
        /// <summary>
        /// 10 Minute Hammer
        /// </summary>
        public const short CMD_Signal_10MinuteHammer = 198;
        /// <summary>
        /// 15 Minute Hammer
        /// </summary>
        public const short CMD_Signal_15MinuteHammer = 206;
        /// <summary>
        /// 30 Minute Hammer
        /// </summary>
        public const short CMD_Signal_30MinuteHammer = 199;

        /// <summary>
        /// 5 Minute Doji
        /// </summary>
        public const short CMD_Signal_5MinuteDoji = 200;
        /// <summary>
        /// 10 Minute Doji
        /// </summary>
        public const short CMD_Signal_10MinuteDoji = 201;
        /// <summary>
        /// 15 Minute Doji
        /// </summary>
        public const short CMD_Signal_15MinuteDoji = 207;
        /// <summary>
        /// 30 Minute Doji
        /// </summary>
        public const short CMD_Signal_30MinuteDoji = 202;

        /// <summary>
        /// Significant Bid
        /// </summary>
        public const short CMD_Signal_SignificantBid = 203;
        /// <summary>
        /// Significant Offer
        /// </summary>
        public const short CMD_Signal_SignificantOffer = 204;

        /// <summary>
        /// At the high (same as new high)
        /// </summary>
        public const short CMD_Signal_AtTheHigh = 208;
        /// <summary>
        /// At the low (same as new low)
        /// </summary>
        public const short CMD_Signal_AtTheLow = 209;

        /// <summary>
        /// Period-7 moving-average crosses take 210 to 215. They are in 5, 15 and 60 minute order,
        /// and each pair has Above first on the even code and Below second on the odd code. The
        /// 1-minute period-7 pair is numbered separately, at 785 and 786.
        /// </summary>
        public const short CMD_Signal_CrossAbove5MinuteMovingAverage7 = 210;
        public const short CMD_Signal_CrossBelow5MinuteMovingAverage7 = 211;
        public const short CMD_Signal_CrossAbove15MinuteMovingAverage7 = 212;
        public const short CMD_Signal_CrossBelow15MinuteMovingAverage7 = 213;
        public const short CMD_Signal_CrossAbove60MinuteMovingAverage7 = 214;
        public const short CMD_Signal_CrossBelow60MinuteMovingAverage7 = 215;
        /// <summary>
        /// At the pre post market high (same as new pre post market high)
        /// </summary>
        public const short CMD_Signal_AtThePrePostHigh = 216;
        /// <summary>
        /// At the pre post market low (same as new pre post market low)
        /// </summary>
        public const short CMD_Signal_AtThePrePostLow = 217;



        /// <summary>
        /// New 3 minutes pre post market high
        /// </summary>
        public const short CMD_Signal_New3MinutesPrePostHigh = 218;
        /// <summary>
        /// New 3 minutes pre post market low
        /// </summary>
        public const short CMD_Signal_New3MinutesPrePostLow = 219;





        #region  GAPPER CODE

        /// <summary>
        /// A stock that has new 5 minute high in the last 15 minute
        /// </summary>
        public const short CMD_Signal_Consolidate = 228;

        /// <summary>
        /// New 1 minutes pre post market high
        /// </summary>
        public const short CMD_Signal_New1MinutesPrePostHigh = 229;

        /// <summary>
        /// New 1 minutes pre post market low
        /// </summary>
        public const short CMD_Signal_New1MinutesPrePostLow = 230;

        /// <summary>
        /// Volume is at least double a 5 minute range
        /// </summary>
        public const short CMD_Signal_VolumeSpikeUp = 231;

        /// <summary>
        /// 1 Minute Price jumps up significantly
        /// </summary>
        public const short CMD_Signal_PriceSpikeUp1Minute = 232;

        /// <summary>
        /// 1 Minute Price drop down significantly
        /// </summary>
        public const short CMD_Signal_PriceSpikeDown1Minute = 233;

		/// <summary>
		/// Period-12 crosses take 235 to 240. They follow the same 5, 15, 60 minute and
		/// Above-then-Below order as the period-7 block, so 5-minute Above is 235 and 60-minute
		/// Below is 240.
		/// </summary>
		public const short CMD_Signal_CrossAbove5MinuteMovingAverage12 = 235;
		public const short CMD_Signal_CrossBelow5MinuteMovingAverage12 = 236;
		public const short CMD_Signal_CrossAbove15MinuteMovingAverage12 = 237;
		public const short CMD_Signal_CrossBelow15MinuteMovingAverage12 = 238;
		public const short CMD_Signal_CrossAbove60MinuteMovingAverage12 = 239;
		public const short CMD_Signal_CrossBelow60MinuteMovingAverage12 = 240;

		/// <summary>
		/// Period-21 crosses follow on at 241 to 246, directly after the period-12 block, in the
		/// same order. The next code in use after these is 248, the 5-minute price spike.
		/// </summary>
		public const short CMD_Signal_CrossAbove5MinuteMovingAverage21 = 241;
		public const short CMD_Signal_CrossBelow5MinuteMovingAverage21 = 242;
		public const short CMD_Signal_CrossAbove15MinuteMovingAverage21 = 243;
		public const short CMD_Signal_CrossBelow15MinuteMovingAverage21 = 244;
		public const short CMD_Signal_CrossAbove60MinuteMovingAverage21 = 245;
		public const short CMD_Signal_CrossBelow60MinuteMovingAverage21 = 246;

        /// <summary>
        /// 5 Minute Price jumps up significantly
        /// </summary>
        public const short CMD_Signal_PriceSpikeUp5Minute = 248;

        /// <summary>
        /// 5 Minute Price drop down significantly
        /// </summary>
        public const short CMD_Signal_PriceSpikeDown5Minute = 249;

        /// <summary>
        /// 10 Minute Price jumps up significantly
        /// </summary>
        public const short CMD_Signal_PriceSpikeUp10Minute = 250;

        /// <summary>
        /// 10 Minute Price drop down significantly
        /// </summary>
        public const short CMD_Signal_PriceSpikeDown10Minute = 251;

        /// <summary>
        /// 5% rebound from the low of the day
        /// </summary>
        public const short CMD_Signal_5ReboundFromLow = 257;
        /// <summary>
        /// 10% rebound from the low of the day
        /// </summary>
        public const short CMD_Signal_10ReboundFromLow = 258;
        /// <summary>
        /// 15% rebound from the low of the day
        /// </summary>
        public const short CMD_Signal_15ReboundFromLow = 259;
        /// <summary>
        /// 20% rebound from the low of the day
        /// </summary>
        public const short CMD_Signal_20ReboundFromLow = 260;
        /// <summary>
        /// 50% rebound from the low of the day
        /// </summary>
        public const short CMD_Signal_50ReboundFromLow = 261;
        /// <summary>
        /// 5% retrace from the high of the day
        /// </summary>
        public const short CMD_Signal_5RetraceFromHigh = 262;
        /// <summary>
        /// 10% retrace from the high of the day
        /// </summary>
        public const short CMD_Signal_10RetraceFromHigh = 263;
        /// <summary>
        /// 15% retrace from the high of the day
        /// </summary>
        public const short CMD_Signal_15RetraceFromHigh = 264;
        /// <summary>
        /// 20% retrace from the high of the day
        /// </summary>
        public const short CMD_Signal_20RetraceFromHigh = 265;
        /// <summary>
        /// 50% retrace from the high of the day
        /// </summary>
        public const short CMD_Signal_50RetraceFromHigh = 266;

        #endregion


        /// <summary>
        /// 75% rebound from the low of last trading day
        /// </summary>
        public const short CMD_Signal_75ReboundFromPrevCloseLow = 507;
        /// <summary>
        /// 25% rebound from the low of last trading day
        /// </summary>
        public const short CMD_Signal_25ReboundFromPrevCloseLow = 508;
        /// <summary>
        /// 75% reatrace from the high of last trading day
        /// </summary>
        public const short CMD_Signal_75RetraceFromPrevCloseHigh = 509;
        /// <summary>
        /// 25% retrace from the high of last trading day
        /// </summary>
        public const short CMD_Signal_25RetraceFromPrevCloseHigh = 510;

        /// <summary>
        /// 5% rebound from the low of last trading day
        /// </summary>
        public const short CMD_Signal_5ReboundFromPrevCloseLow = 757;
        /// <summary>
        /// 10% rebound from the low of last trading day
        /// </summary>
        public const short CMD_Signal_10ReboundFromPrevCloseLow = 758;
        /// <summary>
        /// 15% rebound from the low of last trading day
        /// </summary>
        public const short CMD_Signal_15ReboundFromPrevCloseLow = 759;
        /// <summary>
        /// 20% rebound from the low of last trading day
        /// </summary>
        public const short CMD_Signal_20ReboundFromPrevCloseLow = 760;
        /// <summary>
        /// 50% rebound from the low of last trading day
        /// </summary>
        public const short CMD_Signal_50ReboundFromPrevCloseLow = 761;
        /// <summary>
        /// 5% retrace from the high of last trading day
        /// </summary>
        public const short CMD_Signal_5RetraceFromPrevCloseHigh = 762;
        /// <summary>
        /// 10% retrace from the high of last trading day
        /// </summary>
        public const short CMD_Signal_10RetraceFromPrevCloseHigh = 763;
        /// <summary>
        /// 15% retrace from the high of last trading day
        /// </summary>
        public const short CMD_Signal_15RetraceFromPrevCloseHigh = 764;
        /// <summary>
        /// 20% retrace from the high of last trading day
        /// </summary>
        public const short CMD_Signal_20RetraceFromPrevCloseHigh = 765;
        /// <summary>
        /// 50% retrace from the high of last trading day
        /// </summary>
        public const short CMD_Signal_50RetraceFromPrevCloseHigh = 766;




        /// <summary>
        /// 50% retrace from the post market high
        /// </summary>
        public const short CMD_Signal_PostMarket_50PctRetraceFromHigh = 742;
        /// <summary>
        /// 50% rebound from the post market low
        /// </summary>
        public const short CMD_Signal_PostMarket_50PctReboundFromLow = 743;

        /// <summary>
        /// Gap and break up from yesterday close
        /// </summary>
        public const short CMD_Signal_GapAndBreakUp = 744;
        /// <summary>
        /// Gap and break down from yesterday day close
        /// </summary>
        public const short CMD_Signal_GapAndBreakDown = 745;
        /// <summary>
        /// Gap and fade down 
        /// </summary>
        public const short CMD_Signal_FadeTheGapDown = 746;
        /// <summary>
        /// Gap and fade up
        /// </summary>
        public const short CMD_Signal_FadeTheGapUp = 747;

        /// <summary>
        /// These short-named codes sit at 769 and at 780 to 784. Like every other code here, each
        /// value has to stay unique and match on both client and server, because a scan refers to a
        /// signal only by its number.
        /// </summary>
        public const short CMD_Signal_OL = 769;
        public const short CMD_Signal_SP = 780;
        public const short CMD_Signal_N7 = 781;
        public const short CMD_Signal_BFL = 782;
        public const short CMD_Signal_OFL = 783;
        public const short CMD_Signal_NR7V = 784;

        /// <summary>
        /// The 1-minute moving-average crosses are numbered apart from the 5, 15 and 60 minute
        /// blocks. Period 7 uses 785 and 786, period 12 uses 787 and 788, and period 21 uses 789
        /// and 790, each pair Above then Below.
        /// </summary>
        public const short CMD_Signal_CrossAbove1MinuteMovingAverage7 = 785;
        public const short CMD_Signal_CrossBelow1MinuteMovingAverage7 = 786;

        /// <summary>
        /// This continues the 1-minute run: period 12 is 787/788 and period 21 is 789/790, directly
        /// after period 7 at 785/786.
        /// </summary>
        public const short CMD_Signal_CrossAbove1MinuteMovingAverage12 = 787;
        public const short CMD_Signal_CrossBelow1MinuteMovingAverage12 = 788;
        public const short CMD_Signal_CrossAbove1MinuteMovingAverage21 = 789;
        public const short CMD_Signal_CrossBelow1MinuteMovingAverage21 = 790;

        /// <summary>
        /// Here the pair is Down then Up, 791 then 792, the reverse of the Above/Below order used
        /// by the moving-average pairs. Code that maps pairs by parity must not assume the usual
        /// order for these two.
        /// </summary>
        public const short CMD_Signal_RedDogReversalDown = 791;
        public const short CMD_Signal_RedDogReversalUp = 792;

        /// <summary>
        /// This is 795, directly before CMD_Signal_MorningGame at 796.
        /// </summary>
        public const short CMD_Signal_LPT = 795;


        /// <summary>
        /// The MACD codes are not grouped by timeframe. The 1-minute set is 896 to 899, the
        /// 5-minute fast-line pair is 858/859, the 5-minute cross pair is 870/871 and the 15-minute
        /// divergence pair is 900/901. A code's timeframe cannot be worked out from its range.
        /// </summary>
        public const short CMD_Signal_1MinuteMACDCrossAbove = 896;
        public const short CMD_Signal_1MinuteMACDCrossBelow = 897;
        public const short CMD_Signal_1MinuteMACDFastOver0 = 898;
        public const short CMD_Signal_1MinuteMACDFastUnder0 = 899;

        /// <summary>
        /// These 5-minute fast-line codes, 858 and 859, sit far from the 1-minute equivalents at
        /// 898 and 899. There is no fixed offset between the two timeframes.
        /// </summary>
        public const short CMD_Signal_5MinuteMACDFastOver0 = 858;
        public const short CMD_Signal_5MinuteMACDFastUnder0 = 859;

        /// <summary>
        /// Cross above the 200 day moving average
        /// </summary>
        public const short CMD_Signal_CrossAbove200DayMA = 888;
        /// <summary>
        /// Cross below the 200 day moving average
        /// </summary>
        public const short CMD_Signal_CrossBelow200DayMA = 889;

        /// <summary>
        /// 894 and 895 fall between the moving-range codes (890 to 893) and the 1-minute MACD codes
        /// (896 to 899).
        /// </summary>
        public const short CMD_Signal_BidStepUp = 894;
        public const short CMD_Signal_OfferStepDown = 895;

        /// <summary>
        /// These four take 890 to 893, each Above before Below. The 5 pair comes first and the 1
        /// pair second, so value order does not follow the number in the name.
        /// </summary>
        public const short CMD_Signal_Move4Above5MovingRange = 890;
	    public const short CMD_Signal_Move4Below5MovingRange = 891;
	    public const short CMD_Signal_Move4Above1MovingRange = 892;
	    public const short CMD_Signal_Move4Below1MovingRange = 893;

        /// <summary>
        /// These are 870/871. Their 1-minute counterparts are 896/897.
        /// </summary>
        public const short CMD_Signal_5MinuteMACDCrossAbove = 870;
        public const short CMD_Signal_5MinuteMACDCrossBelow = 871;

        /// <summary>
        /// These are 900/901, just below the thin-stock spike pair at 902/903 and the int-typed
        /// news alerts at 904/905.
        /// </summary>
        public const short CMD_Signal_15MinuteMACDPositiveDivergence = 900;
        public const short CMD_Signal_15MinuteMACDNegativeDivergence = 901;


        /// <summary>
        /// The four codes at 340 to 343 are ordered Up Dollar, Up Percent, Down Dollar, Down
        /// Percent. Dollar and percent alternate here instead of using the offset-32 scheme of the
        /// approaching signals.
        /// </summary>
        public const short CMD_Signal_1MinPriceSpikeUp_Dollar_WithVolume = 340;
        public const short CMD_Signal_1MinPriceSpikeUp_Percent_WithVolume = 341;
        public const short CMD_Signal_1MinPriceSpikeDown_Dollar_WithVolume = 342;
        public const short CMD_Signal_1MinPriceSpikeDown_Percent_WithVolume = 343;


        /// <summary>
        /// Thin stock spikes down
        /// </summary>
        public const short CMD_Signal_ThinStockPriceSpikeDown = 902;
        /// <summary>
        /// Thin stock spikes up
        /// </summary>
        public const short CMD_Signal_ThinStockPriceSpikeUp = 903;



        /// <summary>
        /// The yesterday-high/low approaching signals keep the offset-32 rule as well: dollar codes
        /// 832 to 835 are the percentage codes 800 to 803 plus 32. For example, 800 + 32 = 832 for
        /// high-from-above. The fourth dollar code, 835, is declared further down.
        /// </summary>
        public const short CMD_Signal_ApproachingYesterdayHighFromAboveDollars = 832;
        public const short CMD_Signal_ApproachingYesterdayHighFromBelowDollars = 833;
        public const short CMD_Signal_ApproachingYesterdayLowFromAboveDollars = 834;
        /// <summary>
        /// 796 lies among the 790s signal codes, next to CMD_Signal_LPT at 795, even though it is
        /// declared between the yesterday-approach codes.
        /// </summary>
        public const short CMD_Signal_MorningGame = 796; 

        /// <summary>
        /// The 8-over-21 SMA crosses use 644 to 647: the 1-minute pair first, then the 5-minute
        /// pair, each Above before Below.
        /// </summary>
        public const short CMD_Signal_1MinuteSMA8CrossAboveSMA21 = 644;
        public const short CMD_Signal_1MinuteSMA8CrossBelowSMA21 = 645;
        public const short CMD_Signal_5MinuteSMA8CrossAboveSMA21 = 646;
        public const short CMD_Signal_5MinuteSMA8CrossBelowSMA21 = 647;

        /// <summary>
        /// This is 835 and completes the dollar run 832 to 835. The percentage run 800 to 803
        /// follows, in the same High-Above, High-Below, Low-Above, Low-Below order.
        /// </summary>
        public const short CMD_Signal_ApproachingYesterdayLowFromBelowDollars = 835;
        public const short CMD_Signal_ApproachingYesterdayHighFromAbovePercentage = 800;
        public const short CMD_Signal_ApproachingYesterdayHighFromBelowPercentage = 801;
        public const short CMD_Signal_ApproachingYesterdayLowFromAbovePercentage = 802;
        public const short CMD_Signal_ApproachingYesterdayLowFromBelowPercentage = 803;

		/// <summary>
		/// 997 is below the filter range, which starts at 1001. The name only ties it to
		/// CMD_Signal_LPT at 795.
		/// </summary>
		public const short CMD_LocalFilter_LPT_Region = 997;

        /// <summary>
        /// Minimum Result Count
        /// </summary>
        public const short CMD_Filter_MinCount = 1001;

        /// <summary>
        /// Maximum Result Count
        /// </summary>
        public const short CMD_Filter_MaxCount = 1002;

        /// <summary>
        /// Minimum Price
        /// </summary>
        public const short CMD_Filter_MinPrice = 1003;

        /// <summary>
        /// Maximum Price
        /// </summary>
        public const short CMD_Filter_MaxPrice = 1004;

        /// <summary>
        /// Minimum Spread
        /// </summary>
        public const short CMD_Filter_MinSpread = 1005;

        /// <summary>
        /// Maximum Spread
        /// </summary>
        public const short CMD_Filter_MaxSpread = 1006;

        /// <summary>
        /// These are signal codes, 767 and 768, despite sitting among the filters. Together with
        /// CMD_Signal_OL at 769 they fill a run before the 780s.
        /// </summary>
        public const short CMD_Signal_HighBid = 767;
        public const short CMD_Signal_LowOffer = 768; 

        /// <summary>
        /// Minimum Bid Size
        /// </summary>
        public const short CMD_Filter_MinBidSize = 1007;

        /// <summary>
        /// Maximum Bid Size
        /// </summary>
        public const short CMD_Filter_MaxBidSize = 1008;

        /// <summary>
        /// Minimum Volume
        /// </summary>
        public const short CMD_Filter_MinVolume = 1009;

        /// <summary>
        /// Maximum Volume
        /// </summary>
        public const short CMD_Filter_MaxVolume = 1010;

        /// <summary>
        /// Minimum ADV
        /// </summary>
        public const short CMD_Filter_MinADV = 1011;

        /// <summary>
        /// Maximum ADV
        /// </summary>
        public const short CMD_Filter_MaxADV = 1012;

        /// <summary>
        /// Minimum Multiple of ADV
        /// </summary>
        public const short CMD_Filter_MinMultipleOfADV = 1013;

        /// <summary>
        /// Maximum Multiple of ADV
        /// </summary>
        public const short CMD_Filter_MaxMultipleOfADV = 1014;

        /// <summary>
        /// Minimum ATR
        /// </summary>
        public const short CMD_Filter_MinATR = 1015;

        /// <summary>
        /// Maximum ATR
        /// </summary>
        public const short CMD_Filter_MaxATR = 1016;

        /// <summary>
        /// Minimum Up Days
        /// </summary>
        public const short CMD_Filter_MinUpDays = 1017;

        /// <summary>
        /// Maximum Up Days
        /// </summary>
        public const short CMD_Filter_MaxUpDays = 1018;

        /// <summary>
        /// Minimum Down Days
        /// </summary>
        public const short CMD_Filter_MinDownDays = 1019;

        /// <summary>
        /// Maximum Down Days
        /// </summary>
        public const short CMD_Filter_MaxDownDays = 1020;

        /// <summary>
        /// Minimum Position in Today's Range
        /// </summary>
        public const short CMD_Filter_MinPositionInTodayRange = 1021;

        /// <summary>
        /// Maximum Position in Today's Range
        /// </summary>
        public const short CMD_Filter_MaxPositionInTodayRange = 1022;

        /// <summary>
        /// Minimum Up From Yesterday Close 
        /// </summary>
        public const short CMD_Filter_MinUpFromClose = 1023;

        /// <summary>
        /// Maximum Up From Yesterday Close 
        /// </summary>
        public const short CMD_Filter_MaxUpFromClose = 1024;

        /// <summary>
        /// Minimum Down From Yesterday Close 
        /// </summary>
        public const short CMD_Filter_MinDownFromClose = 1025;

        /// <summary>
        /// Maximum Down From Yesterday Close 
        /// </summary>
        public const short CMD_Filter_MaxDownFromClose = 1026;

        /// <summary>
        /// Minimum Gap Up
        /// </summary>
        public const short CMD_Filter_MinGapUp = 1027;

        /// <summary>
        /// Maximum Gap Up
        /// </summary>
        public const short CMD_Filter_MaxGapUp = 1028;

        /// <summary>
        /// Minimum Gap Down
        /// </summary>
        public const short CMD_Filter_MinGapDown = 1029;

        /// <summary>
        /// Maximum Gap Down
        /// </summary>
        public const short CMD_Filter_MaxGapDown = 1030;

        /// <summary>
        /// Minimum Float
        /// </summary>
        public const short CMD_Filter_MinFloat = 1031;

        /// <summary>
        /// Maximum Float
        /// </summary>
        public const short CMD_Filter_MaxFloat = 1032;

        /// <summary>
        /// Minimum Second
        /// </summary>
        public const short CMD_Filter_MinSecond = 1033;

        /// <summary>
        /// Minimum Real Time Volume Multiple
        /// </summary>
        public const short CMD_Filter_MinRealTimeVolumeMultiple = 1034;

        /// <summary>
        /// Maximum Real Time Volume Multiple
        /// </summary>
        public const short CMD_Filter_MaxRealTimeVolumeMultiple = 1035;

        /// <summary>
        /// Minimum Ask Size
        /// </summary>
        public const short CMD_Filter_MinAskSize = 1036;

        /// <summary>
        /// Maximum Ask Size
        /// </summary>
        public const short CMD_Filter_MaxAskSize = 1037;


        /// <summary>
        /// Minimum Shares Outstanding
        /// </summary>
        public const short CMD_Filter_MinSharesOutstanding = 1038;


        /// <summary>
        /// Maximum Shares Outstanding
        /// </summary>
        public const short CMD_Filter_MaxSharesOutstanding = 1039;

        /// <summary>
        /// Minimum Percentage of Float Short
        /// </summary>
        public const short CMD_Filter_MinPercentageOfFloatShort = 1040;

        /// <summary>
        /// Maximum Percentage of Float Short
        /// </summary>
        public const short CMD_Filter_MaxPercentageOfFloatShort = 1041;

        /// <summary>
        /// Minimum Multiple of ATR
        /// </summary>
        public const short CMD_Filter_MinMultipleOfATR = 1042;

        /// <summary>
        /// Maximum Multiple of ATR
        /// </summary>
        public const short CMD_Filter_MaxMultipleOfATR = 1043;

        /// <summary>
        /// Minimum Percentage Up From Close
        /// </summary>
        public const short CMD_Filter_MinPercentageUpFromClose = 1044;

        /// <summary>
        /// Maximum Percentage Up From Close
        /// </summary>
        public const short CMD_Filter_MaxPercentageUpFromClose = 1045;

        /// <summary>
        /// Minimum Percentage Down From Close
        /// </summary>
        public const short CMD_Filter_MinPercentageDownFromClose = 1046;

        /// <summary>
        /// Maximum Percentage Down From Close
        /// </summary>
        public const short CMD_Filter_MaxPercentageDownFromClose = 1047;

        /// <summary>
        /// Minimum Percentage Gap Up
        /// </summary>
        public const short CMD_Filter_MinPercentageGapUp = 1048;

        /// <summary>
        /// Maximum Percentage Gap Up
        /// </summary>
        public const short CMD_Filter_MaxPercentageGapUp = 1049;

        /// <summary>
        /// Minimum Percentage Gap Down
        /// </summary>
        public const short CMD_Filter_MinPercentageGapDown = 1050;

        /// <summary>
        /// Maximum Percentage Gap Down
        /// </summary>
        public const short CMD_Filter_MaxPercentageGapDown = 1051;

        /// <summary>
        /// Minimum Up Yesterday
        /// </summary>
        public const short CMD_Filter_MinUpYesterday = 1052;

        /// <summary>
        /// Maximum Up Yesterday
        /// </summary>
        public const short CMD_Filter_MaxUpYesterday = 1053;

        /// <summary>
        /// Minimum Down Yesterday
        /// </summary>
        public const short CMD_Filter_MinDownYesterday = 1054;

        /// <summary>
        /// Maximum Down Yesterday
        /// </summary>
        public const short CMD_Filter_MaxDownYesterday = 1055;

        /// <summary>
        /// Minimum Percentage Up Yesterday
        /// </summary>
        public const short CMD_Filter_MinPercentageUpYesterday = 1056;

        /// <summary>
        /// Maximum Percentage Up Yesterday
        /// </summary>
        public const short CMD_Filter_MaxPercentageUpYesterday = 1057;

        /// <summary>
        /// Minimum Percentage Down Yesterday
        /// </summary>
        public const short CMD_Filter_MinPercentageDownYesterday = 1058;

        /// <summary>
        /// Maximum Percentage Down Yesterday
        /// </summary>
        public const short CMD_Filter_MaxPercentageDownYesterday = 1059;

        /// <summary>
        /// Maximum Second
        /// </summary>
        public const short CMD_Filter_MaxSecond = 1060;

        /// <summary>
        /// Minimum Positive 5 Minute Bar
        /// </summary>
        public const short CMD_Filter_MinPositive5MinuteBar = 1061;

        /// <summary>
        /// Maximum Positive 5 Minute Bar
        /// </summary>
        public const short CMD_Filter_MaxPositive5MinuteBar = 1062;

        /// <summary>
        /// Minimum Negative 5 Minute Bar
        /// </summary>
        public const short CMD_Filter_MinNegative5MinuteBar = 1063;

        /// <summary>
        /// Maximum Negative 5 Minute Bar
        /// </summary>
        public const short CMD_Filter_MaxNegative5MinuteBar = 1064;

        /// <summary>
        /// Minimum Positive 10 Minute Bar
        /// </summary>
        public const short CMD_Filter_MinPositive10MinuteBar = 1065;

        /// <summary>
        /// Maximum Positive 10 Minute Bar
        /// </summary>
        public const short CMD_Filter_MaxPositive10MinuteBar = 1066;

        /// <summary>
        /// Minimum Negative 10 Minute Bar
        /// </summary>
        public const short CMD_Filter_MinNegative10MinuteBar = 1067;

        /// <summary>
        /// Maximum Negative 10 Minute Bar
        /// </summary>
        public const short CMD_Filter_MaxNegative10MinuteBar = 1068;

        /// <summary>
        /// Minimum Positive 30 Minute Bar
        /// </summary>
        public const short CMD_Filter_MinPositive30MinuteBar = 1069;

        /// <summary>
        /// Maximum Positive 30 Minute Bar
        /// </summary>
        public const short CMD_Filter_MaxPositive30MinuteBar = 1070;

        /// <summary>
        /// Minimum Negative 30 Minute Bar
        /// </summary>
        public const short CMD_Filter_MinNegative30MinuteBar = 1071;

        /// <summary>
        /// Maximum Negative 30 Minute Bar
        /// </summary>
        public const short CMD_Filter_MaxNegative30MinuteBar = 1072;

        /// <summary>
        /// Custom symbol list
        /// </summary>
        public const short CMD_Filter_Symbol_List_Custom = 10001;

        /// <summary>
        /// NASDAQ symbol list
        /// </summary>
        public const short CMD_Filter_Symbol_List_Nasdaq = 10002;
        /// <summary>
        /// NYSE symbol list
        /// </summary>
        public const short CMD_Filter_Symbol_List_NYE = 10003;

        /// <summary>
        /// Earning List for today before market open
        /// </summary>
        public const int CMD_Filter_Symbol_List_EarningList_Before = CMD_Filter_Symbol_List_NYE + 1;

        /// <summary>
        /// selected symbols
        /// </summary>
        public const int CMD_Filter_Symbol_List_Selected = CMD_Filter_Symbol_List_Custom;
        
        /// <summary>
        /// excluded symbols
        /// </summary>
        public const int CMD_Filter_Symbol_List_Exclude = 10091;


        /// <summary>
        /// Earning List for today after market close
        /// </summary>
        public const int CMD_Filter_Symbol_List_EarningList_After = CMD_Filter_Symbol_List_EarningList_Before + 1;

        /// <summary>
        /// IPO in the last 7 days
        /// </summary>
        public const int CMD_Filter_Symbol_List_Recent_IPO = CMD_Filter_Symbol_List_EarningList_After + 1;

        /// <summary>
        /// Mad money recommendation for the date before time point, 
        /// it could be today or the day before
        /// </summary>
        public const int CMD_Filter_Symbol_List_MadMoney_Before = CMD_Filter_Symbol_List_Recent_IPO + 1;

        /// <summary>
        /// Mad money recommendation for the date after time point, 
        /// it could be today or the day after
        /// </summary>
        public const int CMD_Filter_Symbol_List_MadMoney_After = CMD_Filter_Symbol_List_MadMoney_Before + 1;

        /// <summary>
        /// up to date upgrade downgrades
        /// </summary>
        public const int CMD_Filter_Symbol_List_UpDownGrades = CMD_Filter_Symbol_List_MadMoney_After + 1;

        /// <summary>
        /// broker's recommendation for the date before time point, 
        /// it could be today or the day before
        /// </summary>
        public const int CMD_Filter_Symbol_List_BrokerFirm_Before = CMD_Filter_Symbol_List_UpDownGrades + 1;

        /// <summary>
        /// broker's recommendation for the date after time point, 
        /// it could be today or the day after
        /// </summary>
        public const int CMD_Filter_Symbol_List_BrokerFirm_After = CMD_Filter_Symbol_List_BrokerFirm_Before + 1;

        /// <summary>
        /// preview of earning list of yesterday
        /// </summary>
        public const int CMD_Filter_Symbol_List_PE_Yesterday = CMD_Filter_Symbol_List_BrokerFirm_After + 1;

        /// <summary>
        /// exhitbits the earning list of today
        /// </summary>
        public const int CMD_Filter_Symbol_List_PE_Today = CMD_Filter_Symbol_List_PE_Yesterday + 1;

        /// <summary>
        /// preview of the earning list of tomorrow
        /// </summary>
        public const int CMD_Filter_Symbol_List_PE_Tomorrow = CMD_Filter_Symbol_List_PE_Today + 1;

        /// <summary>
        /// AMEX symbol list
        /// </summary>
        public const int CMD_Filter_Symbol_List_AMEX = 10020;


        /// <summary>
        /// Filter out symbols based on the news
        /// </summary>
        public const int CMD_Filter_News_NoNewsToday = 1134;

        /// <summary>
        /// News Filter for news Time
        /// </summary>
        public const short CMD_NEWSFILTER_NEWSTIME = 20000;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_BW = 20001;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_PR = 20002;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_MW = 20003;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_FW = 20004;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_PZ = 20005;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_BF = 20006;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_ED = 20007;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_CN = 20008;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_CC = 20009;

        /// <summary>
        /// News Filter for news source
        /// </summary>
        public const short CMD_NEWSFILTER_SOURCE_KT = 20010;

        /// <summary>
        /// News Filter for news type rumors
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_RUMORS = 20013;

        /// <summary>
        /// News Filter for news type upgrade
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_UPGRADE = 20014;

        /// <summary>
        /// News Filter for news type downgrade
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_DOWNGRADE = 20015;

        /// <summary>
        /// News Filter for news type initiated
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_INITIATED = 20016;

        /// <summary>
        /// News Filter for news type reiterated
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_REITERATED = 20017;

        /// <summary>
        /// News Filter for news type earnings
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_EARNINGS = 20018;

        /// <summary>
        /// News Filter for news type outlook_guidance
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_GUIDANCE = 20019;

        /// <summary>
        /// News Filter for news type fda
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_FDA = 20020;

        /// <summary>
        /// News Filter for news type others
        /// </summary>
        public const short CMD_NEWSFILTER_TYPE_ALLOTHERS = 20021;

        /// <summary>
        /// Minimum News Count
        /// </summary>
        public const short CMD_NEWSFILTER_COUNT_MIN = 1073;

        /// <summary>
        /// Maximum News Count
        /// </summary>
        public const short CMD_NEWSFILTER_COUNT_MAX = 1074;


        /// <summary>
        /// 12288 is above every filter code shown and below the news-filter codes at 20000 and up.
        /// It still fits in a short, whose maximum is 32767.
        /// </summary>
        public const short CMD_History_Value = 12288;

        /// <summary>
        /// This is a single static list shared by every user of Consts. It starts empty and holds
        /// whatever codes are added at run time. Its element type is int so it can hold both the
        /// short codes and the int-typed ones, such as the symbol lists and news alerts.
        /// List&lt;T&gt; does no locking of its own, so any access from more than one thread needs
        /// outside synchronization.
        /// </summary>
        public static System.Collections.Generic.List<int> LocalFilters= new System.Collections.Generic.List<int>();
        
        #region  Notification from Server

        /// <summary>
        /// Send notification message to user
        /// </summary>
        public const short CMD_Signal_SendMessageToUser = 700;

        /// <summary>
        /// Get recent ipo list
        /// </summary>
        public const short CMD_Signal_SendIPOListToUser = 701;

        /// <summary>
        /// Get previous, recent or tomorrow PE list
        /// </summary>
        public const short CMD_Signal_SendRecentPEListToUser = 702;

        /// <summary>
        /// Get pervious or latest mad money list
        /// </summary>
        public const short CMD_Signal_SendMadMoneyListToUser = 703;

        /// <summary>
        /// Get recent up/down grades
        /// </summary>
        public const short CMD_Signal_SendUpDownGradeToUser = 704;

        /// <summary>
        /// Get pervious or latest broker recommendations
        /// </summary>
        public const short CMD_Signal_SendBrokerListToUser = 705;

        /// <summary>
        /// Send version to user
        /// </summary>
        public const short CMD_Signal_SendVersionToUser = 706;
        #endregion
    }
}
