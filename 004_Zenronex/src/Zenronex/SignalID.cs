/*
 * Defines numeric codes as compile-time constants for alert signals, general screening filters,
 * news filters, symbol lists and exchanges. SignalID spans 1 to 929, FilterID_General 1001 to
 * 1146, FilterID_News 1073, 1074 and 20000 to 20021, and FilterID_List and FilterID_Exchange 10001
 * to 10020, plus signal codes 904 and 905. Apart from two pairs inside FilterID_General, no two
 * constants share a value. The classes hold no state. Because const values are copied into each
 * caller at compile time, a changed number only takes effect in code recompiled against it.
 */
using System.Windows.Forms;

namespace Zenronex
{
	/// <summary>
	/// Each constant in this class has its own value, so all can be distinct case labels or
	/// dictionary keys. Numbers are grouped by family rather than kept in ascending order, so
	/// finding a free number means scanning the whole class, not just the nearest block.
	/// </summary>
	public class SignalID
	{
		/// <summary>
		/// In codes 1 to 6 and 17 to 26, the odd value is a high and the next even value the
		/// matching low, e.g. 5-minute high 17 and low 18.
		/// </summary>
		public const short CMD_Signal_NewHigh 						= 1;
		public const short CMD_Signal_NewLow 						= 2;
		public const short CMD_Signal_NewPreMarketHigh 				= 3;
		public const short CMD_Signal_NewPreMarketLow 				= 4;
		public const short CMD_Signal_NewPostMarketHigh 			= 5;
		public const short CMD_Signal_NewPostMarketLow 				= 6;
		/// <summary>
		/// The 75 and 25 rebound and retrace codes 7 to 10 have prior-close counterparts at 507 to
		/// 510, exactly 500 higher.
		/// </summary>
		public const short CMD_Signal_75ReboundFromLow 				= 7;
		public const short CMD_Signal_25ReboundFromLow 				= 8;
		public const short CMD_Signal_75RetraceFromHigh 			= 9;
		public const short CMD_Signal_25RetraceFromHigh 			= 10;
		/// <summary>
		/// From 11 to 16 the upward cross takes the odd code and the downward cross the next even
		/// one.
		/// </summary>
		public const short CMD_Signal_CrossAboveOpen 				= 11;
		public const short CMD_Signal_CrossBelowOpen 				= 12;
		public const short CMD_Signal_CrossAbove20DayMA 			= 13;
		public const short CMD_Signal_CrossBelow20DayMA 			= 14;
		public const short CMD_Signal_CrossAbove50DayMA 			= 15;
		public const short CMD_Signal_CrossBelow50DayMA 			= 16;
		public const short CMD_Signal_New5MinuteHigh 				= 17;
		public const short CMD_Signal_New5MinuteLow 				= 18;
		public const short CMD_Signal_New10MinuteHigh 				= 19;
		public const short CMD_Signal_New10MinuteLow 				= 20;
		public const short CMD_Signal_15MinutesHigh					= 21;
		public const short CMD_Signal_15MinutesLow					= 22;
		public const short CMD_Signal_New30MinuteHigh 				= 23;
		public const short CMD_Signal_New30MinuteLow 				= 24;
		public const short CMD_Signal_New60MinuteHigh 				= 25;
		public const short CMD_Signal_New60MinuteLow 				= 26;
		/// <summary>
		/// Volume codes 27 and 29 leave 28 and 30 unassigned in this class.
		/// </summary>
		public const short CMD_Signal_VolumeAbove3DayAverage 		= 27;
		public const short CMD_Signal_VolumeAbove5DayAverage 		= 29;
		/// <summary>
		/// Each Percentage approach code has a Dollar twin exactly 32 higher: 31 to 44 map to 63 to
		/// 76, e.g. ApproachingHighPercentage 31 and ApproachingHighDollar 63. The same offset
		/// links 82 to 89 with 114 to 121, and 800 to 803 with 832 to 835.
		/// </summary>
		public const short CMD_Signal_ApproachingHighPercentage		= 31;
		public const short CMD_Signal_Approaching5DayHighPercentage	= 32;
		public const short CMD_Signal_Approaching60DayHighPercentage= 33;
		public const short CMD_Signal_ApproachingLowPercentage		= 34;
		public const short CMD_Signal_Approaching5DayLowPercentage	= 35;
		public const short CMD_Signal_Approaching60DayLowPercentage	= 36;	
		public const short CMD_Signal_Approaching20DaySMAFromAbovePercentage 					= 37;
		public const short CMD_Signal_Approaching50DaySMAFromAbovePercentage 					= 38;
		public const short CMD_Signal_Approaching20DaySMAFromBelowPercentage 					= 39;
		public const short CMD_Signal_Approaching50DaySMAFromBelowPercentage 					= 40;
		public const short CMD_Signal_ApproachingRoundNumberFromAbovePercentage 				= 41;		
		public const short CMD_Signal_ApproachingRoundNumberFromBelowPercentage 				= 42;		
		public const short CMD_Signal_ApproachingHighDollar							= 63;	
		public const short CMD_Signal_Approaching5DayHighDollar						= 64;	
		public const short CMD_Signal_Approaching60DayHighDollar					= 65;
		public const short CMD_Signal_ApproachingLowDollar							= 66;		
		public const short CMD_Signal_Approaching5DayLowDollar						= 67;		
		public const short CMD_Signal_Approaching60DayLowDollar						= 68;		
		public const short CMD_Signal_Approaching20DaySMAFromAboveDollar 							= 69;
		public const short CMD_Signal_Approaching50DaySMAFromAboveDollar 							= 70;
		public const short CMD_Signal_Approaching20DaySMAFromBelowDollar 							= 71;
		public const short CMD_Signal_Approaching50DaySMAFromBelowDollar 							= 72;
		public const short CMD_Signal_ApproachingRoundNumberFromAboveDollar 						= 73;
		public const short CMD_Signal_ApproachingRoundNumberFromBelowDollar 						= 74;	
		/// <summary>
		/// The Approaching5 dollar codes 75 and 76 are declared before their percentage twins 43
		/// and 44. Those twins sit right after the round-number percentage codes 41 and 42.
		/// </summary>
		public const short CMD_Signal_Approaching5FromAboveDollar						= 75;
		public const short CMD_Signal_Approaching5FromBelowDollar						= 76;
		public const short CMD_Signal_Approaching5FromAbovePercentage 				= 43;
		public const short CMD_Signal_Approaching5FromBelowPercentage 				= 44;		
		/// <summary>
		/// Codes 78 to 81 are not paired by parity: 78 is a 52-week high, 79 an upward cross, 80 a
		/// downward cross and 81 a 52-week low.
		/// </summary>
		public const short CMD_Signal_New52WeekHigh 				= 78;
		public const short CMD_Signal_CrossAboveYesterdayClose 		= 79;
		public const short CMD_Signal_CrossDownYesterdayClose 		= 80;
		public const short CMD_Signal_New52WeekLow 					= 81;
		public const short CMD_Signal_Approaching52WeekHighPercentage 				= 82;
		public const short CMD_Signal_Approaching52WeekLowPercentage 				= 83;
		public const short CMD_Signal_ApproachingOpenFromAbovePercentage			= 84;
		public const short CMD_Signal_ApproachingOpenFromBelowPercentage			= 85;		
		public const short CMD_Signal_ApproachingCloseFromAbovePercentage			= 86;
		public const short CMD_Signal_ApproachingCloseFromBelowPercentage			= 87;		
		public const short CMD_Signal_ApproachingPrePostMarketHighPercentage		= 88;
		public const short CMD_Signal_ApproachingPrePostMarketLowPercentage			= 89;
		public const short CMD_Signal_Approaching52WeekHighDollar		    		= 114;		
		public const short CMD_Signal_Approaching52WeekLowDollar					= 115;
		public const short CMD_Signal_ApproachingOpenFromAboveDollar				= 116;
		public const short CMD_Signal_ApproachingOpenFromBelowDollar				= 117;		
		public const short CMD_Signal_ApproachingCloseFromAboveDollar				= 118;
		public const short CMD_Signal_ApproachingCloseFromBelowDollar				= 119;		
		public const short CMD_Signal_ApproachingPrePostMarketHighDollar			= 120;
		public const short CMD_Signal_ApproachingPrePostMarketLowDollar				= 121;		
		/// <summary>
		/// VolumeSpikeDown is 144 while VolumeSpikeUp is 231, so the two spike directions are not
		/// adjacent.
		/// </summary>
		public const short CMD_Signal_VolumeSpikeDown 						= 144;
		public const short CMD_Signal_ReversalUp 						= 150;
		public const short CMD_Signal_ReversalDown 						= 151;
		/// <summary>
		/// Opening range codes 154 to 165 step by two per window of 1, 5, 10, 15, 30 and 60
		/// minutes. The breakout takes the even code and the breakdown the odd one after it, so the
		/// 15-minute pair is 160 and 161.
		/// </summary>
		public const short CMD_Signal_1MinuteOpeningRangeBreakout 		  = 154;
		public const short CMD_Signal_1MinuteOpeningRangeBreakdown 	 = 155;
		public const short CMD_Signal_5MinuteOpeningRangeBreakout 		 = 156;
		public const short CMD_Signal_5MinuteOpeningRangeBreakdown 	 = 157;
		public const short CMD_Signal_10MinuteOpeningRangeBreakout 		 = 158;
		public const short CMD_Signal_10MinuteOpeningRangeBreakdown 	 = 159;
		public const short CMD_Signal_15MinuteOpeningRangeBreakout 		 = 160;
		public const short CMD_Signal_15MinuteOpeningRangeBreakdown 	 = 161;
		public const short CMD_Signal_30MinuteOpeningRangeBreakout 		 = 162;
		public const short CMD_Signal_30MinuteOpeningRangeBreakdown 	 = 163;
		public const short CMD_Signal_60MinuteOpeningRangeBreakout 		 = 164;
		public const short CMD_Signal_60MinuteOpeningRangeBreakdown 	 = 165;
		
		public const short CMD_Signal_TradeAboveAsk 				= 168;
		public const short CMD_Signal_TradeBelowBid 				= 169;		
		/// <summary>
		/// Candlestick codes 178 to 193 come in blocks of four, one per window of 5, 10, 15 and 30
		/// minutes. The blocks start at 178 for bullish engulfing, 182 for bearish engulfing, 186
		/// for piercing and 190 for dark cloud cover, so 30-minute piercing is 186 + 3 = 189.
		/// </summary>
		public const short CMD_Signal_5MinuteBullishEngulfing 		= 178;
		public const short CMD_Signal_10MinuteBullishEngulfing 		= 179;		
		public const short CMD_Signal_15MinuteBullishEngulfing 		= 180;
		public const short CMD_Signal_30MinuteBullishEngulfing 		= 181;		
		public const short CMD_Signal_5MinuteBearishEngulfing 		= 182;
		public const short CMD_Signal_10MinuteBearishEngulfing 		= 183;		
		public const short CMD_Signal_15MinuteBearishEngulfing 		= 184;
		public const short CMD_Signal_30MinuteBearishEngulfing 		= 185;		
		public const short CMD_Signal_5MinutePiercing 				= 186;
		public const short CMD_Signal_10MinutePiercing 				= 187;		
		public const short CMD_Signal_15MinutePiercing 				= 188;
		public const short CMD_Signal_30MinutePiercing 				= 189;		
		public const short CMD_Signal_5MinuteDarkCloudCover 		= 190;
		public const short CMD_Signal_10MinuteDarkCloudCover 		= 191;		
		public const short CMD_Signal_15MinuteDarkCloudCover 		= 192;
		public const short CMD_Signal_30MinuteDarkCloudCover 		= 193;	
		
		/// <summary>
		/// Hanging man, hammer and doji use 194 to 202 for the 5, 10 and 30 minute windows. Their
		/// 15-minute codes are 205, 206 and 207, placed after the significant bid and offer codes
		/// 203 and 204. Base-plus-offset arithmetic that works for 178 to 193 does not give these
		/// 15-minute codes.
		/// </summary>
		public const short CMD_Signal_5MinuteHangingMan 			= 194;
		public const short CMD_Signal_10MinuteHangingMan		 	= 195;		
		public const short CMD_Signal_15MinuteHangingMan 			= 205;
		public const short CMD_Signal_30MinuteHangingMan 			= 196;		
		public const short CMD_Signal_5MinuteHammer 				= 197;
		public const short CMD_Signal_10MinuteHammer 				= 198;		
		public const short CMD_Signal_15MinuteHammer 				= 206;
		public const short CMD_Signal_30MinuteHammer 				= 199;		
		public const short CMD_Signal_5MinuteDoji 					= 200;
		public const short CMD_Signal_10MinuteDoji 					= 201;		
		public const short CMD_Signal_15MinuteDoji 					= 207;
		public const short CMD_Signal_30MinuteDoji 					= 202;	
		
		public const short CMD_Signal_SignificantBid 				= 203;	
		public const short CMD_Signal_SignificantOffer 				= 204;	
		
		/// <summary>
		/// At-the-high and at-the-low take 208 and 209; the pre/post-market counterparts take 216
		/// and 217.
		/// </summary>
		public const short CMD_Signal_AtTheHigh 					= 208;
		public const short CMD_Signal_AtTheLow 						= 209;	
		/// <summary>
		/// Intraday moving-average crosses come in blocks of six for periods 7 (210 to 215), 12
		/// (235 to 240) and 21 (241 to 246), each ordered 5, 15 then 60 minutes with Above on the
		/// even code. The 1-minute crosses at 785 to 790 put Above on the odd code, so direction
		/// cannot be read from parity across blocks.
		/// </summary>
		public const short CMD_Signal_CrossAbove5MinuteMovingAverage7 	= 210;
		public const short CMD_Signal_CrossBelow5MinuteMovingAverage7 	= 211;	
		public const short CMD_Signal_CrossAbove15MinuteMovingAverage7 	= 212;
		public const short CMD_Signal_CrossBelow15MinuteMovingAverage7 	= 213;	
		public const short CMD_Signal_CrossAbove60MinuteMovingAverage7 	= 214;
		public const short CMD_Signal_CrossBelow60MinuteMovingAverage7 	= 215;		
		public const short CMD_Signal_AtThePrePostHigh 			= 216;
		public const short CMD_Signal_AtThePrePostLow 			= 217;	
		/// <summary>
		/// The 3-minute pre/post high and low use 218 and 219, the 1-minute pair uses 229 and 230,
		/// and Consolidate sits at 228 between them.
		/// </summary>
		public const short CMD_Signal_New3MinutesPrePostHigh 			= 218;
		public const short CMD_Signal_New3MinutesPrePostLow 			= 219;	
		public const short CMD_Signal_Consolidate 					= 228;
		public const short CMD_Signal_New1MinutesPrePostHigh 			= 229;
		public const short CMD_Signal_New1MinutesPrePostLow 			= 230;			
		public const short CMD_Signal_VolumeSpikeUp 				= 231;		
		/// <summary>
		/// Price spike pairs use 232 and 233 for 1 minute, 248 and 249 for 5 minutes, and 250 and
		/// 251 for 10 minutes, with up on the even code.
		/// </summary>
		public const short CMD_Signal_PriceSpikeUp1Minute 				= 232;
		public const short CMD_Signal_PriceSpikeDown1Minute 			= 233;
		public const short CMD_Signal_CrossAbove5MinuteMovingAverage12 	= 235;
		public const short CMD_Signal_CrossBelow5MinuteMovingAverage12 	= 236;	
		public const short CMD_Signal_CrossAbove15MinuteMovingAverage12 	= 237;
		public const short CMD_Signal_CrossBelow15MinuteMovingAverage12 	= 238;	
		public const short CMD_Signal_CrossAbove60MinuteMovingAverage12 	= 239;
		public const short CMD_Signal_CrossBelow60MinuteMovingAverage12 	= 240;		
		public const short CMD_Signal_CrossAbove5MinuteMovingAverage21 	= 241;
		public const short CMD_Signal_CrossBelow5MinuteMovingAverage21 	= 242;	
		public const short CMD_Signal_CrossAbove15MinuteMovingAverage21 	= 243;
		public const short CMD_Signal_CrossBelow15MinuteMovingAverage21 	= 244;	
		public const short CMD_Signal_CrossAbove60MinuteMovingAverage21 	= 245;
		public const short CMD_Signal_CrossBelow60MinuteMovingAverage21 	= 246;
		public const short CMD_Signal_PriceSpikeUp5Minute 				= 248;
		public const short CMD_Signal_PriceSpikeDown5Minute 			= 249;
		public const short CMD_Signal_PriceSpikeUp10Minute 				= 250;
		public const short CMD_Signal_PriceSpikeDown10Minute 			= 251;
		/// <summary>
		/// Rebound codes 257 to 261 and retrace codes 262 to 266 follow the same 5, 10, 15, 20, 50
		/// order, so each retrace code is the matching rebound code plus five.
		/// </summary>
		public const short CMD_Signal_5ReboundFromLow 				= 257;
		public const short CMD_Signal_10ReboundFromLow 				= 258;
		public const short CMD_Signal_15ReboundFromLow 				= 259;
		public const short CMD_Signal_20ReboundFromLow 				= 260;
		public const short CMD_Signal_50ReboundFromLow 				= 261;		
		public const short CMD_Signal_5RetraceFromHigh 				= 262;
		public const short CMD_Signal_10RetraceFromHigh 				= 263;
		public const short CMD_Signal_15RetraceFromHigh 				= 264;
		public const short CMD_Signal_20RetraceFromHigh 				= 265;
		public const short CMD_Signal_50RetraceFromHigh 				= 266;	
		
		public const short CMD_Signal_75ReboundFromPrevCloseLow		= 507 ;//75ReboundFromPrevClose(Low);
		public const short CMD_Signal_25ReboundFromPrevCloseLow		= 508 ;//25ReboundFromPrevClose(Low);
		public const short CMD_Signal_75RetraceFromPrevCloseHigh	= 509 ;//75RetraceFromPrevClose(High);
		public const short CMD_Signal_25RetraceFromPrevCloseHigh	= 510 ;//25RetraceFromPrevClose(High);
		/// <summary>
		/// The prior-close codes keep that order: rebounds at 757 to 761 and retraces at 762 to
		/// 766. Each is exactly 500 above the intraday code with the same number, e.g. 257 and 757.
		/// </summary>
		public const short CMD_Signal_5ReboundFromPrevCloseLow 		= 757;
		public const short CMD_Signal_10ReboundFromPrevCloseLow 	= 758;
		public const short CMD_Signal_15ReboundFromPrevCloseLow 	= 759;
		public const short CMD_Signal_20ReboundFromPrevCloseLow 	= 760;
		public const short CMD_Signal_50ReboundFromPrevCloseLow 	= 761;
		/// <summary>
		/// HighBid and LowOffer are declared amid the prior-close block. They take 767 and 768, the
		/// two values right after its last retrace code 766.
		/// </summary>
		public const short CMD_Signal_HighBid  				= 767;
		public const short CMD_Signal_LowOffer  				= 768;
		public const short CMD_Signal_5RetraceFromPrevCloseHigh 		= 762;
		public const short CMD_Signal_10RetraceFromPrevCloseHigh 		= 763;
		public const short CMD_Signal_15RetraceFromPrevCloseHigh 		= 764;
		public const short CMD_Signal_20RetraceFromPrevCloseHigh 		= 765;
		public const short CMD_Signal_50RetraceFromPrevCloseHigh 		= 766;			
		
		/// <summary>
		/// Codes 770 to 779 are not assigned in this class; the next values used are 780 to 784.
		/// </summary>
		public const short CMD_Signal_OL 							= 769;
		public const short CMD_Signal_SP 							= 780;
		public const short CMD_Signal_N7 							= 781;
		public const short CMD_Signal_BFL 							= 782;
		public const short CMD_Signal_OFL 							= 783;
		public const short CMD_Signal_NR7V 							= 784;		
		public const short CMD_Signal_CrossAbove1MinuteMovingAverage7 	= 785;
		public const short CMD_Signal_CrossBelow1MinuteMovingAverage7 	= 786;	
		public const short CMD_Signal_CrossAbove1MinuteMovingAverage12 	= 787;
		public const short CMD_Signal_CrossBelow1MinuteMovingAverage12 	= 788;	
		public const short CMD_Signal_CrossAbove1MinuteMovingAverage21 	= 789;
		public const short CMD_Signal_CrossBelow1MinuteMovingAverage21 	= 790;
		
		/// <summary>
		/// The RedDog pair puts Down on 791 and Up on 792, the reverse of the above-first order of
		/// the 1-minute cross pairs just before it.
		/// </summary>
		public const short CMD_Signal_RedDogReversalDown 				= 791;
		public const short CMD_Signal_RedDogReversalUp 				= 792;
		
		public const short CMD_Signal_LPT 							= 795;	
		public const short CMD_Signal_MorningGame 					= 796;	
		/// <summary>
		/// The yesterday high and low dollar codes 832 to 835 are declared before the percentage
		/// codes 800 to 803 that they pair with.
		/// </summary>
		public const short CMD_Signal_ApproachingYesterdayHighFromAboveDollars						= 832;
		public const short CMD_Signal_ApproachingYesterdayHighFromBelowDollars						= 833;
		public const short CMD_Signal_ApproachingYesterdayLowFromAboveDollars						= 834;
		public const short CMD_Signal_ApproachingYesterdayLowFromBelowDollars						= 835;
		
		public const short CMD_Signal_ApproachingYesterdayHighFromAbovePercentage					= 800;
		public const short CMD_Signal_ApproachingYesterdayHighFromBelowPercentage					= 801;
		public const short CMD_Signal_ApproachingYesterdayLowFromAbovePercentage					= 802;
		public const short CMD_Signal_ApproachingYesterdayLowFromBelowPercentage					= 803;		
		/// <summary>
		/// The 1-minute MACD codes 896 to 899 list crosses first. The 5-minute codes put fast-line
		/// codes at 858 and 859 and crosses at 870 and 871, so the two windows share no common
		/// offset.
		/// </summary>
		public const short CMD_Signal_1MinuteMACDCrossAbove 				= 896;
		public const short CMD_Signal_1MinuteMACDCrossBelow 				= 897;
		public const short CMD_Signal_1MinuteMACDFastOver0 				= 898;
		public const short CMD_Signal_1MinuteMACDFastUnder0 				= 899;
		
		public const short CMD_Signal_5MinuteMACDFastOver0 				= 858;
		public const short CMD_Signal_5MinuteMACDFastUnder0 				= 859;
		public const short CMD_Signal_5MinuteMACDCrossAbove 				= 870;
		public const short CMD_Signal_5MinuteMACDCrossBelow 				= 871;		
		
		/// <summary>
		/// The divergence, quick-strike, Bollinger-system and cross-and-go pairs take 900, 901 and
		/// 920 to 925. In each pair the upward variant has the even code.
		/// </summary>
		public const short CMD_Signal_15MinuteMACDPositiveDivergence 	= 900;
		public const short CMD_Signal_15MinuteMACDNegativeDivergence 	= 901;		
		public const short CMD_Signal_QuickStrikeUp 				= 920;
		public const short CMD_Signal_QuickStrikeDown 				= 921;		
		public const short CMD_Signal_BollingerSystemUp 				= 922;
		public const short CMD_Signal_BollingerSystemDown 				= 923;		
		public const short CMD_Signal_CrossAboveAndGo 				= 924;
		public const short CMD_Signal_CrossBelowAndGo 				= 925;
		
		/// <summary>
		/// The post pairs fill 926 to 929: bid-up and offer-down first, then up and down.
		/// </summary>
		public const short CMD_Signal_PostBidUp 				= 926;
		public const short CMD_Signal_PostOfferDown 				= 927;
		public const short CMD_Signal_PostUp 				= 928;
		public const short CMD_Signal_PostDown 				= 929;			
		/// <summary>
		/// Codes 430 to 448 form a separate block below the 500s. Their numbers are not in
		/// declaration order: 441 and 442 are declared after 443 to 446.
		/// </summary>
		public const short CMD_Signal_PercentUpForDay_NewHigh       = 430;
		public const short CMD_Signal_PercentDownForDay_NewLow      = 431;
		public const short CMD_Signal_Bollinger_1Min_CrossAboveHigh     = 432;
		public const short CMD_Signal_Bollinger_1Min_CrossBelowLow     = 433;
		public const short CMD_Signal_Bollinger_5Min_CrossAboveHigh     = 434;
		public const short CMD_Signal_Bollinger_5Min_CrossBelowLow    = 435;
		public const short CMD_Signal_TrendBuyAlert    = 436;
		/// <summary>
		/// CCI above/below codes are 437 and 438 for 1 minute and 439 and 440 for 2 minutes. The
		/// spike codes jump to 443 to 446, past 441 and 442, which the MACD 008 crosses hold.
		/// </summary>
		public const short CMD_Signal_CCI_1Minute_AboveAlert    = 437;
		public const short CMD_Signal_CCI_1Minute_BelowAlert    = 438;
		public const short CMD_Signal_CCI_2Minute_AboveAlert    = 439;
		public const short CMD_Signal_CCI_2Minute_BelowAlert    = 440;
		public const short CMD_Signal_CCI_1Minute_SpikeUp   = 443;
		public const short CMD_Signal_CCI_1Minute_SpikeDown    = 444;
		public const short CMD_Signal_CCI_2Minute_SpikeUp   = 445;
		public const short CMD_Signal_CCI_2Minute_SpikeDown    = 446;		
	   public const short CMD_Signal_MACD_Cross_Above_008    = 441;
	   public const short CMD_Signal_MACD_Cross_Below_008    = 442;
	   public const short CMD_Signal_P7Up    = 447;
      public const short CMD_Signal_P7Down    = 448;		
      /// <summary>
      /// The post-market retrace/rebound, gap-and-break and fade-the-gap codes fill 742 to 747 with
      /// no gaps.
      /// </summary>
      public const short CMD_Signal_PostMarket_50PctRetraceFromHigh    = 742;
      public const short CMD_Signal_PostMarket_50PctReboundFromLow    = 743;		
      public const short CMD_Signal_GapAndBreakUp    = 744;
      public const short CMD_Signal_GapAndBreakDown    = 745;		
      public const short CMD_Signal_FadeTheGapDown    = 746;
      public const short CMD_Signal_FadeTheGapUp    = 747;		
      /// <summary>
      /// Codes 888 to 899 are all used: 200-day MA crosses at 888 and 889, moving-range moves at
      /// 890 to 893, bid and offer steps at 894 and 895, and 1-minute MACD codes at 896 to 899.
      /// </summary>
      public const short CMD_Signal_CrossAbove200DayMA    = 888;
      public const short CMD_Signal_CrossBelow200DayMA    = 889;
      
      public const short CMD_Signal_BidStepUp    = 894;
      public const short CMD_Signal_OfferStepDown    = 895;      
		public const short CMD_Signal_Move4Above5MovingRange = 890;
		public const short CMD_Signal_Move4Below5MovingRange   = 891;
		public const short CMD_Signal_Move4Above1MovingRange   = 892;
		public const short CMD_Signal_Move4Below1MovingRange   = 893;
		/// <summary>
		/// SMA8/SMA21 crosses take 644 to 647: the 1-minute pair at 644 and 645, the 5-minute pair
		/// at 646 and 647.
		/// </summary>
		public const short CMD_Signal_1MinuteSMA8CrossAboveSMA21   = 644;
		public const short CMD_Signal_1MinuteSMA8CrossBelowSMA21   = 645;
		public const short CMD_Signal_5MinuteSMA8CrossAboveSMA21   = 646;
		public const short CMD_Signal_5MinuteSMA8CrossBelowSMA21   = 647;
		/// <summary>
		/// The constructor does nothing. Every member is const and so implicitly static, reached
		/// through the class name rather than an instance.
		/// </summary>
		public SignalID()
		{
		}
		
	}
	
	/// <summary>
	/// General filter codes start at 1001. Among CMD_Filter_ codes from 1001 to 1032, each Min
	/// takes the odd value and its Max the next even value, e.g. MinPrice 1003 and MaxPrice 1004.
	/// </summary>
	public class FilterID_General
	{
		/// <summary>
		/// Min_Seconds and Max_Seconds hold the same values as CMD_Filter_MinSecond (1033) and
		/// CMD_Filter_MaxSecond (1060). A switch over filter codes can therefore carry only one
		/// name from each pair as a case label, and a dictionary keyed by code treats each pair as
		/// one key.
		/// </summary>
		public const short Min_Seconds = 1033;
		public const short Max_Seconds = 1060;
		
		/// <summary>
		/// Codes 1075 to 1088 run in pairs with the first of each pair on the odd value: range 1075
		/// and 1076, 5- and 15-minute moving averages 1077 to 1080, day-MA crosses 1081 to 1086,
		/// and minutes 1087 and 1088.
		/// </summary>
		public const short MIN_RANGE = 1075;
		public const short MAX_RANGE = 1076;	
		
		public const short ABOVE_5MOVINGAVG = 1077;
		public const short BELOW_5MOVINGAVG = 1078;	
		
		public const short ABOVE_15MOVINGAVG = 1079;
		public const short BELOW_15MOVINGAVG = 1080;	
		
		public const short CROSS_ABOVE_20DAYMA_TODAY = 1081;
		public const short CROSS_BELOW_20DAYMA_TODAY = 1082;	

		public const short CROSS_ABOVE_50DAYMA_TODAY = 1083;
		public const short CROSS_BELOW_50DAYMA_TODAY = 1084;			
		
		public const short CROSS_ABOVE_200DAYMA_TODAY = 1085;
		public const short CROSS_BELOW_200DAYMA_TODAY = 1086;			
		
		public const short MIN_MINUTES = 1087;
		public const short MAX_MINUTES = 1088;		
		
		/// <summary>
		/// Range filters go in steps of four per window, ordered min dollar, min percent, max
		/// dollar, max percent. The 30-minute window starts at 1089, 60 at 1093 and 120 at 1097,
		/// ending at 1100. Codes 1101 to 1134 are not assigned in this class.
		/// </summary>
		public const short Min_30_Minute_Range_Dollar = 1089;
		public const short Min_30_Minute_Range_Percent = 1090;
		
		public const short Max_30_Minute_Range_Dollar = 1091;
		public const short Max_30_Minute_Range_Percent = 1092;	
		
		public const short Min_60_Minute_Range_Dollar = 1093;
		public const short Min_60_Minute_Range_Percent = 1094;
		
		public const short Max_60_Minute_Range_Dollar = 1095;
		public const short Max_60_Minute_Range_Percent = 1096;	
		
		public const short Min_120_Minute_Range_Dollar = 1097;
		public const short Min_120_Minute_Range_Percent = 1098;
		
		public const short Max_120_Minute_Range_Dollar = 1099;
		public const short Max_120_Minute_Range_Percent = 1100;																	
		
		
		/// <summary>
		/// Min_Prev1MinuteVolume is 1146, one above Max_SPYDown_Dollar, while its Max is 1135, just
		/// below the 5-minute pair 1136 and 1137. The 1-minute min and max are therefore not
		/// adjacent.
		/// </summary>
		public const short Min_Prev1MinuteVolume = 1146;
		public const short Max_Prev1MinuteVolume = 1135;
		
		public const short Min_Prev5MinuteVolume = 1136;
		public const short Max_Prev5MinuteVolume = 1137;
				
		/// <summary>
		/// SPY filters use 1138 to 1145 in two blocks of four ordered min percent, min dollar, max
		/// percent, max dollar. The up block starts at 1138 and the down block at 1142.
		/// </summary>
		public const short Min_SPYUp_Percent = 1138;
		public const short Min_SPYUp_Dollar = 1139;
		
		public const short Max_SPYUp_Percent = 1140;
		public const short Max_SPYUp_Dollar = 1141;		
		
		public const short Min_SPYDown_Percent = 1142;
		public const short Min_SPYDown_Dollar = 1143;
		
		public const short Max_SPYDown_Percent = 1144;
		public const short Max_SPYDown_Dollar = 1145;																		
		
		public const short CMD_Filter_MinCount = 1001;
		public const short CMD_Filter_MaxCount = 1002;
		public const short CMD_Filter_MinPrice = 1003;
		public const short CMD_Filter_MaxPrice = 1004;
		public const short CMD_Filter_MinSpread = 1005;
		public const short CMD_Filter_MaxSpread = 1006;
		/// <summary>
		/// CMD_Filter_MinBidSize has the value 1007, one below CMD_Filter_MaxBidSize. A
		/// switch on filter codes can have distinct case labels for it and CMD_Filter_MinUpFromClose,
		/// and a dictionary keyed on code can hold both. Code 1007 is used only by this name in
		/// this class.
		/// </summary>
		public const short CMD_Filter_MinBidSize = 1007;
		public const short CMD_Filter_MaxBidSize = 1008;
		public const short CMD_Filter_MinVolume = 1009;
		public const short CMD_Filter_MaxVolume = 1010;
		public const short CMD_Filter_MinADV = 1011;
		public const short CMD_Filter_MaxADV = 1012;
		public const short CMD_Filter_MinMultipleOfADV = 1013;
		public const short CMD_Filter_MaxMultipleOfADV = 1014;
		public const short CMD_Filter_MinATR = 1015;
		public const short CMD_Filter_MaxATR = 1016;
		public const short CMD_Filter_MinUpDays = 1017;
		public const short CMD_Filter_MaxUpDays = 1018;
		public const short CMD_Filter_MinDownDays = 1019;
		public const short CMD_Filter_MaxDownDays = 1020;
		public const short CMD_Filter_MinPositionInTodayRange = 1021;
		public const short CMD_Filter_MaxPositionInTodayRange = 1022;
		public const short CMD_Filter_MinUpFromClose = 1023;
		public const short CMD_Filter_MaxUpFromClose = 1024;
		public const short CMD_Filter_MinDownFromClose = 1025;
		public const short CMD_Filter_MaxDownFromClose = 1026;
		public const short CMD_Filter_MinGapUp = 1027;
		public const short CMD_Filter_MaxGapUp = 1028;
		public const short CMD_Filter_MinGapDown = 1029;
		public const short CMD_Filter_MaxGapDown = 1030;
		public const short CMD_Filter_MinFloat = 1031;
		public const short CMD_Filter_MaxFloat = 1032;
		/// <summary>
		/// MinSecond at 1033 shifts the pairing: from 1034 through 1059 each Min is even and its
		/// Max the next odd value, e.g. MinAskSize 1036 and MaxAskSize 1037. MaxSecond at 1060
		/// restores an odd Min at 1061.
		/// </summary>
		public const short CMD_Filter_MinSecond = 1033;
		public const short CMD_Filter_MinRealTimeVolumeMultiple = 1034;
		public const short CMD_Filter_MaxRealTimeVolumeMultiple = 1035;
		public const short CMD_Filter_MinAskSize = 1036;
		public const short CMD_Filter_MaxAskSize = 1037;
		public const short CMD_Filter_MinSharesOutstanding = 1038;
		public const short CMD_Filter_MaxSharesOutstanding = 1039;
		public const short CMD_Filter_MinPercentageOfFloatShort = 1040;
		public const short CMD_Filter_MaxPercentageOfFloatShort = 1041;
		public const short CMD_Filter_MinMultipleOfATR = 1042;
		public const short CMD_Filter_MaxMultipleOfATR = 1043;
		public const short CMD_Filter_MinPercentageUpFromClose = 1044;
		public const short CMD_Filter_MaxPercentageUpFromClose = 1045;
		public const short CMD_Filter_MinPercentageDownFromClose = 1046;
		public const short CMD_Filter_MaxPercentageDownFromClose= 1047;
		public const short CMD_Filter_MinPercentageGapUp = 1048;
		public const short CMD_Filter_MaxPercentageGapUp = 1049;
		public const short CMD_Filter_MinPercentageGapDown= 1050;
		public const short CMD_Filter_MaxPercentageGapDown = 1051;
		public const short CMD_Filter_MinUpYesterday = 1052;
		public const short CMD_Filter_MaxUpYesterday= 1053;
		public const short CMD_Filter_MinDownYesterday= 1054;
		public const short CMD_Filter_MaxDownYesterday = 1055;
		public const short CMD_Filter_MinPercentageUpYesterday= 1056;
		public const short CMD_Filter_MaxPercentageUpYesterday= 1057;
		public const short CMD_Filter_MinPercentageDownYesterday= 1058;
		public const short CMD_Filter_MaxPercentageDownYesterday= 1059;
		public const short CMD_Filter_MaxSecond = 1060;
		/// <summary>
		/// Bar-count filters at 1061 to 1072 step by four per window of 5, 10 and 30 minutes,
		/// ordered min positive, max positive, min negative, max negative.
		/// </summary>
		public const short CMD_Filter_MinPositive5MinuteBar = 1061;
		public const short CMD_Filter_MaxPositive5MinuteBar = 1062;
		public const short CMD_Filter_MinNegative5MinuteBar = 1063;
		public const short CMD_Filter_MaxNegative5MinuteBar = 1064;
		public const short CMD_Filter_MinPositive10MinuteBar = 1065;
		public const short CMD_Filter_MaxPositive10MinuteBar = 1066;
		public const short CMD_Filter_MinNegative10MinuteBar = 1067;
		public const short CMD_Filter_MaxNegative10MinuteBar = 1068;
		public const short CMD_Filter_MinPositive30MinuteBar = 1069;
		public const short CMD_Filter_MaxPositive30MinuteBar = 1070;
		public const short CMD_Filter_MinNegative30MinuteBar = 1071;
		public const short CMD_Filter_MaxNegative30MinuteBar = 1072;

		/// <summary>
		/// The constructor is empty; the constants are read through FilterID_General directly.
		/// </summary>
		public FilterID_General()
		{
		}		
	}
	
	/// <summary>
	/// News filter codes use 20000 to 20021, leaving 20011 and 20012 unassigned. All fit in short,
	/// whose maximum is 32767.
	/// </summary>
	public class FilterID_News
	{
		/// <summary>
		/// The time filter is 20000, sources take 20001 to 20010 and types take 20013 to 20021.
		/// </summary>
		public const short CMD_NEWSFILTER_NEWSTIME = 20000;
		public const short CMD_NEWSFILTER_SOURCE_BW = 20001;
		public const short CMD_NEWSFILTER_SOURCE_PR = 20002;
		public const short CMD_NEWSFILTER_SOURCE_MW = 20003;
		public const short CMD_NEWSFILTER_SOURCE_FW = 20004;
		public const short CMD_NEWSFILTER_SOURCE_PZ = 20005;
		public const short CMD_NEWSFILTER_SOURCE_BF = 20006;
		public const short CMD_NEWSFILTER_SOURCE_ED = 20007;
		public const short CMD_NEWSFILTER_SOURCE_CN = 20008;
		public const short CMD_NEWSFILTER_SOURCE_CC = 20009;
		public const short CMD_NEWSFILTER_SOURCE_KT = 20010;
		public const short CMD_NEWSFILTER_TYPE_RUMORS = 20013;
		public const short CMD_NEWSFILTER_TYPE_UPGRADE = 20014;
		public const short CMD_NEWSFILTER_TYPE_DOWNGRADE = 20015;
		public const short CMD_NEWSFILTER_TYPE_INITIATED = 20016;
		public const short CMD_NEWSFILTER_TYPE_REITERATED = 20017;
		public const short CMD_NEWSFILTER_TYPE_EARNINGS = 20018;
		public const short CMD_NEWSFILTER_TYPE_GUIDANCE = 20019;
		public const short CMD_NEWSFILTER_TYPE_FDA = 20020;
		public const short CMD_NEWSFILTER_TYPE_ALLOTHERS = 20021;
		
		/// <summary>
		/// The news count min and max take 1073 and 1074. FilterID_General leaves these free
		/// between its bar-count codes, which end at 1072, and MIN_RANGE at 1075, so the two sets
		/// never clash.
		/// </summary>
		public const short CMD_NEWSFILTER_COUNT_MIN = 1073;
		public const short CMD_NEWSFILTER_COUNT_MAX = 1074;
		
		public FilterID_News()
		{
			
		}		
	
	
	}
	
	/// <summary>
	/// Symbol list codes start at 10001, and only the custom list is typed short. The int constants
	/// still compare with short values through numeric promotion. Being constants in range, they
	/// can also be assigned to a short without a cast.
	/// </summary>
	public class FilterID_List
	{
		public const short CMD_Filter_Symbol_List_Custom  = 10001;
		public const int CMD_Filter_Symbol_List_EarningList_Before = 10004;
		public const int CMD_Filter_Symbol_List_EarningList_After = 10005;
		public const int CMD_Filter_Symbol_List_Recent_IPO = 10006;
		public const int CMD_Filter_Symbol_List_MadMoney_Before = 10007;
		public const int CMD_Filter_Symbol_List_MadMoney_After = 10008;
		public const int CMD_Filter_Symbol_List_UpDownGrades = 10009;
		public const int CMD_Filter_Symbol_List_BrokerFirm_Before = 10010;
		public const int CMD_Filter_Symbol_List_BrokerFirm_After = 10011;

		/// <summary>
		/// PE_Yesterday, PE_Today and PE_Tomorrow take 10012 to 10014 in that order.
		/// </summary>
		public const int CMD_Filter_Symbol_List_PE_Yesterday = 10012;
        public const int CMD_Filter_Symbol_List_PE_Today = 10013;
        public const int CMD_Filter_Symbol_List_PE_Tomorrow = 10014;
        
		/// <summary>
		/// These two signal codes, 904 and 905, are declared here rather than in SignalID. Neither
		/// value is used there, so they can be mixed with SignalID codes without collision.
		/// </summary>
		public const int CMD_Signal_NewsAlertNewHigh = 904;
		public const int CMD_Signal_NewsAlertNewLow = 905;	
		
		public FilterID_List()
		{
			
		}		
	}
	
	/// <summary>
	/// Nasdaq 10002 and NYE 10003 fill the gap between the custom list at 10001 and the earnings
	/// lists from 10004. AMEX at 10020 lies above the last list code 10014, so the exchange and
	/// list values stay distinct.
	/// </summary>
	public class FilterID_Exchange
	{
		public const short CMD_Filter_Symbol_List_Nasdaq = 10002;
		public const short CMD_Filter_Symbol_List_NYE = 10003;
		/// <summary>
		/// AMEX is typed int while the other two exchange codes are short; all three values fit in
		/// short.
		/// </summary>
		public const int CMD_Filter_Symbol_List_AMEX = 10020;
		public FilterID_Exchange()
		{
			
		}		
	
	}
		
}
