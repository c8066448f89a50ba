/*
 * Reads three strings from the record data in turn, as longitude, latitude and altitude, and
 * prints them separated by spaces.
 */
namespace Heijden.DNS
{
    public class RecordGPOS : Record
    {
        public string LONGITUDE;
        public string LATITUDE;
        public string ALTITUDE;

        public RecordGPOS(RecordReader rr)
        {
            // The three reads run one after another on the same reader, so their order decides
            // which field gets which value.
            this.LONGITUDE = rr.ReadString();
            this.LATITUDE = rr.ReadString();
            this.ALTITUDE = rr.ReadString();
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", this.LONGITUDE, this.LATITUDE, this.ALTITUDE);
        }
    }
}
