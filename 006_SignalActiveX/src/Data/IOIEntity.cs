/*
 * Turns one pipe-split record into a read-only signal, where the first field picks which of two
 * field layouts the rest of the record follows.
 */
using System;

namespace SignalActiveX.Data
{
    internal class IOIEntity
    {
        private string _symbol = "";
        private double _imbalanceOrBidIndicator;
        private double _ratioOrAskIndicator;
        private double _lastPrice;
        private DateTime _time = DateTime.Now;
        private double _prevClose;
        private int _inputType = 1;

        public string Symbol
        {
            get { return _symbol; }
        }
        public double ImbalanceOrBidIndicator{
            get { return _imbalanceOrBidIndicator;}
        }
        public double RatioOrAskIndicatory{
            get{return _ratioOrAskIndicator;}
        }        
        public double LastPrice{
            get{return _lastPrice;}
        }
        public DateTime Time{
            get{return _time;}
        }
        
        public double PrevClose
        {
            get { return _prevClose; }
        }
        public int InputType
        {
            get { return _inputType; }
        }

        /// <summary>
        /// Fields are parsed with the current culture; a missing field or unparsable text throws
        /// out of the constructor.
        /// </summary>
        public IOIEntity(string[] data)
        {
            _inputType = int.Parse(data[0]);
            _symbol = data[1];
            // Type 1 reads indicators from fields 2 and 3 and time from 4; any other type swaps
            // them and adds previous close, so {"2","X","1.5","0.8","10",time} gives
            // ImbalanceOrBid 0.8, RatioOrAsk 1.5, PrevClose 10.
            if (_inputType == 1)
            {
                _imbalanceOrBidIndicator = double.Parse(data[2]);
                _ratioOrAskIndicator = double.Parse(data[3]);
                _time = DateTime.Parse(data[4]);
            }
            else
            {
                _imbalanceOrBidIndicator = double.Parse(data[3]);
                _ratioOrAskIndicator = double.Parse(data[2]);
                _time = DateTime.Parse(data[5]);
                _prevClose = double.Parse(data[4]);
            }
        }
    }
}
