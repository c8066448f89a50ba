namespace QuadaVan.Controls
{
	#region 枚举类型

	/// <summary>
	/// Pane所在的位置  (Pane枚举类型位置)
	/// </summary>
	internal enum SDockPaneLocation
	{		
		/// <summary>
		/// Internal, so these values never appear in the public API.
		/// </summary>
		None,//Undefined location
		InBay,//In Form.InBay
		Hiding,//In Form.BaysHiding
		InForm//In Form
	}

	#endregion

}
