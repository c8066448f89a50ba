/*
 * Holds one symbol's name, description, exchange and IPO data in public fields, with uppercase
 * properties that read and write those same fields.
 */
using System.Net.Mail;

namespace SymbolsDB
{
    public class Symbol
    {
        /// <summary>
        /// IPO starts false with IPOStart 0, while PreferredName and dtnExchange keep their
        /// empty-string defaults.
        /// </summary>
        public Symbol(string symbolName,string desc,string exchange)
        {
            SymbolName = symbolName;
            Description = desc;
            Exchange=exchange;
            IPO=false;
            IPOStart=0;
        }
        /// <summary>
        /// Every string field stays empty and IPO stays false.
        /// </summary>
        public Symbol()
        {
        }
        public string SymbolName="";
        public string Description="";
        public string Exchange="";
        public bool IPO;
        public int IPOStart;
        public string PreferredName="";
        private string dtnExchange="";

        public string NAME
        {
            get{ return SymbolName;}
            set{SymbolName=value;}
        }
        
        public string EXCHANGE
        {
            get { return Exchange; }
            set { Exchange = value; }
        }
        public string PREFERRED_NAME
        {
            get { return PreferredName; }
            set { PreferredName = value; }
        }
        /// <summary>
        /// The only access to the private dtnExchange field.
        /// </summary>
        public string DTNEXCHANGE
        {
            get { return dtnExchange; }
            set { dtnExchange = value; }
        }
    }
}
