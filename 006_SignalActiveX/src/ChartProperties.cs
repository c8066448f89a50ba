/*
 * Built either from an ID alone, keeping the defaults, or with every value given.
 */
using System.Drawing;

namespace SignalActiveX
{
    /// <summary>
    /// Saved position, size and kind of one chart window.
    /// </summary>
    public class ChartProperties
    {
        public int ChartID;
        public Size ChartSize = new Size(850, 500);
        public Point ChartLocation = new Point(100, 100);
        public ESignalTypes FormType;

        /// <summary>
        /// Keeps the 850×500 size at (100, 100) and leaves FormType at the zero value of
        /// ESignalTypes.
        /// </summary>
        public ChartProperties(int chartID)
        {
            ChartID = chartID;
        }

        public ChartProperties(int chartID, Size size, Point location, ESignalTypes type)
        {
            ChartID = chartID;
            ChartSize = size;
            ChartLocation = location;
            FormType = type;
        }
    }
}
