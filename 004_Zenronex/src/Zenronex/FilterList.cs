using System.Collections.Generic;

using ZenroNex.Data.Messages;
namespace Zenronex
{
    public class FilterList<T> : List<T> 
    {
        /// <summary>
        /// Static, so the flag is shared by every FilterList of the same T. Constructing any new
        /// list resets it to false for all of them.
        /// </summary>
        static  bool m_enforceKeysInDataTableConversion;
        public FilterList()
        {
            m_enforceKeysInDataTableConversion = false;
        }
        public bool EnforceKeysInDataTableConversion
        {
            get
            {
                return m_enforceKeysInDataTableConversion;
            }
            set
            {
                m_enforceKeysInDataTableConversion = value;
            }
        }
    }
}
