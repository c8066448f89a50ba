/*
 * Holds one order-book quote row as plain mutable properties. Each property reads and writes its
 * own private field with no checks, so null strings and zero or negative numbers are stored
 * exactly as given.
 */
namespace Zenronex
{
    public class Level2DataEntity
    {
        string _symbol;
        string _ecn;
        string _side;
        double _price;
        /// <summary>
        /// Size is the only integer field; prices are doubles, and nothing converts or rounds
        /// values between them.
        /// </summary>
        int _size;
        double _lastprice;
        double _adv;

        public string Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }
        public string Ecn
        {
            get { return _ecn; }
            set { _ecn = value; }
        }
        public string Side
        {
            get { return _side; }
            set { _side = value; }
        }
        public double Price
        {
            get { return _price; }
            set { _price = value; }
        }
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }
        public double LastPrice
        {
            get { return _lastprice; }
            set { _lastprice = value; }
        }
        public double ADV
        {
            get { return _adv; }
            set { _adv = value; }
        }
    }
}
