/*
 * Holds a banner's image text, activity value and ID as settable properties.
 */
namespace NewZenronexDB
{
	public class CobrandBannerData
	{
		public string BannerImage { get; set; }
		public int BannerActivity { get; set; }
		public int BannerID { get; set; }
	}
}
