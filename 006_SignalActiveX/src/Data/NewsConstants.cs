/*
 * Defines the codes for news sources and news categories, plus a shared lookup from short codes to
 * an enum value and display text. LoadNewsConstants fills the static dictionary once, and later
 * calls return early because it is no longer empty. Enum values from 1 up are sources, and values
 * from 21000 up are categories. NewsData reads the dictionary to give a new form every entry as
 * its default setting.
 */
using System.Collections.Generic;

namespace SignalActiveX.Data
{
    /// <summary>
    /// Read-only pairing of an enum code with its display text; only code in this assembly can
    /// create one.
    /// </summary>
    public class NewsInfo
    {
        public string Display
        {
            get { return _display; }
        }
        private string _display = "";

        public NewsConstants.NewsSourceAndType SourceOrType
        {
            get { return _source; }
        }

        private NewsConstants.NewsSourceAndType _source;

        /// <summary>
        /// Stores both values as given; a null display string stays null.
        /// </summary>
        internal NewsInfo(NewsConstants.NewsSourceAndType sourceInfo, string displayString)
        {
            _display = displayString;
            _source = sourceInfo;
            
        }
    }
    

    public class NewsConstants
    {
        /// <summary>
        /// Shared and mutable, and empty until LoadNewsConstants runs. Keys are short codes such as
        /// BW or FR10K, compared case-sensitively by the default comparer.
        /// </summary>
        public static Dictionary<string, NewsInfo> NewsCategoriesAndSources = new Dictionary<string, NewsInfo>();

        public static void LoadNewsConstants()
        {
            // Add throws on a duplicate key, so without this check a second call would throw
            // ArgumentException at the first code.
            if (NewsCategoriesAndSources.Count > 0) return;
            // Sources come first; each maps a two-letter code to a value in the low enum range.
            NewsCategoriesAndSources.Add("BW", new NewsInfo(NewsSourceAndType.BusinessWire, "Business Wire"));
            NewsCategoriesAndSources.Add("PR", new NewsInfo(NewsSourceAndType.PRNewsWire, "PR Newswire"));
            NewsCategoriesAndSources.Add("MW", new NewsInfo(NewsSourceAndType.MarketWire, "Market Wire"));
            NewsCategoriesAndSources.Add("FW", new NewsInfo(NewsSourceAndType.FlyOnTheWall, "Fly on the Wall"));
            NewsCategoriesAndSources.Add("PZ", new NewsInfo(NewsSourceAndType.GlobalNewsWire, "Global Newswire"));
            NewsCategoriesAndSources.Add("BF", new NewsInfo(NewsSourceAndType.Briefing, "Briefing"));
            NewsCategoriesAndSources.Add("ED", new NewsInfo(NewsSourceAndType.TenKWizard, "10K Wizard"));
            NewsCategoriesAndSources.Add("CC", new NewsInfo(NewsSourceAndType.CCNMathews, "CCN Mathews"));
            NewsCategoriesAndSources.Add("CW", new NewsInfo(NewsSourceAndType.CanadaNewsWire, "Canada Newswire"));
            NewsCategoriesAndSources.Add("SI", new NewsInfo(NewsSourceAndType.StreetInsider, "Street Insider"));
            NewsCategoriesAndSources.Add("BZ", new NewsInfo(NewsSourceAndType.Benzinga, "Benzinga"));

            // Categories from here on; their values start at 21000, so they never overlap the
            // source values.
            NewsCategoriesAndSources.Add("ER", new NewsInfo(NewsSourceAndType.EarningsRelease, "Earnings Release"));
            NewsCategoriesAndSources.Add("GUI", new NewsInfo(NewsSourceAndType.Guidance, "Guidance"));
            NewsCategoriesAndSources.Add("SSS", new NewsInfo(NewsSourceAndType.SameStoreSales, "Same Store Sales"));
            NewsCategoriesAndSources.Add("RU", new NewsInfo(NewsSourceAndType.Upgrades, "Upgrades"));
            NewsCategoriesAndSources.Add("RD", new NewsInfo(NewsSourceAndType.Downgrades, "Downgrades"));
            NewsCategoriesAndSources.Add("RR", new NewsInfo(NewsSourceAndType.Reiterate, "Reiterate"));
            NewsCategoriesAndSources.Add("RI", new NewsInfo(NewsSourceAndType.Initiated, "Initiated"));
            NewsCategoriesAndSources.Add("TR", new NewsInfo(NewsSourceAndType.TargetRaised, "Target Raised"));
            NewsCategoriesAndSources.Add("TL", new NewsInfo(NewsSourceAndType.TargetLowered, "Target Lowered"));
            
            NewsCategoriesAndSources.Add("RA", new NewsInfo(NewsSourceAndType.AgencyRating, "Agency Rating"));
            NewsCategoriesAndSources.Add("MNA", new NewsInfo(NewsSourceAndType.MNA, "Mergers & Acquisitions"));
            NewsCategoriesAndSources.Add("TS", new NewsInfo(NewsSourceAndType.MNASpeculation, "MNA Speculation"));

            NewsCategoriesAndSources.Add("SR", new NewsInfo(NewsSourceAndType.StockRumors, "Stock Rumors"));
            NewsCategoriesAndSources.Add("BB", new NewsInfo(NewsSourceAndType.Buyback, "Buyback"));
            NewsCategoriesAndSources.Add("OFF", new NewsInfo(NewsSourceAndType.Offering, "Offering"));
            NewsCategoriesAndSources.Add("DIV", new NewsInfo(NewsSourceAndType.Dividends, "Dividends"));
            NewsCategoriesAndSources.Add("SPL", new NewsInfo(NewsSourceAndType.Splits, "Stock Splits"));
            
            NewsCategoriesAndSources.Add("FDA", new NewsInfo(NewsSourceAndType.FDA, "FDA"));
            NewsCategoriesAndSources.Add("DD", new NewsInfo(NewsSourceAndType.DrugData, "Drug Data"));
            
            NewsCategoriesAndSources.Add("BAR", new NewsInfo(NewsSourceAndType.Barrons, "Barron's"));
            NewsCategoriesAndSources.Add("MM", new NewsInfo(NewsSourceAndType.MadMoney, "Mad Money"));
            NewsCategoriesAndSources.Add("RES", new NewsInfo(NewsSourceAndType.Restructure, "Restructure"));
            NewsCategoriesAndSources.Add("BAN", new NewsInfo(NewsSourceAndType.Bankruptcy, "Bankruptcy"));

            // Filing categories; the keys drop the dashes shown in the display text, so FR6K is
            // shown as Form 6-K.
            NewsCategoriesAndSources.Add("FR3", new NewsInfo(NewsSourceAndType.Form3, "Form 3"));
            NewsCategoriesAndSources.Add("FR4", new NewsInfo(NewsSourceAndType.Form4, "Form 4"));
            NewsCategoriesAndSources.Add("FR144", new NewsInfo(NewsSourceAndType.Form144, "Form 144"));
            NewsCategoriesAndSources.Add("FR6K", new NewsInfo(NewsSourceAndType.Form6K, "Form 6-K"));
            NewsCategoriesAndSources.Add("FR8K", new NewsInfo(NewsSourceAndType.Form8K, "Form 8-K"));
            NewsCategoriesAndSources.Add("FR10K", new NewsInfo(NewsSourceAndType.Form10K, "Form 10-K"));
            NewsCategoriesAndSources.Add("FR10Q", new NewsInfo(NewsSourceAndType.Form10Q, "Form 10-Q"));
            NewsCategoriesAndSources.Add("SC13D", new NewsInfo(NewsSourceAndType.FormSC13D, "Form SC-13D"));
            NewsCategoriesAndSources.Add("SC13F", new NewsInfo(NewsSourceAndType.FormSC13F, "Form SC-13F"));
            NewsCategoriesAndSources.Add("SC13G", new NewsInfo(NewsSourceAndType.FormSC13G, "Form SC-13G"));

            NewsCategoriesAndSources.Add("OT", new NewsInfo(NewsSourceAndType.Other, "Other"));         
        }

        /// <summary>
        /// NewsData.NewsSettingsStr writes these values out as numbers, so changing a value or
        /// inserting a member ahead of others changes the numbers in any string already produced.
        /// </summary>
        public enum NewsSourceAndType
        {
            /// <summary>
            /// Sources count up by one from 1, so the eleven members take the values 1 to 11.
            /// </summary>
            BusinessWire = 1,
            PRNewsWire,
            MarketWire,
            FlyOnTheWall,
            GlobalNewsWire,
            Briefing,
            TenKWizard,
            CanadaNewsWire,
            CCNMathews,
            StreetInsider,
            Benzinga,

            /// <summary>Marks "all categories" in a news window's selection; no news item has it.</summary>
            Categories = 20000,

            /// <summary>
            /// Categories count up by one from here: StockRumors is 21001, and TargetLowered, the
            /// 35th member, is 21034. Adding new members at the end keeps the existing numbers.
            /// </summary>
            EarningsRelease = 21000,
            StockRumors,
            Initiated,
            Reiterate,
            Downgrades,
            Upgrades,
            AgencyRating,
            MNA,
            Splits,
            Buyback,
            Dividends,
            Restructure,
            Bankruptcy,
            SameStoreSales,
            Guidance,
            FDA,
            Form3,
            Form4,
            Form144,
            Form6K,
            Form8K,
            Form10K,
            Form10Q,
            FormSC13D,
            FormSC13F,
            FormSC13G,
            DrugData,
            Offering,
            MNASpeculation,
            /// <summary>
            /// Has no entry in NewsCategoriesAndSources, so new forms never get it by default.
            /// </summary>
            PrivateEquity,
            Other,
            Barrons,
            MadMoney,
            TargetRaised,
            TargetLowered,

            /// <summary>The first category value: codes from here on are categories, not sources.</summary>
            Category_General = EarningsRelease
        }

    }

}
