using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace QuadaVan.Drawing
{
	/// <summary>
	/// Reads the icons stored in an executable or DLL through shell32's ExtractIconEx. Where
	/// shell32 or the file is absent it returns no icons, so callers fall back to placeholders.
	/// </summary>
	public static class IconHandler
	{
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		private static extern int ExtractIconEx(string file, int index, IntPtr[] large, IntPtr[] small, int count);

		public static Icon[] IconsFromFile(string path, IconSize size)
		{
			try
			{
				int count = ExtractIconEx(path, -1, null, null, 0);
				if (count <= 0)
				{
					return new Icon[0];
				}
				IntPtr[] handles = new IntPtr[count];
				if (size == IconSize.Large)
				{
					ExtractIconEx(path, 0, handles, null, count);
				}
				else
				{
					ExtractIconEx(path, 0, null, handles, count);
				}
				Icon[] icons = new Icon[count];
				for (int i = 0; i < count; i++)
				{
					icons[i] = handles[i] == IntPtr.Zero ? null : Icon.FromHandle(handles[i]);
				}
				return icons;
			}
			catch (DllNotFoundException)
			{
				return new Icon[0];
			}
			catch (EntryPointNotFoundException)
			{
				return new Icon[0];
			}
		}
	}
}
