/*
 * Event data wrapping a single NewsEntity, set in the constructor and readable but not replaceable
 * through newsEntity.
 */
using System;

namespace Zenronex
{
    /// <summary>
    /// Summary description for NewsEventArgs.
    /// </summary>
    public class NewsEventArgs : EventArgs
    {
        private NewsEntity _newsEntity = null;
        public NewsEntity newsEntity
        {
            get { return _newsEntity; }
        }

        public NewsEventArgs(NewsEntity newsEntity)
		{
            _newsEntity = newsEntity;
		}
    }
}
