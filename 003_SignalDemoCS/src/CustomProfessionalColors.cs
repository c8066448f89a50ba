/*
 * Recolours WinForms tool strips and menus by overriding properties of ProfessionalColorTable, the
 * table that ToolStripProfessionalRenderer reads when it paints. Each override is a getter that
 * returns a fixed Color, so the scheme never changes at run time. Any property not overridden here
 * keeps the base table's colour. The table has no effect until an instance is passed to a
 * ToolStripProfessionalRenderer constructor and that renderer is assigned to a strip or to
 * ToolStripManager.Renderer.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SignalDemoCS
{
	/// <summary>
	/// Most three-stop gradients run from Silver at the begin stop through DimGray in the middle to
	/// Black at the end. ButtonChecked is the exception: its middle stop is Black and its end stop
	/// is DimGray. Two-stop gradients go from Silver to Black, and the selected menu-item gradient
	/// overrides only its begin and end stops. Highlight borders show which button state is active:
	/// Green for checked, White for pressed and Silver for selected. Plain borders and the
	/// drop-down background are Black.
	/// </summary>
	public class CustomProfessionalColors : ProfessionalColorTable
	{
		//ButtonCheckedHighlight
		public override Color ButtonCheckedHighlight { get { return Color.Black; } }

		//ButtonCheckedHighlightBorder
		public override Color ButtonCheckedHighlightBorder { get { return Color.Green; } }

		//ButtonCheckedGradientBegin
		public override Color ButtonCheckedGradientBegin { get { return Color.Silver; } }

		//ButtonCheckedGradientEnd
		public override Color ButtonCheckedGradientEnd { get { return Color.DimGray; } }

		//ButtonCheckedGradientMiddle
		public override Color ButtonCheckedGradientMiddle { get { return Color.Black; } }

	    
		//ButtonPressedBorder
		public override Color ButtonPressedBorder { get { return Color.Black; } }

		//ButtonPressedGradientBegin
		public override Color ButtonPressedGradientBegin { get { return Color.Silver; } }

		//ButtonPressedGradientMiddle
		public override Color ButtonPressedGradientMiddle { get { return Color.DimGray; } }

		//ButtonPressedGradientEnd
		public override Color ButtonPressedGradientEnd { get { return Color.Black; } }

		//ButtonPressedHighlight
		public override Color ButtonPressedHighlight { get { return Color.Black; } }

		//ButtonPressedHighlightBorder
		public override Color ButtonPressedHighlightBorder { get { return Color.White; } }

		//ButtonSelectedBorder
		public override Color ButtonSelectedBorder { get { return Color.Black; } }

		//ButtonSelectedGradientBegin
		public override Color ButtonSelectedGradientBegin { get { return Color.Silver; } }

		//ButtonSelectedGradientMiddle
		public override Color ButtonSelectedGradientMiddle { get { return Color.DimGray; } }

		//ButtonSelectedGradientEnd
		public override Color ButtonSelectedGradientEnd { get { return Color.Black; } }

		//ButtonSelectedHighlight
		public override Color ButtonSelectedHighlight { get { return Color.Black; } }

		//ButtonSelectedHighlightBorder
		public override Color ButtonSelectedHighlightBorder { get { return Color.Silver; } }

		//MenuStripGradientBegin
		public override Color MenuStripGradientBegin { get { return Color.Silver; } }

		//MenuStripGradientEnd
		public override Color MenuStripGradientEnd { get { return Color.Black; } }

		//MenuBorder
		public override Color MenuBorder { get { return Color.Black; } }

		//MenuItemBorder
		public override Color MenuItemBorder { get { return Color.Silver; } }

		//MenuItemPressedGradientBegin
		public override Color MenuItemPressedGradientBegin { get { return Color.Silver; } }

		//MenuItemPressedGradientEnd
		public override Color MenuItemPressedGradientEnd { get { return Color.Black; } }

		//MenuItemPressedGradientMiddle
		public override Color MenuItemPressedGradientMiddle { get { return Color.DimGray; } }

		//MenuItemSelectedGradientBegin
		public override Color MenuItemSelectedGradientBegin { get { return Color.Silver; } }

		//MenuItemSelectedGradientEnd
		public override Color MenuItemSelectedGradientEnd { get { return Color.Black; } }

		//ToolStripPanelGradientBegin
		public override Color ToolStripPanelGradientBegin { get { return Color.Silver; } }

		//ToolStripPanelGradientEnd
		public override Color ToolStripPanelGradientEnd { get { return Color.Black; } }

		//OverflowButtonGradientBegin
		public override Color OverflowButtonGradientBegin { get { return Color.Silver; } }

		//OverflowButtonGradientEnd
		public override Color OverflowButtonGradientEnd { get { return Color.Black; } }

		//OverflowButtonGradientMiddle
		public override Color OverflowButtonGradientMiddle { get { return Color.DimGray; } }

		//ToolStripContentPanelGradientBegin
		public override Color ToolStripContentPanelGradientBegin { get { return Color.Silver; } }

		//ToolStripContentPanelGradientEnd
		public override Color ToolStripContentPanelGradientEnd { get { return Color.Black; } }

		//ToolStripDropDownBackground
		public override Color ToolStripDropDownBackground { get { return Color.Black; } }

		//ToolStripGradientBegin
		public override Color ToolStripGradientBegin { get { return Color.Silver; } }

		//ToolStripGradientMiddle
		public override Color ToolStripGradientMiddle { get { return Color.DimGray; } }

		//ToolStripGradientEnd
		public override Color ToolStripGradientEnd { get { return Color.Black; } }
	}




}
