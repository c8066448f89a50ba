/*
 * Builds a small and a large icon table, keyed by IconName, when the type initializes. Each table
 * first gets a generated placeholder under IconName.Null. Its other entries are taken by index
 * from the icons extracted from shell32.dll, and any missing index falls back to the placeholder.
 * The placeholder must be added first, because SetImage reads it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace QuadaVan.Drawing
{
	public class IconManager
	{
        /// <summary>小アイコン</summary>
        public static Dictionary<IconName, Icon> SmallImages
        {
            get { return _smallIcons; }
        }

        /// <summary>大アイコン</summary>
        public static Dictionary<IconName, Icon> LargeImages
        {
            get { return _largeIcons; }
        }

        /// <summary>
        /// Static initializers run in textual order, so the small table is built before the large
        /// one.
        /// </summary>
        static Dictionary<IconName, Icon> _smallIcons = CreateTables(IconSize.Small);
        static Dictionary<IconName, Icon> _largeIcons = CreateTables(IconSize.Large);

        static Dictionary<IconName, Icon> CreateTables(IconSize sz)
        {
            Dictionary<IconName, Icon> table = new Dictionary<IconName, Icon>();
            if (sz == IconSize.Small)
            {
                table.Add(IconName.Null, Icon.FromHandle(GetNullImage(new Size(16, 16))));
            }
            else
            {
                table.Add(IconName.Null, Icon.FromHandle(GetNullImage(new Size(32, 32))));
            }

            // The source path is fixed, and the result may be null or shorter than the indices
            // used below.
            Icon[] icons = IconHandler.IconsFromFile(@"C:\WINDOWS\system32\shell32.dll", sz);
            SetImage(table, IconName.Document, icons, 70);
            SetImage(table, IconName.ClosedFolder, icons, 3);
            SetImage(table, IconName.OpendFolder, icons, 4);
            SetImage(table, IconName.CompileES, icons, 76);
            return table;
        }

		static void SetImage(Dictionary<IconName, Icon> target, IconName name, Icon[] src, int no)
		{
            // An index is used only when the array holds more entries than that number. For
            // example, index 76 needs at least 77 icons.
            if (src != null && src.Length > no)
            {
                target.Add(name, src[no]);
            }
            else
            {
                // Every missing name shares the same placeholder Icon instance.
                target.Add(name, target[IconName.Null]);
            }
		}

		static IntPtr GetNullImage(Size sz)
		{
            // This draws a white square with a red border and red diagonals.
            Bitmap bmp = new Bitmap(sz.Width, sz.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen p = new Pen(Color.Red))
            {
                g.Clear(Color.White);
                g.DrawRectangle(p, 0, 0, sz.Width, sz.Height);
                g.DrawLine(p, 0, 0, sz.Width, sz.Height);
                g.DrawLine(p, 0, sz.Height, sz.Width, 0);
            }
            return bmp.GetHicon();
		}
	}
}
