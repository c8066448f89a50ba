/*
 * A plain value holder. SendGainersLosers turns it into query parameters and leaves out MinVolume
 * or MinPrice when that string is empty.
 */
namespace Zenronex.Data
{
    /// <summary>The top gainers/losers request of one form in FilterServerClient.</summary>
    public class GainersLosersData
    {
        public int FormID;
        public bool NYSE;
        public bool NASDAQ;
        public string MinVolume;
        public string MinPrice;

        public GainersLosersData(int formID, bool nyse, bool nasdaq, string minVol, string minPrice)
        {
            FormID = formID;
            NYSE = nyse;
            NASDAQ = nasdaq;
            MinVolume = minVol;
            MinPrice = minPrice;
        }
    }
}
