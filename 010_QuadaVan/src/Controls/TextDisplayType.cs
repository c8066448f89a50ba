using System;

namespace QuadaVan.Controls
{
	/// <summary>
	/// 传入的Text的类形
	/// </summary>
	public enum TextDisplayType
	{
		/// <summary>
		/// Values are powers of two, 1, 2 and 4, so they can be tested as bits.
		/// </summary>
		String=1,
		Number=2,
		Date=4,
		/// <summary>
		/// Every kind, String, Number and Date together.
		/// </summary>
		All=String|Number|Date,
		AllInOne=All
	}
}
