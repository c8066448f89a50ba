/*
 * Holds two small value types: Signal pairs a signal ID with a numeric parameter, and LocalFilter
 * pairs a filter code with either a numeric or a text parameter. LocalFilter's parameter is chosen
 * by the constructor used, or by FromConfig when an entry is restored from saved settings.
 */
using Zenronex;

namespace Zenronex
{
    public class Signal
    {
        private int _signalID = -1;
        private double _parameter;

        public Signal(int signalID, double parameter)
        {
            _signalID = signalID;
            _parameter = parameter;
        }

        public int SignalID
        {
            get{ return _signalID; }
            set { _signalID = value; }
        }

        public double Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }
    }

    class LocalFilter
    {
        private int fileterCode = -1;
        private double para;
        private string paraStr = "";

        /// <summary>
        /// The numeric constructor leaves ParaStr empty and the text constructor leaves Para at 0,
        /// so a reader has to know which kind of filter it holds.
        /// </summary>
        public LocalFilter(int sCode, double p)
        {
            fileterCode = sCode;
            para = p;
        }

        public LocalFilter(int sCode, string p)
        {
            fileterCode = sCode;
            paraStr = p;
        }

        /// <summary>
        /// A filter read back from a saved config entry: the news filter 20500 keeps its text, as
        /// SignalAsyncQuery writes it (e.g. "NT/A~CT/B"); any other value must be a number.
        /// </summary>
        internal static LocalFilter FromConfig(int sCode, string p)
        {
            return sCode == 20500 ? new LocalFilter(sCode, p) : new LocalFilter(sCode, System.Convert.ToDouble(p));
        }

        public int FilterCode
        {
            get { return fileterCode; }
            set { fileterCode = value; }
        }

        public double Para
        {
            get { return para; }
            set { para = value; }
        }

        public string ParaStr
        {
            get { return paraStr; }
            set { paraStr = value; }
        }
    }
}
