namespace QuadaVan.Drawing
{
	/// <summary>
	/// Icon的尺寸
	/// </summary>
	public enum IconSize
	{
		/// <summary>
		/// 大图标
		/// </summary>
		Large,
		/// <summary>
		/// 小图标
		/// </summary>
		Small
	}
}
