namespace QuadaVan.Controls
{
	/// <summary>
	/// 工具条类型
	/// </summary>
	public enum ToolStripType
	{
		/// <summary>
		/// 垂直渐近
		/// </summary>
		VerticalGradient,
		/// <summary>
		/// 水平渐近
		/// </summary>
		HorizontalGradient,
		/// <summary>
		/// 平面色
		/// </summary>
		FlatColor,
		/// <summary>
		/// 图片
		/// </summary>
		Image,
		/// <summary>
		/// 系统
		/// </summary>
		System
	}
}
