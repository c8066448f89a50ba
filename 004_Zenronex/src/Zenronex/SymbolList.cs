using System;
using System.Collections;

namespace Zenronex
{
    /// <summary>
    /// One named symbol list of SymbolLists. Symbols holds the symbols joined by commas, each
    /// added symbol after a comma, so the text may start with one.
    /// </summary>
    public class SymbolList
    {
        public string ListName;
        public string Symbols = "";

        public SymbolList(string listName)
        {
            ListName = listName;
        }

        public int SymbolID { get; set; }

        public void AddSymbol(string symbol)
        {
            Symbols += "," + symbol;
        }

        public void SetSymbols(ArrayList symbols)
        {
            Symbols = string.Join(",", symbols.ToArray());
        }

        public string[] GetSymbols()
        {
            return Symbols.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
