/*
 * Keeps one process-wide user record: credentials, account-type flags, symbol lists and a UserInfo
 * that takes its permissions from either a string array or a login message. Other classes read it
 * through Instance; the news client, for example, uses FreeUser and ActiveXUser to decide which
 * name it logs in with.
 */
using System;
using NewZenronexDB;
using Zenronex.Data;
using ZenroNex.Data.Messages;

namespace Zenronex
{
    public class ZenronexUser
    {
        private static ZenronexUser instance;
        private static object syncRoot = new Object();
        string _userName = "", _filterUserName = "";

        public string UserName
        {
            get { return _userName; }
            // The filter name copies the first real name and then keeps it. Setting "a" and then
            // "b" leaves the filter at "a". It is replaced again only while it is "" or "0".
            set
            {
                _userName = value;
                if (_filterUserName == "" || _filterUserName == "0")
                    _filterUserName = value;
            }
        }

        public string FilterUserName
        {
            get
            {
                // A stored "0" is given out as an empty string.
                if (_filterUserName == "0")
                {
                    return "";
                }
                return _filterUserName;
            }
        }

        public SymbolLists SymbolLists = new SymbolLists();

        public string UID = "";
        public string Password = "";
        public bool FreeFullUser = false;
        /// <summary>
        /// Defaults to true, so until it is changed the news login uses UserInfo.FreeUserID, unless
        /// ActiveXUser is set.
        /// </summary>
        public bool FreeUser = true;
        public bool ActiveXUser = false;
        public bool TrialUser = false;
        public int NewZenronexID = -1;

        public UserInfo UserInfo = new UserInfo();

        public static ZenronexUser Instance
        {
            get
            {

                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // The second check inside the lock makes sure two threads racing on the
                        // first access still create only one instance.
                        if (instance == null)
                            instance = new ZenronexUser();
                    }
                }

                return instance;
            }
        }

        internal void SetPermissions(string[] msg)
        {
            UserInfo.SetPermissions(msg);
        }

        internal void SetPermissions(SignalMsg.Login msg)
        {
            UserInfo.SetPermissions(msg);
        }

        public bool CyberScanUser
        {
            get { return UserInfo.CyberScanUser; }
        }
    }
}
