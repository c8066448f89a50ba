namespace QuadaVan.Drawing
{
	/// <summary>
	/// Icon名称
	/// </summary>
	public enum IconName
	{
		/// <summary>
		/// 未定义
		/// </summary>
		Null,
		/// <summary>
		/// 文档
		/// </summary>
		Document,
		/// <summary>
		/// 关闭的文件夹
		/// </summary>
		ClosedFolder,
		/// <summary>
		/// The name is spelled OpendFolder; renaming it breaks code that uses this name.
		/// </summary>
		OpendFolder,
		/// <summary>
		/// 编译ES图标
		/// </summary>
		CompileES
	}
}
