/*
 * Holds process-wide branding settings in static fields that start with built-in defaults.
 * LoadCobrandData first records the chosen cobrand ID in a text file through SaveCobrandIDtoFile.
 * It then asks NewZenronexDBDAL.GetCobrandInformation for a dictionary of settings plus a banner
 * list and copies them into the fields. For a free full user it then blanks the ad, logo and
 * banner values. Callers only read the static getters, so a load changes the values for every
 * caller at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NewZenronexDB;
using Zenronex;

namespace SignalActiveX.Data
{
    public class CobrandData
    {
        public enum CoBrandIDs
        {
            Zenronex = 0,
            Test = 1,
            CTU = 2,
            Lightspeed = 3,
            PrilaVan = 4,
            EvvaTro = 5,
            CaldaTra = 6,
            Dimension = 7,
            DimensionFree = 8,
            Jobs_com = 9,
            ElroNix = 10,
            CalmeNix = 11
        }

        private static string _programName = "Zenronex";
        public static string ProgramName
        {
            get { return _programName; }
        }
        private static string _programImage = "";
        public static string ProgramImage
        {
            get { return _programImage; }
        }
        private static bool _showBanner = true;
        public static bool ShowBanner
        {
            get { return _showBanner; }
        }
        private static List<CobrandBannerData> _bannerImgs = new List<CobrandBannerData>();
        public static List<CobrandBannerData> BannerImgs
        {
            get { return _bannerImgs; }
        }

        private static string _adText = "";
        public static string AdText
        {
            get { return _adText; }
        }
        private static string _logoLink = "www.scannervendor.example";
        public static string LogoLink
        {
            get { return _logoLink; }
        }
        private static string _cobrandName = "Zenronex";
        public static string CobrandName
        {
            get 
            {
                return _cobrandName;
            }
        }
        private static int _maxFormsAllowed = 1;
        public static int MaxFormsAllowed
        {
            get { return _maxFormsAllowed; }
        }

        

        /// <summary>
        /// Overwrites ZenronexCobrand.txt in the given folder (append is false) with one line: the
        /// user's NewZenronexID, then ~_~, then the ID. With NewZenronexID 42 and cobrandID 3 the
        /// line reads 42~_~3.
        /// </summary>
        public static void SaveCobrandIDtoFile(int cobrandID, string commAppFolder)
        {
            StreamWriter strw = new StreamWriter(Path.Combine(commAppFolder, "ZenronexCobrand.txt"), false);
            strw.WriteLine(ZenronexUser.Instance.NewZenronexID + "~_~" + cobrandID.ToString());
            strw.Close();
        }

        public static void LoadCobrandData(int cobrandid, string commAppFolder)
        {
            // The file is written before the lookup, so it holds the new ID even when the lookup
            // returns nothing.
            SaveCobrandIDtoFile(cobrandid, commAppFolder);
            List<CobrandBannerData> bdList = new List<CobrandBannerData>();
            Dictionary<string, object> temp = NewZenronexDBDAL.GetCobrandInformation(cobrandid, ref bdList);

            // An empty dictionary leaves every field as it was. A non-empty one must contain all
            // six keys, because the dictionary indexer throws on a missing key. showBanner must
            // also hold a boxed bool for the cast.
            if (temp.Count > 0)
            {
                _cobrandName = temp["cobrandName"].ToString();
                _adText = temp["adText"].ToString();
                _logoLink = temp["logoLink"].ToString();
                _maxFormsAllowed = Convert.ToInt32(temp["maxFormsAllowed"]);
                _programImage = temp["programImage"].ToString();
                _showBanner = (bool)temp["showBanner"];

                // BannerImgs now returns this new list, while any list obtained from BannerImgs
                // earlier still holds the old banners.
                _bannerImgs = bdList;

            

                if (ZenronexUser.Instance.FreeFullUser == true)
                {
                    _adText = string.Empty;
                    _logoLink = string.Empty;
                    _programImage = string.Empty;
                    _bannerImgs.Clear();
                    _showBanner = false;
                }
            }
        }
    }
}
