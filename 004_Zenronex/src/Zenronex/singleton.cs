/*
 * Keeps one process-wide store of session and report values. The static readonly field is built
 * when the class is initialized, and the private constructor stops other code from creating
 * instances with new, so GetCurrentSingleton returns the same object each time. Each value is a
 * private field behind a read-write property that stores whatever it is given, with no checks and
 * no locking. Roles is the only computed property: it splits UserData on commas each time it is
 * read. The Serializable attribute lets the runtime serializer copy every field, and a
 * deserialized copy is a separate object from the shared one.
 */
namespace Zenronex
{
    using System;

    [Serializable]
    public sealed class singleton
    {
        /// <summary>
        /// Flag fields start false, the default, and change only through their matching properties.
        /// </summary>
        private bool bAuthorized;
        private bool bIsSysop;
        private bool bIsAdmin;
        private bool bSortAscending;
        private bool bLoadReport;
        private bool bParamLoaded;
        /// <summary>
        /// Backs iFcc_cableid and starts at 0, the only int among the station values.
        /// </summary>
        private int fcc_cableid;
        /// <summary>
        /// Created once during type initialization; readonly keeps it from being replaced
        /// afterwards.
        /// </summary>
        private static readonly singleton oSingleton = new singleton();
        private string appDir = "";
        /// <summary>
        /// Defaults to demo, so Roles returns the single entry "demo" until UserData is set.
        /// </summary>
        private string userData = "demo";
        /// <summary>
        /// Overwritten on every Roles read, so this initial empty array is never returned.
        /// </summary>
        private string[] roles = new string[0];
        private string username = string.Empty;
        private string password = string.Empty;
        private string clientCode = "";
        private string lastName = "";
        private string firstName = "";
        private string reportFile = "";
        private string reportFileName = "";
        private string stationid = string.Empty;
        private string station = string.Empty;
        private string dash = string.Empty;
        private string fcc_fac_callsign = string.Empty;
        /// <summary>
        /// Numeric-looking station values are kept as text and start at "0" instead of empty.
        /// </summary>
        private string fcc_fac_id = "0";
        private string fcc_fac_service = string.Empty;
        private string media = string.Empty;
        private string aff1 = string.Empty;
        private string aff2 = string.Empty;
        private string fcc_fac_channel = "0";
        private string fcc_fac_frequency = "0";
        private string fcc_fac_type = string.Empty;
        private string timezone = string.Empty;
        private string rstations = string.Empty;
        private string test = string.Empty;
        private string nationalstation = string.Empty;
        private string repcode = string.Empty;
        private string tapeformat = string.Empty;
        private string stationformat = string.Empty;
        /// <summary>
        /// Ranking statistics come in groups of total, rank and ranked fields, all text and all
        /// starting empty.
        /// </summary>
        private string air_total = string.Empty;
        private string air_rank = string.Empty;
        private string air_ranked = string.Empty;
        private string mg_total = string.Empty;
        private string mg_rank = string.Empty;
        private string mg_ranked = string.Empty;
        private string pi_total = string.Empty;
        private string pi_rank = string.Empty;
        private string pi_ranked = string.Empty;
        private string gpi_total = string.Empty;
        private string gpi_rank = string.Empty;
        private string gpi_ranked = string.Empty;
        private string mgross_total = string.Empty;
        private string mgross_rank = string.Empty;
        private string mgross_ranked = string.Empty;
        private string sgross_total = string.Empty;
        private string sgross_rank = string.Empty;
        private string sgross_ranked = string.Empty;

        /// <summary>
        /// Private, so code outside the class cannot create instances with new; oSingleton is the
        /// only instance built here.
        /// </summary>
        private singleton()
        {
        }

        /// <summary>
        /// Stored as given; nothing in this class reads or checks the path.
        /// </summary>
        public string AppDir
        {
            get
            {
                return this.appDir;
            }
            set
            {
                this.appDir = value;
            }
        }

        /// <summary>
        /// A static property rather than a method, so callers read it without parentheses and
        /// always get oSingleton.
        /// </summary>
        public static singleton GetCurrentSingleton
        {
            get
            {
                return oSingleton;
            }
        }

        /// <summary>
        /// LoadReport and ParamLoaded are plain flags; setting one has no effect on any other
        /// member.
        /// </summary>
        public bool LoadReport
        {
            get
            {
                return this.bLoadReport;
            }
            set
            {
                this.bLoadReport = value;
            }
        }

        public bool ParamLoaded
        {
            get
            {
                return this.bParamLoaded;
            }
            set
            {
                this.bParamLoaded = value;
            }
        }

        /// <summary>
        /// Splits UserData on commas at every read and stores the result in roles. For example,
        /// "admin,user" gives two entries, "a, b" keeps the space in " b", an empty UserData gives
        /// one empty string, and a null UserData throws NullReferenceException.
        /// </summary>
        public string[] Roles
        {
            get
            {
                this.roles = this.userData.Split(new char[] { ',' });
                return this.roles;
            }
        }

        /// <summary>
        /// sAff1 and sAff2 each wrap their own field; null is stored and returned as given.
        /// </summary>
        public string sAff1
        {
            get
            {
                return this.aff1;
            }
            set
            {
                this.aff1 = value;
            }
        }

        public string sAff2
        {
            get
            {
                return this.aff2;
            }
            set
            {
                this.aff2 = value;
            }
        }

        /// <summary>
        /// Properties with the s prefix store and return their string fields unchanged, with no
        /// trimming or validation.
        /// </summary>
        public string sDash
        {
            get
            {
                return this.dash;
            }
            set
            {
                this.dash = value;
            }
        }

        public string sFcc_fac_callsign
        {
            get
            {
                return this.fcc_fac_callsign;
            }
            set
            {
                this.fcc_fac_callsign = value;
            }
        }

        /// <summary>
        /// Starts at "0"; because the value is text, no check makes sure a number is stored.
        /// </summary>
        public string sFcc_fac_channel
        {
            get
            {
                return this.fcc_fac_channel;
            }
            set
            {
                this.fcc_fac_channel = value;
            }
        }

        /// <summary>
        /// Starts at "0" and, like the channel, takes any text.
        /// </summary>
        public string sFcc_fac_frequency
        {
            get
            {
                return this.fcc_fac_frequency;
            }
            set
            {
                this.fcc_fac_frequency = value;
            }
        }

        /// <summary>
        /// Starts at "0", unlike the other string identifiers, which start empty.
        /// </summary>
        public string sFcc_fac_id
        {
            get
            {
                return this.fcc_fac_id;
            }
            set
            {
                this.fcc_fac_id = value;
            }
        }

        public string sFcc_fac_service
        {
            get
            {
                return this.fcc_fac_service;
            }
            set
            {
                this.fcc_fac_service = value;
            }
        }

        public string sFcc_fac_type
        {
            get
            {
                return this.fcc_fac_type;
            }
            set
            {
                this.fcc_fac_type = value;
            }
        }

        public string sMedia
        {
            get
            {
                return this.media;
            }
            set
            {
                this.media = value;
            }
        }

        public string sNationalstation
        {
            get
            {
                return this.nationalstation;
            }
            set
            {
                this.nationalstation = value;
            }
        }

        public string sRepcode
        {
            get
            {
                return this.repcode;
            }
            set
            {
                this.repcode = value;
            }
        }

        public string sRstations
        {
            get
            {
                return this.rstations;
            }
            set
            {
                this.rstations = value;
            }
        }

        /// <summary>
        /// Wraps station, while sStationID wraps the separate stationid field; setting one does not
        /// change the other.
        /// </summary>
        public string sStation
        {
            get
            {
                return this.station;
            }
            set
            {
                this.station = value;
            }
        }

        public string sStationformat
        {
            get
            {
                return this.stationformat;
            }
            set
            {
                this.stationformat = value;
            }
        }

        /// <summary>
        /// Wraps stationid, which is independent of station.
        /// </summary>
        public string sStationID
        {
            get
            {
                return this.stationid;
            }
            set
            {
                this.stationid = value;
            }
        }

        public string sTapeformat
        {
            get
            {
                return this.tapeformat;
            }
            set
            {
                this.tapeformat = value;
            }
        }

        public string sTest
        {
            get
            {
                return this.test;
            }
            set
            {
                this.test = value;
            }
        }

        public string sTimezone
        {
            get
            {
                return this.timezone;
            }
            set
            {
                this.timezone = value;
            }
        }

        /// <summary>
        /// Starts false; nothing in this class sets it apart from this setter.
        /// </summary>
        public bool Authorized
        {
            get
            {
                return this.bAuthorized;
            }
            set
            {
                this.bAuthorized = value;
            }
        }

        public string ClientCode
        {
            get
            {
                return this.clientCode;
            }
            set
            {
                this.clientCode = value;
            }
        }

        public string FirstName
        {
            get
            {
                return this.firstName;
            }
            set
            {
                this.firstName = value;
            }
        }

        /// <summary>
        /// Defaults to 0, and any int is accepted.
        /// </summary>
        public int iFcc_cableid
        {
            get
            {
                return this.fcc_cableid;
            }
            set
            {
                this.fcc_cableid = value;
            }
        }

        /// <summary>
        /// IsAdmin and IsSysop are stored flags that do not depend on Roles or UserData.
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                return this.bIsAdmin;
            }
            set
            {
                this.bIsAdmin = value;
            }
        }

        public bool IsSysop
        {
            get
            {
                return this.bIsSysop;
            }
            set
            {
                this.bIsSysop = value;
            }
        }

        public string LastName
        {
            get
            {
                return this.lastName;
            }
            set
            {
                this.lastName = value;
            }
        }

        /// <summary>
        /// Holds the password text exactly as set; the getter returns the same string.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// ReportFile and ReportFileName are separate fields, and setting one leaves the other
        /// unchanged.
        /// </summary>
        public string ReportFile
        {
            get
            {
                return this.reportFile;
            }
            set
            {
                this.reportFile = value;
            }
        }

        public string ReportFileName
        {
            get
            {
                return this.reportFileName;
            }
            set
            {
                this.reportFileName = value;
            }
        }

        /// <summary>
        /// Starts false, so until it is set the flag reads as descending.
        /// </summary>
        public bool SortAscending
        {
            get
            {
                return this.bSortAscending;
            }
            set
            {
                this.bSortAscending = value;
            }
        }

        /// <summary>
        /// Each stat_ property maps to the field with the same stem, for example stat_air_rank to
        /// air_rank.
        /// </summary>
        public string stat_air_rank
        {
            get
            {
                return this.air_rank;
            }
            set
            {
                this.air_rank = value;
            }
        }

        public string stat_air_ranked
        {
            get
            {
                return this.air_ranked;
            }
            set
            {
                this.air_ranked = value;
            }
        }

        public string stat_air_total
        {
            get
            {
                return this.air_total;
            }
            set
            {
                this.air_total = value;
            }
        }

        public string stat_gpi_rank
        {
            get
            {
                return this.gpi_rank;
            }
            set
            {
                this.gpi_rank = value;
            }
        }

        public string stat_gpi_ranked
        {
            get
            {
                return this.gpi_ranked;
            }
            set
            {
                this.gpi_ranked = value;
            }
        }

        public string stat_gpi_total
        {
            get
            {
                return this.gpi_total;
            }
            set
            {
                this.gpi_total = value;
            }
        }

        public string stat_mg_rank
        {
            get
            {
                return this.mg_rank;
            }
            set
            {
                this.mg_rank = value;
            }
        }

        public string stat_mg_ranked
        {
            get
            {
                return this.mg_ranked;
            }
            set
            {
                this.mg_ranked = value;
            }
        }

        public string stat_mg_total
        {
            get
            {
                return this.mg_total;
            }
            set
            {
                this.mg_total = value;
            }
        }

        public string stat_mgross_rank
        {
            get
            {
                return this.mgross_rank;
            }
            set
            {
                this.mgross_rank = value;
            }
        }

        public string stat_mgross_ranked
        {
            get
            {
                return this.mgross_ranked;
            }
            set
            {
                this.mgross_ranked = value;
            }
        }

        public string stat_mgross_total
        {
            get
            {
                return this.mgross_total;
            }
            set
            {
                this.mgross_total = value;
            }
        }

        public string stat_pi_rank
        {
            get
            {
                return this.pi_rank;
            }
            set
            {
                this.pi_rank = value;
            }
        }

        public string stat_pi_ranked
        {
            get
            {
                return this.pi_ranked;
            }
            set
            {
                this.pi_ranked = value;
            }
        }

        public string stat_pi_total
        {
            get
            {
                return this.pi_total;
            }
            set
            {
                this.pi_total = value;
            }
        }

        public string stat_sgross_rank
        {
            get
            {
                return this.sgross_rank;
            }
            set
            {
                this.sgross_rank = value;
            }
        }

        public string stat_sgross_ranked
        {
            get
            {
                return this.sgross_ranked;
            }
            set
            {
                this.sgross_ranked = value;
            }
        }

        public string stat_sgross_total
        {
            get
            {
                return this.sgross_total;
            }
            set
            {
                this.sgross_total = value;
            }
        }

        /// <summary>
        /// Feeds Roles, so a new value shows on the next Roles read.
        /// </summary>
        public string UserData
        {
            get
            {
                return this.userData;
            }
            set
            {
                this.userData = value;
            }
        }

        /// <summary>
        /// Starts empty and is independent of FirstName, LastName and UserData.
        /// </summary>
        public string Username
        {
            get
            {
                return this.username;
            }
            set
            {
                this.username = value;
            }
        }
    }
}
