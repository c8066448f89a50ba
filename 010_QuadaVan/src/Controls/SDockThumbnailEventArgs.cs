/*
 * Event data carrying one double progress value, set in the constructor and exposed read-only
 * through ProgressValue.
 */
using System;

namespace QuadaVan.Controls
{
    public class SDockThumbnailEventArgs : EventArgs
    {
        private double progressValue;

        public SDockThumbnailEventArgs(double pValue)
        {
            this.progressValue = pValue;
        }

        public double ProgressValue
        {
            get { return this.progressValue; }
        }
    }
}
