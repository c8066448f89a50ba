/*
 * Reads one string from the record data into OWNER and prints it unchanged.
 */
namespace Heijden.DNS
{
    public class RecordNSAPPTR : Record
    {
        public string OWNER;

        public RecordNSAPPTR(RecordReader rr)
        {
            this.OWNER = rr.ReadString();
        }

        public override string ToString()
        {
            return string.Format("{0}", this.OWNER);
        }
    }
}
