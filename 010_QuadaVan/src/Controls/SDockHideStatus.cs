/*
 * Three hide states for a docked object: None, Hiding and AutoShowing.
 */
namespace QuadaVan.Controls
{
	#region 枚举类型

	/// <summary>
	/// 停靠对象隐藏状态的枚举类型
	/// </summary>	
	public enum SDockHideStatus
	{
		None,
		Hiding,
		AutoShowing
	}

	#endregion

}
