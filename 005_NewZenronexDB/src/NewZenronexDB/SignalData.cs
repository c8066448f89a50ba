/*
 * Holds DisplayText, SecondID, ThirdID and Category values as settable properties.
 */
namespace NewZenronexDB
{
	public class SignalData
	{
		public string DisplayText { get; set; }
		public int SecondID { get; set; }
		public int ThirdID { get; set; }
		public int Category { get; set; }
	}
}
