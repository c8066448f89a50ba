/*
 * Turns one split news line into a record holding date, time, symbol, type, source, story codes,
 * description and resource ID. The constructor reads fixed positions 1 to 7 of the array, so the
 * array needs at least eight items; index 0 is never read. Some values are normalized while they
 * are copied: the timestamp is split into date and time text, three source codes are mapped to
 * one, and the resource ID is cut short and stripped of non-word characters. After construction,
 * ResourceID and StoryCodes cannot be changed, while every other property has a setter.
 */
namespace Zenronex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    public class NewsEntity
    {
        private string _date;
        private string _time;
        private string _symbol;
        private string _type;
        private string _source;
        private string _desc;
        private string _storyCodes = "";
        private string _resourceID = "";

        public NewsEntity(string[] strNews)
        {
            this._symbol = strNews[1];
            // DateTime.Parse uses the current culture and throws on text it cannot read as a date
            // and time.
            DateTime time = DateTime.Parse(strNews[2]);
            this._date = time.Date.ToString("yyyy/MM/dd");
            // TimeOfDay prints as hh:mm:ss, adding fractional seconds only when they are not zero.
            this._time = time.TimeOfDay.ToString();
            this._type = strNews[3];
            this._source = strNews[4];
            // Sources CE, CT and CJ are all stored as BF; any other source is kept as given.
            if (((this._source == "CE") || (this._source == "CT")) || (this._source == "CJ"))
            {
                this._source = "BF";
            }
            this._storyCodes = strNews[5];
            this._desc = strNews[6].Trim();
            this._resourceID = strNews[7];
            // Keeps only the text before the last "~_~", so "AB12~_~X" gives "AB12"; because the
            // test is > 0, a marker at the very start is left in place.
            if (this._resourceID.LastIndexOf("~_~") > 0)
            {
                this._resourceID = this._resourceID.Substring(0, this._resourceID.LastIndexOf("~_~"));
            }
            // Removes every non-word character (anything but letters, digits and underscore), so
            // "A-1.b" becomes "A1b".
            this._resourceID = Regex.Replace(this._resourceID, @"[\W]", "");
        }

        public string Date
        {
            get
            {
                return this._date;
            }
            set
            {
                this._date = value;
            }
        }

        public string Description
        {
            get
            {
                return this._desc;
            }
            set
            {
                this._desc = value;
            }
        }

        public string ResourceID
        {
            get
            {
                return this._resourceID;
            }
        }

        public string Source
        {
            get
            {
                return this._source;
            }
            set
            {
                this._source = value;
            }
        }

        public string StoryCodes
        {
            get
            {
                return this._storyCodes;
            }
        }

        public string Symbol
        {
            get
            {
                return this._symbol;
            }
            set
            {
                this._symbol = value;
            }
        }

        public string Time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }

        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
    }
}
