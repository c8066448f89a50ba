/*
 * Places a form so that it is centred on the mouse cursor and kept inside the bounds of the screen
 * that holds that point. SetFormPositionOnCursor works out the point, and ResetRect centres the
 * form on it and clamps it to the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	public class UtilControls
	{
        public static void SetFormPositionOnCursor(Form fm)
        {
            // Manual is needed so that the Location set in ResetRect is used when the form is
            // shown.
            fm.StartPosition = FormStartPosition.Manual;

            Point cpos;
            cpos = Cursor.Current.HotSpot;

            //ドラッグしていた時マウス位置がズレているため修正
            Point wpos = Cursor.Position;
            cpos = new Point(wpos.X + cpos.X, Cursor.Position.Y + cpos.Y);

            ResetRect(cpos, fm);
        }
        private static void ResetRect(Point cPoint, Form fm)
        {
            Rectangle scRect;
            scRect = Screen.GetBounds(cPoint);
            //中心に持っていき、大きさを定める。
            Rectangle fmRect = new Rectangle(cPoint.X - fm.Width / 2, cPoint.Y - fm.Height / 2, fm.Width, fm.Height);

            int selectY = fmRect.Top;
            int selectX = fmRect.Left;
            if (scRect.Left > selectX)
            {
                selectX = scRect.Left;
            }
            else if (scRect.Right < fmRect.Right)
            {
                // Shifts the form left by the overflow, but never past the screen's left edge. For
                // a screen from 0 to 1920 and a form 400 wide centred at x=1850, left is 1650 and
                // right is 2050, so x becomes 1650−2050+1920=1520.
                selectX = Math.Max(scRect.Left, selectX - fmRect.Right + scRect.Right);
            }

            if (scRect.Top > selectY)
            {
                selectY = scRect.Top;
            }
            else if (scRect.Bottom < fmRect.Bottom)
            {
                selectY = Math.Max(scRect.Top, selectY - fmRect.Bottom + scRect.Bottom);
            }

            fm.Location = new Point(selectX, selectY);
        }
	}
}
