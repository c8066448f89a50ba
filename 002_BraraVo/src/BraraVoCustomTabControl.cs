/*
 * Owner-draws the tabs of a tab control so the selected tab can carry a colour of its own. The
 * constructor switches to OwnerDrawFixed, which makes the control call OnDrawItem once per tab.
 * OnDrawItem fills the tab with the colour from GetTabColor and centres the page text on it.
 * Setting either colour property invalidates the control, so the new colour shows at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraraVo
{
    /// <summary>
    /// News tab control whose selected tab is painted in the colour kept for its page: the first
    /// page (streaming news) and the second (query news). Other tabs take their page's BackColor.
    /// </summary>
    public class BraraVoCustomTabControl : TabControl
    {
        private Color cTabSelectedBackColor_StreamingNews = Color.MidnightBlue;
        private Color cTabSelectedBackColor_QueryNews = Color.MidnightBlue;

        public BraraVoCustomTabControl()
        {
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public Color TabSelectedBackColor_StreamingNews
        {
            get { return cTabSelectedBackColor_StreamingNews; }
            set
            {
                cTabSelectedBackColor_StreamingNews = value;
                this.Invalidate();
            }
        }

        public Color TabSelectedBackColor_QueryNews
        {
            get { return cTabSelectedBackColor_QueryNews; }
            set
            {
                cTabSelectedBackColor_QueryNews = value;
                this.Invalidate();
            }
        }

        internal Color GetTabColor(int index)
        {
            // Each of the two colours applies only while its own tab is selected. With tab 2
            // selected, for example, tabs 0 and 1 both paint in their pages' BackColor.
            if (index == this.SelectedIndex && index == 0)
            {
                return cTabSelectedBackColor_StreamingNews;
            }
            if (index == this.SelectedIndex && index == 1)
            {
                return cTabSelectedBackColor_QueryNews;
            }
            return this.TabPages[index].BackColor;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            using (SolidBrush back = new SolidBrush(GetTabColor(e.Index)))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            // The text uses the page's ForeColor and is centred both ways within the tab bounds.
            TextRenderer.DrawText(e.Graphics, this.TabPages[e.Index].Text, this.Font, e.Bounds,
                this.TabPages[e.Index].ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            // The base call comes after painting, so any DrawItem handlers still run and can draw
            // on top.
            base.OnDrawItem(e);
        }
    }
}
