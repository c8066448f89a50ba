namespace QuadaVan.Controls
{
	/// <summary>
	/// 绘图方式
	/// Selects the painter used by ClockBoxSecond.OnPaintMethod.
	/// </summary>
	public enum OnPaintMethod
	{
		/// <summary>
		/// 画直线
		/// </summary>
		DrawLine,
		/// <summary>
		/// 画扇形
		/// </summary>
		DrawPie,
		/// <summary>
		/// 填充扇形
		/// </summary>
		FillPie,
		/// <summary>
		/// 画重复的直线
		/// </summary>
		DrawLine2
	}
}
