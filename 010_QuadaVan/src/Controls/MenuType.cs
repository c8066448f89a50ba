namespace QuadaVan.Controls
{
	/// <summary>
	/// 菜单类别
	/// </summary>
	public enum MenuType
	{
		/// <summary>
		/// Vista类别
		/// </summary>
		Vista,
		/// <summary>
		/// Office类别
		/// </summary>
		Office,
		/// <summary>
		/// 自定义类别
		/// </summary>
		Custom,
		/// <summary>
		/// Flat类别
		/// </summary>
		Flat
	}
}
