using System;
using System.Drawing;

namespace QuadaVan.Drawing
{
	public static class DrawingUtility
	{
		/// <summary>
		/// Display name of a colour that has no name of its own: "#RRGGBB", with the alpha in
		/// front ("#AARRGGBB") when the colour is not opaque.
		/// </summary>
		public static string ColorToName(Color color)
		{
			if (color.A == 255)
			{
				return String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
			}
			return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
		}
	}
}
