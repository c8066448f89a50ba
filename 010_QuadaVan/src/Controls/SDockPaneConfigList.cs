/*
 * Serializable data holders for a docking layout: two typed lists, and a record that describes one
 * tab page either by keyword or by type name and object name, together with its position. The
 * parsing constructor splits a string of the form (TypeFullName)ObjectName and marks input it
 * cannot split as unknown. The live page is attached afterwards through SetInstance and is not
 * serialized. The record also serves as a comparer that orders records by Index.
 */
#region
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters.Soap;
#endregion

namespace QuadaVan.Controls
{
    /// <summary>
    /// Concrete serializable subclass of a generic list; it adds no members.
    /// </summary>
    [Serializable]
    public sealed class SDockPaneConfigList : List<SDockPaneConfig>
    {

    }

    [Serializable]
    public sealed class SDockTabPageInfoList : List<SDockTabPageInfo>
    {
    }
    [Serializable]
    public sealed class SDockTabPageInfo : IComparer<SDockTabPageInfo>
    {
        string m_Keyword;
        string m_ObjectName;
        string m_TypeFullName;

        /// <summary>
        /// A record is a keyword entry, a type-plus-object-name entry, or unknown. Most constructor
        /// paths set the unused strings to empty, but the null-or-empty-key path of the
        /// three-argument constructor leaves them null.
        /// </summary>
        bool m_IsKeyword;
        bool m_IsUnknown;

        int m_Index;

        /// <summary>
        /// Excluded from serialization, so after deserialization Page is null until SetInstance is
        /// called again.
        /// </summary>
        [NonSerialized]
        private SDockTabPage _page;

        public SDockTabPageInfo()
        {
        }

        /// <summary>
        /// A null or empty key means the page is identified by objName and typeFullName; any other
        /// key makes a keyword entry and blanks both names. This constructor never sets IsUnknown.
        /// </summary>
        public SDockTabPageInfo(string key, string objName, string typeFullName, int index)
        {
            if (key == null || key.Length == 0)
            {
                m_Keyword = "";
                m_ObjectName = objName;
                m_TypeFullName = typeFullName;

                m_Index = index;
                m_IsKeyword = false;
            }
            else
            {
                m_Keyword = key;
                m_ObjectName = "";
                m_TypeFullName = "";
                m_Index = index;
                m_IsKeyword = true;
            }
        }

        public SDockTabPageInfo(string key, bool isKeyword, int index)
        {
            m_Index = index;
            // For a null or empty key only Index is set, the strings stay null, and IsKeyWord
            // stays false.
            if (key == null || key.Length == 0)
            {
                m_IsUnknown = true;
                return;
            }
            if (isKeyword)
            {
                m_Keyword = key;
                m_ObjectName = "";
                m_TypeFullName = "";

                m_IsKeyword = true;
                m_IsUnknown = false;
            }
            else
            {
                // Keys shorter than three characters are treated as unknown, with all strings
                // emptied.
                if (key.Length < 3)
                {
                    m_IsKeyword = false;
                    m_IsUnknown = true;
                    m_Keyword = "";
                    m_ObjectName = "";
                    m_TypeFullName = "";

                    return;
                }
                // The first character is skipped without being checked, and p0 > 0 requires a ')'
                // after it. Example: "(A.B)pane1" has ')' at 4, which gives TypeFullName "A.B"
                // from Substring(1, 3) and ObjectName "pane1" from Substring(5, 5).
                int p0 = key.IndexOf(')');
                if (p0 > 0)
                {
                    m_IsKeyword = false;
                    m_TypeFullName = key.Substring(1, p0 - 1);
                    m_ObjectName = key.Substring(p0 + 1, key.Length - p0 - 1);
                    m_Keyword = "";

                    m_IsUnknown = false;
                }
                else
                {
                    // With no ')' after the first character nothing is recovered, and the record
                    // is unknown.
                    m_TypeFullName = "";
                    m_ObjectName = "";
                    m_Keyword = "";

                    m_IsUnknown = true;
                    m_IsKeyword = false;
                }
            }
        }

        public int Index
        {
            get
            {
                return m_Index;
            }
        }
        public string Keyword
        {
            get
            {
                return m_Keyword;
            }
        }

        public string ObjectName
        {
            get
            {
                return m_ObjectName;
            }
        }

        public string TypeFullName
        {
            get
            {
                return m_TypeFullName;
            }
        }

        public bool IsKeyWord
        {
            get
            {
                return m_IsKeyword;
            }
        }

        public bool IsUnknown
        {
            get
            {
                return m_IsUnknown;
            }
        }





        public void SetInstance(SDockTabPage page)
        {
            _page = page;
        }

        internal SDockTabPage Page
        {
            get
            {
                return _page;
            }
        }

        #region IComparer<SDockTabPageInfo> 成员

        /// <summary>
        /// Uses only the two arguments, not this instance. The sign of the index difference gives
        /// ascending order: Index 3 against 5 returns -2, so x sorts first.
        /// </summary>
        public int Compare(SDockTabPageInfo x, SDockTabPageInfo y)
        {
            return x.m_Index - y.m_Index;
        }

        #endregion
    }

}
