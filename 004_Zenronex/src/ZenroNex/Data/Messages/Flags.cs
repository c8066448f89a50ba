/*
 * Declares the coded values of a binary login message. Status and product are plain enums counted
 * from 0. Exchanges, news feeds and scans are bit-flag enums whose members combine with bitwise OR
 * into one number.
 */
namespace ZenroNex.Data.Messages
{
    /// <summary>
    /// Bit fields of a binary login message (SignalMsg.Login); UserInfo.SetPermissions turns
    /// them into UserPermissions.Perms.
    /// </summary>
    public class Flags
    {
        /// <summary>
        /// OK is 0, which is also the default value of this enum.
        /// </summary>
        public enum UserStatus
        {
            OK,
            Locked,
            INVALID,
            InvalidPassword
        }

        public enum UserProduct
        {
            FREE,
            TRIAL,
            EliteScan,
            Premium,
            MadPick
        }

        /// <summary>
        /// Each member is a separate bit, so a set of exchanges is their OR: NYSE | NASDAQ is 5,
        /// and all three together is 7.
        /// </summary>
        [System.Flags]
        public enum UserExchange
        {
            NYSE = 1,
            AMEX = 2,
            NASDAQ = 4
        }

        /// <summary>
        /// Six feed bits from 1 to 32; all of them together make 63.
        /// </summary>
        [System.Flags]
        public enum UserNews
        {
            Briefing = 1,
            Benzinga = 2,
            StreetInsider = 4,
            FlyOnTheWall = 8,
            tenK = 16,
            eSignal = 32
        }

        /// <summary>
        /// Backed by long because the top member uses bit 32, which an int cannot hold; bit 31 also
        /// stays positive (2147483648) only as a long.
        /// </summary>
        [System.Flags]
        public enum UserScan : long
        {
            MadPick7 = 1L << 0,
            Spread = 1L << 1,
            OpenLows = 1L << 2,
            BelowFirstLow = 1L << 3,
            OpenFirstLow = 1L << 4,
            IL = 1L << 5,
            Level2 = 1L << 6,
            HighBid = 1L << 7,
            LowOffer = 1L << 8,
            BidStepUp = 1L << 9,
            OfferStepDown = 1L << 10,
            MacdDiversionUp = 1L << 11,
            Macd15DiversionDown = 1L << 12,
            Fausto = 1L << 13,
            Imbalance = 1L << 14,
            NewsActionAlerts = 1L << 15,
            CyberScan = 1L << 16,
            QuickStrike = 1L << 17,
            BollingerBands = 1L << 18,
            ScanCrossEMA = 1L << 19,
            NewPostBidsUP = 1L << 20,
            NewPostOffersDown = 1L << 21,
            NewPostUp = 1L << 22,
            NewPostDown = 1L << 23,
            EmaBuyPointTrend = 1L << 24,
            CCI = 1L << 25,
            Candlestick = 1L << 26,
            PostBidAsks = 1L << 27,
            ApproachingEMA = 1L << 28,
            OneMinVolSpike = 1L << 29,
            EMASMAChannel = 1L << 30,
            MACDReversal = 1L << 31,
            /// <summary>
            /// The highest bit is 1L &lt;&lt; 32 = 4294967296; with bits 0 to 32 all set, the mask
            /// is 8589934591.
            /// </summary>
            EMASMACross = 1L << 32
        }
    }
}
