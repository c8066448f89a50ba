/*
 * Holds one user's product tier and the permission list that gates features, built by either
 * SetPermissions overload. Each overload replaces UserPerms with a fresh list. It fills that list
 * from its source: a record already split into fields, or a login message carrying bit masks. When
 * the tier turns out free or trial, it then strips a fixed group of paid permissions.
 * CyberScanUser reads the list live, while MOCImbalanceUser is captured from it at the end of the
 * string overload only. The static fields are shared by every instance in the process rather than
 * held per user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenroNex.Data.Messages;

namespace Zenronex.Data
{
    public class UserInfo
    {
        /// <summary>
        /// Static, so one value is shared by every UserInfo in the process, not kept per user.
        /// </summary>
        static public bool ProgramRunning = false;
        static public string RunDirectory = "";
        static public int ProgramInstance = 0;

        /// <summary>
        /// Tier flags set by SetPermissions; a call assigns only the flags its tier case names, so
        /// the others keep values from any earlier call.
        /// </summary>
        private bool EliteUser;
        private bool HaveInputNews;
        private bool FreeUser;
        /// <summary>
        /// Set to true by the MadPick tier in either overload and never set back to false here, so
        /// it stays true across later calls.
        /// </summary>
        public bool MadPickUser;
        public bool MOCImbalanceUser;
        /// <summary>
        /// Only SetPermissions changes it: record tiers "2" and "4" turn it on, while no login
        /// product case sets it to true.
        /// </summary>
        public bool EnableNewsFeature { get; private set; }
        /// <summary>
        /// Starts empty so CyberScanUser works before any SetPermissions call; both overloads swap
        /// in a new list rather than clearing this one, so a reference taken earlier keeps the old
        /// contents.
        /// </summary>
        List<UserPermissions.Perms> _userPermissions = new List<UserPermissions.Perms>();
        public List<UserPermissions.Perms> UserPerms
        {
            get { return _userPermissions; }
            set { this._userPermissions = value; }
        }
        /// <summary>
        /// A fresh GUID string per instance, fixed for the object's lifetime.
        /// </summary>
        internal string FreeUserID = Guid.NewGuid().ToString();
        /// <summary>
        /// Computed on every read by a linear search of the current list, so it follows whichever
        /// SetPermissions call ran last.
        /// </summary>
        internal bool CyberScanUser
        {
            get { return UserPerms.Contains(UserPermissions.Perms.CyberScan); }
        }
        /// <summary>
        /// Builds permissions from a split record where the field index is the permission number.
        /// Index 9 is a comma-separated exchange list, index 10 is the tier code, and every other
        /// index grants Perms value i when its text is T or TRUE. Free-tier stripping runs after
        /// the loop, so the tier field's position relative to the grants does not matter. Example:
        /// part[2]="true" and part[10]="0" first add SP, then remove it because tier 0 is free.
        /// </summary>
        internal void SetPermissions(string[] part)
        {
            UserPerms = new List<UserPermissions.Perms>();
            // A record with fewer than 11 fields never reaches case 10, so the tier flags stay as
            // they were.
            for (var i = 0; i < part.Length; i++)
            {
                switch (i)
                {
                    case 9:
                        // Only the token ILAN counts, matched without regard to case but not
                        // trimmed. "NYSE,ILAN" adds ILAN, while "NYSE, ILAN" does not, and
                        // "ILAN,ILAN" adds it twice.
                        string[] exchanges = part[9].Split(',');

                        foreach (string ch in exchanges)
                        {
                            if (ch.ToUpper() == "ILAN")
                                UserPerms.Add(UserPermissions.Perms.ILAN);
                        }
                        break;
                    case 10:
                        // Only the first character decides the tier, so "2X" acts as "2". An empty
                        // field makes Substring throw ArgumentOutOfRangeException, and any
                        // character other than 0 to 4 leaves every flag unchanged.
                        switch (part[i].Substring(0, 1))
                        {
                            case "2": //"EliteUser":
                                EliteUser = true;
                                FreeUser = false;
                                HaveInputNews = true;
                                EnableNewsFeature = true;
                                break;
                            case "0": //"FREE":
                                FreeUser = true;
                                EliteUser = false;
                                EnableNewsFeature = false;
                                break;
                            // Leaves EliteUser and HaveInputNews untouched, so they keep earlier
                            // values; FreeUser still triggers the stripping after the loop.
                            case "1": //TRIAL
                                FreeUser = true;
                                EnableNewsFeature = false;
                                break;
                            case "3":
                                FreeUser = false;
                                EliteUser = true;
                                EnableNewsFeature = false;
                                HaveInputNews = false;
                                break;
                            case "4":
                                FreeUser = false;
                                EliteUser = true;
                                EnableNewsFeature = true;
                                HaveInputNews = false;
                                MadPickUser = true;
                                break;
                        }
                        break;
                    default:
                        // Trim and ToUpper make " t " and "True" both grant; any other text, such
                        // as "1" or "yes", grants nothing.
                        switch (part[i].ToUpper().Trim())
                        {
                            case "T":
                            case "TRUE":
                            {
                                // The cast makes the enum's numbers match field positions, e.g.
                                // part[11]="T" adds Level2 (11) and part[29]="TRUE" adds CyberScan
                                // (29). Indices with no named member, such as 0, 1 or 26, still
                                // add an unnamed value.
                                UserPerms.Add((UserPermissions.Perms) i);
                                break;
                            }

                        }
                        break;
                }

            }

            // Free and trial tiers lose this fixed group of paid scans and news feeds. NYSE,
            // NASDAQ, AMEX, Level2 and CyberScan are not in it and survive. List.Remove drops only
            // the first occurrence, so an ILAN listed twice in field 9 leaves one copy.
            if (FreeUser)
            {
                UserPerms.Remove(UserPermissions.Perms.OL);
                UserPerms.Remove(UserPermissions.Perms.SP);
                UserPerms.Remove(UserPermissions.Perms.BFL);
                UserPerms.Remove(UserPermissions.Perms.OFL);
                UserPerms.Remove(UserPermissions.Perms.ILAN);
                UserPerms.Remove(UserPermissions.Perms.ESignal);

                UserPerms.Remove(UserPermissions.Perms.HighBid);
                UserPerms.Remove(UserPermissions.Perms.LowOffer);
                UserPerms.Remove(UserPermissions.Perms.BidStepUp);
                UserPerms.Remove(UserPermissions.Perms.OfferStepDown);
                UserPerms.Remove(UserPermissions.Perms.MacdDiversionUP);
                UserPerms.Remove(UserPermissions.Perms.QuickStrike);
                UserPerms.Remove(UserPermissions.Perms.Bollinger);
                UserPerms.Remove(UserPermissions.Perms.MacdDiversionDown);
                UserPerms.Remove(UserPermissions.Perms.Fausto);
                UserPerms.Remove(UserPermissions.Perms.TenK);
                UserPerms.Remove(UserPermissions.Perms.Briefing);
                UserPerms.Remove(UserPermissions.Perms.FlyOnTheWall);
                UserPerms.Remove(UserPermissions.Perms.BenZinga);
                UserPerms.Remove(UserPermissions.Perms.StreetInsider);
                UserPerms.Remove(UserPermissions.Perms.NewsActionAlerts);
                UserPerms.Remove(UserPermissions.Perms.CrossEMA);
                UserPerms.Remove(UserPermissions.Perms.PostBidUp);
                UserPerms.Remove(UserPermissions.Perms.PostOfferDown);
                UserPerms.Remove(UserPermissions.Perms.PostUP);
                UserPerms.Remove(UserPermissions.Perms.PostDown);
                UserPerms.Remove(UserPermissions.Perms.TrendBuy);
                UserPerms.Remove(UserPermissions.Perms.CCI);
                UserPerms.Remove(UserPermissions.Perms.ZeroZero8);
                UserPerms.Remove(UserPermissions.Perms.P7);
                UserPerms.Remove(UserPermissions.Perms.FilterPostBidAsks);
                UserPerms.Remove(UserPermissions.Perms.ApproachingEMA);
                UserPerms.Remove(UserPermissions.Perms.OneMinVolSpike);
                UserPerms.Remove(UserPermissions.Perms.EMASMAChannel);
                UserPerms.Remove(UserPermissions.Perms.MACDReversal);
                UserPerms.Remove(UserPermissions.Perms.EMASMACross);
                UserPerms.Remove(UserPermissions.Perms.Imbalance);
                UserPerms.Remove(UserPermissions.Perms.MOCImbalance);
                UserPerms.Remove(UserPermissions.Perms.Brazil);
                UserPerms.Remove(UserPermissions.Perms.PostMarketPullback);
                UserPerms.Remove(UserPermissions.Perms.GapAndBreak);
            }
            // Read after the stripping, so a free or trial user is never marked, whatever field 56
            // held.
            MOCImbalanceUser = UserPerms.Contains(UserPermissions.Perms.MOCImbalance);
        }
        /// <summary>
        /// Builds the same permission list from a login message. Products sets the tier flags, then
        /// each bit present in the Exchanges, News and Scans masks adds one permission, in that
        /// order, and free tiers are stripped last. Unlike the string overload, it leaves
        /// MOCImbalanceUser unchanged and never adds MOCImbalance, Brazil, PostMarketPullback or
        /// GapAndBreak.
        /// </summary>
        internal void SetPermissions(SignalMsg.Login msg)
        {
            UserPerms= new List<UserPermissions.Perms>();
                // Matches exact values only, so a Products value equal to none of the cases
                // changes no tier flag, and flags a case does not name keep their earlier values.
                // EliteScan, unlike record tier "2", does not touch EnableNewsFeature.
                switch (msg.Products)
                {
                    case Flags.UserProduct.FREE:
                        FreeUser = true;
                        EliteUser = false;
                        EnableNewsFeature = false;
                        break;
                    case Flags.UserProduct.TRIAL:
                        FreeUser = true;
                        EnableNewsFeature = false;
                        break;
                    case Flags.UserProduct.EliteScan:
                        EliteUser = true;
                        FreeUser = false;
                        HaveInputNews = true;
                        break;
                    case Flags.UserProduct.Premium:
                        FreeUser = false;
                        EliteUser = true;
                        EnableNewsFeature = false;
                        HaveInputNews = false;
                        break;
                    case Flags.UserProduct.MadPick:
                        FreeUser = false;
                        EliteUser = true;
                        EnableNewsFeature = false;
                        HaveInputNews = false;
                        MadPickUser = true;
                        break;
                }

                    // Each test is true only when every bit of the flag is set in the mask; e.g.
                    // an Exchanges mask holding NYSE and NASDAQ adds NYSE then NASDAQ, and not
                    // AMEX.
                    if ((msg.Exchanges & Flags.UserExchange.NYSE) == Flags.UserExchange.NYSE)
                        UserPerms.Add(UserPermissions.Perms.NYSE);
                    if ((msg.Exchanges & Flags.UserExchange.AMEX) == Flags.UserExchange.AMEX)
                        UserPerms.Add(UserPermissions.Perms.AMEX);
                    if ((msg.Exchanges & Flags.UserExchange.NASDAQ) == Flags.UserExchange.NASDAQ)
                        UserPerms.Add(UserPermissions.Perms.NASDAQ);

                    if ((msg.News & Flags.UserNews.Briefing) == Flags.UserNews.Briefing)
                        UserPerms.Add(UserPermissions.Perms.Briefing);
                    if ((msg.News & Flags.UserNews.Benzinga) == Flags.UserNews.Benzinga)
                        UserPerms.Add(UserPermissions.Perms.BenZinga);
                    if ((msg.News & Flags.UserNews.StreetInsider) == Flags.UserNews.StreetInsider)
                        UserPerms.Add(UserPermissions.Perms.StreetInsider);
                    if ((msg.News & Flags.UserNews.FlyOnTheWall) == Flags.UserNews.FlyOnTheWall)
                        UserPerms.Add(UserPermissions.Perms.FlyOnTheWall);
                    if ((msg.News & Flags.UserNews.tenK) == Flags.UserNews.tenK)
                        UserPerms.Add(UserPermissions.Perms.TenK);
                    if ((msg.News & Flags.UserNews.eSignal) == Flags.UserNews.eSignal)
                        UserPerms.Add(UserPermissions.Perms.ESignal);

                    // Both sides are cast to long so the mask test runs in 64-bit arithmetic.
                    // Several scan flags map to differently named permissions: MadPick7 to P7, IL
                    // to ILAN, Candlestick to ZeroZero8 and EmaBuyPointTrend to TrendBuy.
                    if (((long)msg.Scans & (long)Flags.UserScan.MadPick7) == (long)Flags.UserScan.MadPick7)
                        UserPerms.Add(UserPermissions.Perms.P7);
                    if (((long)msg.Scans & (long)Flags.UserScan.Spread) == (long)Flags.UserScan.Spread)
                        UserPerms.Add(UserPermissions.Perms.SP);
                    if (((long)msg.Scans & (long)Flags.UserScan.OpenLows) == (long)Flags.UserScan.OpenLows)
                        UserPerms.Add(UserPermissions.Perms.OL);
                    if (((long)msg.Scans & (long)Flags.UserScan.BelowFirstLow) == (long)Flags.UserScan.BelowFirstLow)
                        UserPerms.Add(UserPermissions.Perms.BFL);
                    if (((long)msg.Scans & (long)Flags.UserScan.OpenFirstLow) == (long)Flags.UserScan.OpenFirstLow)
                        UserPerms.Add(UserPermissions.Perms.OFL);
                    if (((long)msg.Scans & (long)Flags.UserScan.IL) == (long)Flags.UserScan.IL)
                        UserPerms.Add(UserPermissions.Perms.ILAN);
                    if (((long)msg.Scans & (long)Flags.UserScan.Level2) == (long)Flags.UserScan.Level2)
                        UserPerms.Add(UserPermissions.Perms.Level2);                    
                    if (((long)msg.Scans & (long)Flags.UserScan.HighBid) == (long)Flags.UserScan.HighBid)
                        UserPerms.Add(UserPermissions.Perms.HighBid);
                    if (((long)msg.Scans & (long)Flags.UserScan.LowOffer) == (long)Flags.UserScan.LowOffer)
                        UserPerms.Add(UserPermissions.Perms.LowOffer);
                    if (((long)msg.Scans & (long)Flags.UserScan.BidStepUp) == (long)Flags.UserScan.BidStepUp)
                        UserPerms.Add(UserPermissions.Perms.BidStepUp);
                    if (((long)msg.Scans & (long)Flags.UserScan.OfferStepDown) == (long)Flags.UserScan.OfferStepDown)
                        UserPerms.Add(UserPermissions.Perms.OfferStepDown);
                    if (((long)msg.Scans & (long)Flags.UserScan.MacdDiversionUp) == (long)Flags.UserScan.MacdDiversionUp)
                        UserPerms.Add(UserPermissions.Perms.MacdDiversionUP);
                    if (((long)msg.Scans & (long)Flags.UserScan.Macd15DiversionDown) == (long)Flags.UserScan.Macd15DiversionDown)
                        UserPerms.Add(UserPermissions.Perms.MacdDiversionDown);
                    if (((long)msg.Scans & (long)Flags.UserScan.Fausto) == (long)Flags.UserScan.Fausto)
                        UserPerms.Add(UserPermissions.Perms.Fausto);
                    if (((long)msg.Scans & (long)Flags.UserScan.Imbalance) == (long)Flags.UserScan.Imbalance)
                        UserPerms.Add(UserPermissions.Perms.Imbalance);
                    if (((long)msg.Scans & (long)Flags.UserScan.NewsActionAlerts) == (long)Flags.UserScan.NewsActionAlerts)
                        UserPerms.Add(UserPermissions.Perms.NewsActionAlerts);
                    // CyberScan is not in the free-tier group below, so CyberScanUser can be true
                    // for a free or trial user.
                    if (((long)msg.Scans & (long)Flags.UserScan.CyberScan) == (long)Flags.UserScan.CyberScan)
                        UserPerms.Add(UserPermissions.Perms.CyberScan);
                    if (((long)msg.Scans & (long)Flags.UserScan.QuickStrike) == (long)Flags.UserScan.QuickStrike)
                        UserPerms.Add(UserPermissions.Perms.QuickStrike);
                    if (((long)msg.Scans & (long)Flags.UserScan.BollingerBands) == (long)Flags.UserScan.BollingerBands)
                        UserPerms.Add(UserPermissions.Perms.Bollinger);
                    if (((long)msg.Scans & (long)Flags.UserScan.ScanCrossEMA) == (long)Flags.UserScan.ScanCrossEMA)
                        UserPerms.Add(UserPermissions.Perms.CrossEMA);
                    if (((long)msg.Scans & (long)Flags.UserScan.NewPostBidsUP) == (long)Flags.UserScan.NewPostBidsUP)
                        UserPerms.Add(UserPermissions.Perms.PostBidUp);
                    if (((long)msg.Scans & (long)Flags.UserScan.NewPostOffersDown) == (long)Flags.UserScan.NewPostOffersDown)
                        UserPerms.Add(UserPermissions.Perms.PostOfferDown);
                    if (((long)msg.Scans & (long)Flags.UserScan.NewPostUp) == (long)Flags.UserScan.NewPostUp)
                        UserPerms.Add(UserPermissions.Perms.PostUP);
                    if (((long)msg.Scans & (long)Flags.UserScan.NewPostDown) == (long)Flags.UserScan.NewPostDown)
                        UserPerms.Add(UserPermissions.Perms.PostDown);
                    if (((long)msg.Scans & (long)Flags.UserScan.EmaBuyPointTrend) == (long)Flags.UserScan.EmaBuyPointTrend)
                        UserPerms.Add(UserPermissions.Perms.TrendBuy);
                    if (((long)msg.Scans & (long)Flags.UserScan.CCI) == (long)Flags.UserScan.CCI)
                        UserPerms.Add(UserPermissions.Perms.CCI);
                    if (((long)msg.Scans & (long)Flags.UserScan.Candlestick) == (long)Flags.UserScan.Candlestick)
                        UserPerms.Add(UserPermissions.Perms.ZeroZero8);
                    if (((long)msg.Scans & (long)Flags.UserScan.PostBidAsks) == (long)Flags.UserScan.PostBidAsks)
                        UserPerms.Add(UserPermissions.Perms.FilterPostBidAsks);
                    if (((long)msg.Scans & (long) Flags.UserScan.ApproachingEMA) == (long) Flags.UserScan.ApproachingEMA)
                        UserPerms.Add(UserPermissions.Perms.ApproachingEMA);
                    if (((long)msg.Scans & (long) Flags.UserScan.OneMinVolSpike) == (long) Flags.UserScan.OneMinVolSpike)
                        UserPerms.Add(UserPermissions.Perms.OneMinVolSpike);
                    if (((long)msg.Scans & (long)Flags.UserScan.EMASMAChannel) == (long)Flags.UserScan.EMASMAChannel)
                        UserPerms.Add(UserPermissions.Perms.EMASMAChannel);
                    if (((long)msg.Scans & (long)Flags.UserScan.MACDReversal) == (long)Flags.UserScan.MACDReversal)
                        UserPerms.Add(UserPermissions.Perms.MACDReversal);
                    if (((long)msg.Scans & (long)Flags.UserScan.EMASMACross) == (long)Flags.UserScan.EMASMACross)
                        UserPerms.Add(UserPermissions.Perms.EMASMACross);
                    // Same group as the string overload minus MOCImbalance, Brazil,
                    // PostMarketPullback and GapAndBreak, which this overload never adds anyway;
                    // Level2, the exchanges and CyberScan remain.
                    if (FreeUser)
            {
                UserPerms.Remove(UserPermissions.Perms.OL);
                UserPerms.Remove(UserPermissions.Perms.SP);
                UserPerms.Remove(UserPermissions.Perms.BFL);
                UserPerms.Remove(UserPermissions.Perms.OFL);
                UserPerms.Remove(UserPermissions.Perms.ILAN);
                UserPerms.Remove(UserPermissions.Perms.ESignal);

                UserPerms.Remove(UserPermissions.Perms.HighBid);
                UserPerms.Remove(UserPermissions.Perms.LowOffer);
                UserPerms.Remove(UserPermissions.Perms.BidStepUp);
                UserPerms.Remove(UserPermissions.Perms.OfferStepDown);
                UserPerms.Remove(UserPermissions.Perms.MacdDiversionUP);
                UserPerms.Remove(UserPermissions.Perms.QuickStrike);
                UserPerms.Remove(UserPermissions.Perms.Bollinger);
                UserPerms.Remove(UserPermissions.Perms.MacdDiversionDown);
                UserPerms.Remove(UserPermissions.Perms.Fausto);
                UserPerms.Remove(UserPermissions.Perms.TenK);
                UserPerms.Remove(UserPermissions.Perms.Briefing);
                UserPerms.Remove(UserPermissions.Perms.FlyOnTheWall);
                UserPerms.Remove(UserPermissions.Perms.BenZinga);
                UserPerms.Remove(UserPermissions.Perms.StreetInsider);
                UserPerms.Remove(UserPermissions.Perms.NewsActionAlerts);
                UserPerms.Remove(UserPermissions.Perms.CrossEMA);
                UserPerms.Remove(UserPermissions.Perms.PostBidUp);
                UserPerms.Remove(UserPermissions.Perms.PostOfferDown);
                UserPerms.Remove(UserPermissions.Perms.PostUP);
                UserPerms.Remove(UserPermissions.Perms.PostDown);
                UserPerms.Remove(UserPermissions.Perms.TrendBuy);
                UserPerms.Remove(UserPermissions.Perms.CCI);
                UserPerms.Remove(UserPermissions.Perms.ZeroZero8);
                UserPerms.Remove(UserPermissions.Perms.P7);
                UserPerms.Remove(UserPermissions.Perms.FilterPostBidAsks);
                UserPerms.Remove(UserPermissions.Perms.ApproachingEMA);
                UserPerms.Remove(UserPermissions.Perms.OneMinVolSpike);
                UserPerms.Remove(UserPermissions.Perms.EMASMAChannel);
                UserPerms.Remove(UserPermissions.Perms.MACDReversal);
                UserPerms.Remove(UserPermissions.Perms.EMASMACross);
                UserPerms.Remove(UserPermissions.Perms.Imbalance);
      
            }
        }
    }
}
