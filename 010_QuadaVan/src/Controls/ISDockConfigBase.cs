/*
 * Declares the configuration contract for the docking controls: on top of ISDockAppearance it adds
 * font and drag-and-drop settings, switches grouped as dock, button, tab, bar, auto-show and other
 * behaviour, and a set of text strings. Most members carry Category, Description and DefaultValue
 * attributes so property-browsing tools can group, describe and reset them. It holds no state or
 * logic of its own.
 */
#region Using Directives

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace QuadaVan.Controls
{
    public interface ISDockConfigBase : ISDockAppearance
	{
		/// <summary>
		/// Font and AllowDrop have the same names and types as Control members, so a Control
		/// subclass can meet them with its inherited public properties.
		/// </summary>
		Font Font {get; set;}

		/// <summary>
		/// 设置是否可以拖放(Set whether to drag and drop)
		/// </summary>        
		bool AllowDrop{get;set;}

		#region 模拟Vs.Net

		[Category("SDBehaviorDock")]
		[Description("UseDockHelpWindow")]
		[DefaultValue(true)]
		bool UseDockHelpWindow{get;set;}
		
		/// <summary>
		/// 0.2 is a double literal, so this uses the double DefaultValue overload and matches the
		/// property type exactly.
		/// </summary>
		[Category("SDBehaviorDock")]
		[Description("UseVisualDragStyle‚ true")]
		[DefaultValue(0.2)]
		double OpacityDockHelpWindow{get;set;}		
		
		[Category("SDBehaviorButton")]
		[Description("UseCloseButton")]
		[DefaultValue(true)]
		bool UseCloseButton{get;set;}
		
		/// <summary>
		/// The string goes through the Padding type converter in left, top, right, bottom order,
		/// giving Left 5, Top 2, Right 5, Bottom 2.
		/// </summary>
		[Category("SDBehaviorTab")]
		[Description("TabPadding")]
		[DefaultValue(typeof(Padding),"5,2,5,2")]
		Padding TabPadding{get;set;}
		
		[Category("SDBehaviorTab")]
		[Description("TabTitleMaxWidth")]
		[DefaultValue(0)]
		int TabTitleMaxWidth{get;set;}
		
		[Category("SDBehaviorTab")]
		[Description("TabAlignment")]
		[DefaultValue(SDockDirection.Top)]
		SDockDirection TabAlignment{get;set;}
		
		[Category("SDBehaviorOther")]
		[Description("UseSinglePanelStyle")]
		[DefaultValue(true)]
		bool UseSinglePanelStyle{get;set;}        

        [Category("SDBehaviorOther")]
        [Description("UseToolTip")]
        [DefaultValue(true)]
        bool UseToolTip { get; set; }
		
		[Category("SDBehaviorBar")]
		[Description("UseBar")]
		[DefaultValue(false)]
		bool UseBar{get;set;}
		
		[Category("SDBehaviorAutoShow")]
		[Description("AlwaysHoverAutoShow")]
		[DefaultValue(false)]
		bool AlwaysHoverAutoShow{get;set;}
		
		[Category("SDBehaviorAutoShow")]
		[Description("AutoShowInterval")]
		[DefaultValue(500)]
		int AutoShowInterval{get;set;}

		#endregion

		#region 文本属性

		/// <summary>
		/// Each text member's default is the same string as its own name and description.
		/// </summary>
		[Category("SDBehaviorDock")]
		[Description("TextOnFloating")]
		[DefaultValue("TextOnFloating")]
		string TextOnFloating{get;set;}
		
		[Category("SDBehaviorDock")]
		[Description("TextOnFixedPane")]
		[DefaultValue("TextOnFixedPane")]
		string TextOnFixedPane{get;set;}
		
		[Category("SDBehaviorDock")]
		[Description("TextOnDocking")]
		[DefaultValue("TextOnDocking")]
		string TextOnDocking{get;set;}
		
		[Category("SDBehaviorDock")]
		[Description("TextOnAutoShow")]
		[DefaultValue("TextOnAutoShow")]
		string TextOnAutoShow{get;set;}
		
		[Category("SDBehaviorDock")]
		[Description("TextOnClose")]
		[DefaultValue("TextOnClose")]
		string TextOnClose{get;set;}
		
		[Category("SDBehaviorDock")]
		[Description("TextOnCloseRightSide")]
		[DefaultValue("TextOnCloseRightSide")]
		string TextOnCloseRightSide{get;set;}
		
		[Category("SDBehaviorDock")]
		[Description("TextOnCloseLeftSide")]
		[DefaultValue("TextOnCloseLeftSide")]
		string TextOnCloseLeftSide{get;set;}

		[Category("SDBehaviorDock")]
		[Description("TextOnCloseAll")]
		[DefaultValue("TextOnCloseAll")]
		string TextOnCloseAll{get;set;}


		#endregion
	}
}
