using System.Collections.Generic;

using ZenroNex.Data.Messages;
namespace Zenronex
{
    public class FilterList<T> : List<T> 
    {
        /// <summary>
        /// Per instance, so each FilterList keeps its own flag. Constructing a new
        /// list starts it at false.
        /// </summary>
        bool m_enforceKeysInDataTableConversion;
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
