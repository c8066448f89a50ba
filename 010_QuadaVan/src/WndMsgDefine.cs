namespace QuadaVan
{
	/// <summary>
	/// Windows Message의 중복을 막기 위해 정의해둔 메시지 값입니다.
	/// </summary>
	public sealed class WndMsgDefine
	{
		public const int WM_PAINT			= 0x00F;
		public const int WM_ERASEBKGND		= 0x0014;
		public const int WM_SYSCOMMAND		= 0x0112;
		public const int SC_CLOSE			= 0xF060;
		public const int WM_SCROLL			= 0x0114;
		public const int WM_SETREDRAW		= 0x000B;
		//--------------------------------------
		public const int WmStartComposition	= 0x010D;
		public const int WmEndComposition	= 0x010E;
	}
}
