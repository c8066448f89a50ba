namespace QuadaVan.Collections
{
	/// <summary>
	/// Left, Top, Right, Bottom を持つ物だけが実装
	/// </summary>
	public interface IRect
	{
		/// <summary>
		/// Right and Bottom are compared as values of their own, so implementers must keep them
		/// consistent with Left and Top.
		/// </summary>
		int Left{ get ; }
		int Top{ get ; }
		int Bottom{ get ; }
		int Right{ get ; }
	}

	/// <summary>
	/// 並べ替えの順序
	/// </summary>
	public enum SortOrder
	{
		/// <summary>
		/// 昇順
		/// </summary>
		Ascending = 0,
		/// <summary>
		/// 降順
		/// </summary>
		Descending = 1
	}
}
