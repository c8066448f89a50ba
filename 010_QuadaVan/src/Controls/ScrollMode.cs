namespace QuadaVan.Controls
{
	/// <summary>
	/// 滚动模式
	/// </summary>
	public enum ScrollMode
	{
		/// <summary>
		/// 虚拟
		/// </summary>
		Virtual,
		/// <summary>
		/// 真实
		/// </summary>
		Real
	}
}
