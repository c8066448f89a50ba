/*
 * Gives a set of tool strips one shared dark color scheme. SetToolStripStyle registers every strip
 * with a single vtExtender. Office then assigns the colors and the menu style to that extender,
 * and the strips are refreshed last so they repaint with the new settings.
 */
using System.Drawing;
using QuadaVan.Controls;

using System.Windows.Forms;

namespace SignalDemoCS.Utils
{
    class ToolStripRendering
    {
        /// <summary>
        /// Get toolstrips styled as Office 2007
        /// </summary>
        /// <param name="toolStripsToColor"></param>
        public static void SetToolStripStyle(ToolStrip[] toolStripsToColor)
        {
            // One extender serves all the strips, so the colors set below apply to each of them
            // alike.
            vtExtender vtExt = new vtExtender();
            foreach (ToolStrip toolStrip in toolStripsToColor)
            {
                vtExt.Add(toolStrip);
            }

            Office(vtExt);
            // The refresh follows the color assignment so that each strip repaints with the
            // finished scheme.
            refreshStrip(toolStripsToColor);
        }//setToolStripStyle

        private static void Office(vtExtender _vtExtender)
        {
            //Button
            _vtExtender.ButtonGradientBegin = Color.Silver;
            _vtExtender.ButtonGradientEnd = Color.Black;
            _vtExtender.ButtonForeColor = Color.White;
            _vtExtender.ButtonBorderColor = Color.Black;

            _vtExtender.ToolStripBorderColor = Color.Black;
            _vtExtender.DropArrowColor = Color.Black;
            // Both separator colors are opaque (alpha 255): a light gray inner line against a dark
            // gray outer one.
            _vtExtender.SeperatorInnerColor = Color.FromArgb(255, 207, 207, 207);
            _vtExtender.SeperatorOuterColor = Color.FromArgb(255, 47, 47, 47);

            _vtExtender.MenuStripBorderColor = Color.Black;
            _vtExtender.ToolStripBorderColor = Color.Black;
            _vtExtender.StatusStripBorderColor = Color.Black;
            _vtExtender.MenuStyle = MenuType.Office;
            _vtExtender.MenuBackGroundColor = Color.Black;
            _vtExtender.MenuForeColor = Color.White;
            // Focused menu text and focused items turn light sky blue so the current item stands
            // out on the black menu background.
            _vtExtender.MenuFocusedForeColor = Color.LightSkyBlue;
            _vtExtender.MenuImageMarginGradientBegin = Color.Silver;
            _vtExtender.MenuImageMarginGradientEnd = Color.Black;
            _vtExtender.MenuItemForeColor = Color.White;
            _vtExtender.MenuItemFocusedForeColor = Color.LightSkyBlue;

            //Tooltip
            _vtExtender.ToolTipUseIcon = true;
            _vtExtender.ToolTipGradientBegin = Color.Green;
            _vtExtender.ToolTipGradientEnd = Color.Red;
            _vtExtender.ToolTipForeColor = Color.White;

            _vtExtender.ToolStripGradientBegin = Color.Silver;
            _vtExtender.ToolStripGradientEnd = Color.Black;
        }

        private static void refreshStrip(ToolStrip[] toolStripsToColor)
        {
            foreach (ToolStrip toolStrip in toolStripsToColor)
            {
                // Refresh invalidates and redraws each strip at once; an empty array leaves
                // nothing to redraw.
                toolStrip.Refresh();
            }
        }//refreshStrip
    }
}
