/*
 * Numbers the permissions so that each value is the field index that the string SetPermissions
 * overload casts to Perms. Reordering or inserting members therefore changes which record field
 * grants which permission.
 */
namespace Zenronex.Data
{
    public class UserPermissions
    {
        public enum Perms
        {
            /// <summary>
            /// Explicit values pin positions: SP starts at 2, Level2 at 11 leaves 10 for the tier
            /// field, and Imbalance at 27 and MOCImbalance at 56 skip 26 and 49 to 55.
            /// </summary>
            SP = 2,
            OL,
            BFL,
            OFL,
            NYSE,
            NASDAQ,
            AMEX,
            ILAN,
            Level2 = 11,
            ESignal,
            Sterling,
            Lightspeed,
            Choicetrade,
            HighBid,
            LowOffer,
            BidStepUp,
            OfferStepDown,
            MacdDiversionUP,
            MacdDiversionDown,
            Fausto,
            Briefing,
            TenK,
            FlyOnTheWall,
            Imbalance = 27,
            NewsActionAlerts,
            CyberScan,
            QuickStrike,
            Bollinger,
            CrossEMA,
            PostBidUp,
            PostOfferDown,
            PostUP,
            PostDown,
            TrendBuy,
            CCI,
            ZeroZero8,
            P7,
            FilterPostBidAsks,
            ApproachingEMA,
            OneMinVolSpike,
            EMASMAChannel,
            MACDReversal,
            EMASMACross,
            BenZinga,
            StreetInsider,
            MOCImbalance = 56,
            Brazil,
            PostMarketPullback,
            GapAndBreak,
            // Permissions that the program's windows check; they follow the last record index.
            DisplayBalanceSheetSettings,
            NASDAQGainersLosers,
            NYSEGainersLosers,
            INTELREPORTWINDOWS,
            COMPANYFILINGSWINDOWS,
            EDGARONLINEWINDOWS,
            STOCKINVESTORWINDOWS,
            BENZINGAWINDOWS,
        }
    }
}
