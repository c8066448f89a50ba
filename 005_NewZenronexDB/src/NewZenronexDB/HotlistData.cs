/*
 * Holds a hotlist's send and web configs, its sort column and its sort order.
 */
namespace NewZenronexDB
{
	public class HotlistData
	{
		public string SendConfig { get; set; }
		public string WebConfig { get; set; }
		public string SortBy { get; set; }
		public string SortOrder { get; set; }
	}
}
