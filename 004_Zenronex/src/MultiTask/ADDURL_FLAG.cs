/*
 * Flags for adding a URL: FIRST and ADDTOHISTORYANDCACHE share 0, and Max is int.MaxValue.
 */
namespace MultiTask
{
    public enum ADDURL_FLAG
    {
        ADDURL_FIRST = 0,
        ADDURL_ADDTOHISTORYANDCACHE = 0,
        ADDURL_ADDTOCACHE = 1,
        ADDURL_Max = 2147483647
    }
}
