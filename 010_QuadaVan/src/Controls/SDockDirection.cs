namespace QuadaVan.Controls
{
	#region 枚举类型

	/// <summary>
	/// 对象方向的枚举类型  (Enumeration types object direction)
	/// </summary>
	public enum SDockDirection
	{
		/// <summary>
		/// Member order sets the numeric values, Top 0 to Right 3; reordering changes stored
		/// values.
		/// </summary>
		Top,
		Left,
		Bottom,
		Right
	}

	#endregion

}
