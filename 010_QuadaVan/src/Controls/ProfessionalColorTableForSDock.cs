/*
 * Supplies the colors that the WinForms professional renderer asks for, all derived from a few
 * stored settings: two button colors, a shadow color, tab line and active colors, and a back
 * color. Most overrides return a stored color or a value derived from one. Setting ButtonColor1 or
 * ButtonColor2 recomputes a middle color and a drop-down color. Setting TabActiveColor recomputes
 * three translucent highlights, and setting BackColor recomputes the menu strip start color. Eight
 * shared presets are built once by static factories that assign through these setters; the
 * constructor assigns fields directly and skips part of that derivation.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuadaVan.Controls 
{
	/// <summary>
	/// SDPanelの色を決めるクラス。 
	/// 使い方は VS.NET メニューバー風の ProfessionalColorTable と同じ。
	/// </summary>
	public class ProfessionalColorTableForSDock	: 
		ProfessionalColorTable , ISDockAppearance 
	{
		#region プロパティで使われるフィールド
		/// <summary>
		/// Backing fields for the stored settings. The overrides below read them directly, so
		/// derived colors are current only after the matching setters have run.
		/// </summary>
		Color	m_ButtonColor1,
		m_ButtonColor2,
		m_ButtonColorShadow ;
		bool	m_ButtonShowShadow;
		LinearGradientMode	m_LinearGradientMode ;
		Color	m_TabLineColor,
		m_TabActiveColor ;
		#endregion

		#region ToolStrip 他で使われるフィールド
		/// <summary>
		/// Derived colors: _midCol and ddBack come from CreateMiddle, _MenuStrigpGB from the
		/// BackColor setter, and _hl0, _hlT and _hlB from CreateHighLights.
		/// </summary>
		private Color _midCol;
		private Color ddBack;
		private Color _MenuStrigpGB;
		private Color _hl0;
		private Color _hlT;
		private Color _hlB;
	
		private bool	m_UseGradientBar ;
		private Color	m_BackColor ;
		private Color	m_ForeColor ;
		private Color	m_ForeColor2 ;
		#endregion	
	
		#region CreateInstanceの為のメソッド群
		
		/// <summary>
		/// The presets are built once, in this textual order, when the type is first used. Each is
		/// one shared instance, so changing a property on a preset changes it for every holder of
		/// that reference.
		/// </summary>
		public static readonly ProfessionalColorTableForSDock Default
			= CreateDefault() ;
		
		public static readonly ProfessionalColorTableForSDock Simple
			= CreateSimple();

		public static readonly ProfessionalColorTableForSDock SilverAndViolet
			= CreateSilverAndViolet() ;

		public static readonly ProfessionalColorTableForSDock PowderBlue
			= CreatePowderBlue() ;

		public static readonly ProfessionalColorTableForSDock DarkSlateBlue
			= CreateDarkSlateBlue() ;

		public static readonly ProfessionalColorTableForSDock BlackAndWhite
			= CreateBlacAndWhite() ;

		public static readonly ProfessionalColorTableForSDock BlackAndBlack
			= CreateBlacAndBlack() ;

		public static readonly ProfessionalColorTableForSDock BlackAndBlack2
			= CreateBlackAndBlack2() ;

		/// <summary>
		/// Every factory assigns ButtonColor1 and then ButtonColor2 through their setters.
		/// CreateMiddle therefore runs twice, and the second call leaves the middle color built
		/// from the final pair.
		/// </summary>
		static ProfessionalColorTableForSDock CreateBlacAndWhite() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = Color.FromArgb( 94,104,128 ) ;
			obj.ButtonColor2   = Color.Black ;
			obj.ButtonColorShadow   = Color.Black;
			obj.ForeColor = Color.Black;
			obj.ForeColor2 = Color.White;
			// Assigning through the property also derives _MenuStrigpGB from this color.
			obj.BackColor      = Color.WhiteSmoke;
			obj.TabLineColor = Color.DimGray;
			obj.TabActiveColor = Color.DodgerBlue;
			obj.UseGradientBar = true;
			return obj;
		}

		static ProfessionalColorTableForSDock CreateBlacAndBlack() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = Color.FromArgb( 94,104,128 ) ;
			obj.ButtonColor2   = Color.Black ;
			obj.ButtonColorShadow   = Color.Black;
			obj.ForeColor = Color.White;
			obj.ForeColor2 = Color.White;
			obj.BackColor      = Color.FromArgb(56,56,56);
			obj.TabLineColor = Color.Gray;
			obj.TabActiveColor = Color.DodgerBlue;
			obj.UseGradientBar = true;
			return obj;
		}

		/// <summary>
		/// Matches the CreateBlacAndBlack preset in every setting except TabActiveColor, which here
		/// is MediumPurple.
		/// </summary>
		static ProfessionalColorTableForSDock CreateBlackAndBlack2() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = Color.FromArgb( 94,104,128 ) ;
			obj.ButtonColor2   = Color.Black ;
			obj.ButtonColorShadow   = Color.Black;
			obj.ForeColor = Color.White;
			obj.ForeColor2 = Color.White;
			obj.BackColor      = Color.FromArgb(56,56,56);
			obj.TabLineColor = Color.Gray;
			obj.TabActiveColor = Color.MediumPurple;
			obj.UseGradientBar = true;
			return obj;
		}

		static ProfessionalColorTableForSDock CreatePowderBlue() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = Color.SeaShell;
			obj.ButtonColor2   = Color.PowderBlue;
			obj.ButtonColorShadow   = Color.Gray;
			obj.ForeColor = Color.Black;
			obj.ForeColor2 = Color.DarkViolet;
			obj.BackColor      = Color.WhiteSmoke;
			obj.TabLineColor = Color.Silver;
			obj.TabActiveColor = Color.Orange;
			obj.UseGradientBar = true;
			return obj;
		}

		static ProfessionalColorTableForSDock CreateDarkSlateBlue() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = Color.LightGray;
			obj.ButtonColor2   = Color.DarkSlateBlue;
			obj.ButtonColorShadow   = Color.Gray;
			obj.ForeColor = Color.Black;
			obj.ForeColor2 = Color.White;
			obj.BackColor      = Color.WhiteSmoke;
			obj.TabLineColor = Color.Silver;
			obj.TabActiveColor = Color.Orchid;
			obj.UseGradientBar = true;
			return obj;
		}

		static ProfessionalColorTableForSDock CreateSilverAndViolet() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = Color.SeaShell;
			obj.ButtonColor2   = Color.DarkGray;
			obj.ButtonColorShadow   = Color.DimGray;
			obj.ForeColor = Color.Black;
			obj.ForeColor2 = Color.Black;
			obj.BackColor      = Color.WhiteSmoke;
			obj.TabLineColor = Color.Silver;
			obj.TabActiveColor = Color.BlueViolet;
			obj.UseGradientBar = true;
			return obj;
		}
	
		/// <summary>
		/// No TabActiveColor is set, so the highlights keep the values the constructor derived from
		/// the base CheckBackground. Button shadows are turned off.
		/// </summary>
		static ProfessionalColorTableForSDock CreateSimple() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = Color.DimGray;
			obj.ButtonColor2   = Color.DimGray;
			obj.ButtonColorShadow   = Color.DimGray;
			obj.ForeColor = SystemColors.ControlText;
			obj.ForeColor2 = SystemColors.ControlText;
			obj.BackColor      = SystemColors.Control;
			obj.TabLineColor = SystemColors.ControlDark;
			obj.UseGradientBar = false;
			obj.ButtonShowShadow = false ;
			return obj;
		}

		/// <summary>
		/// Button and tab line colors come from SDockBase static defaults. As in CreateSimple,
		/// TabActiveColor stays at the constructor's value.
		/// </summary>
		static ProfessionalColorTableForSDock CreateDefault() 
		{
			ProfessionalColorTableForSDock obj = 
				new ProfessionalColorTableForSDock();
			obj.ButtonColor1   = SDockBase.ButtonColor1Def ;
			obj.ButtonColor2   = SDockBase.ButtonColor2Def ;
			obj.ButtonColorShadow   = SDockBase.ButtonColorShadowDef ;

			obj.ForeColor    = SystemColors.ControlText;
			obj.ForeColor2    = SystemColors.ControlText;
			obj.BackColor    = SystemColors.Control;
			obj.TabLineColor = SDockBase.TabLineColorDef ;
			obj.UseGradientBar = false;
			obj.ButtonShowShadow = true ;

			return obj;
		}

		#endregion
		
		public ProfessionalColorTableForSDock() 
		{
			// The fields are set directly, so CreateMiddle does not run here.
			// Until ButtonColor1/ButtonColor2 are assigned through their
			// setters, _midCol and ddBack stay Color.Empty.
			m_ButtonColor1        = base.ToolStripGradientBegin ;
			m_ButtonColor2        = base.ToolStripGradientEnd ;
			m_ButtonColorShadow   = base.GripDark;
			m_TabActiveColor = base.CheckBackground;
			// Must follow the TabActiveColor assignment, because all three highlights are built
			// from it.
			CreateHighLights();
			m_TabLineColor   = base.ToolStripBorder;

			m_UseGradientBar = true;
			m_ForeColor = SystemColors.ControlText;
			m_ForeColor2 = SystemColors.ControlText;
			// Assigned to the field, so _MenuStrigpGB stays Color.Empty until BackColor is set
			// through the property, and MenuStripGradientBegin returns it until then.
			m_BackColor = SystemColors.Control;
			m_ButtonShowShadow = true ;
			
			m_LinearGradientMode = LinearGradientMode.ForwardDiagonal ;

		}	
		#region プロパティ
		[Category( "SDFaceButton" )]
		[DefaultValue( typeof( Color ) , "WhiteSmoke" ),
		Description("ButtonColor1")]
		public Color ButtonColor1
		{
			get
			{
				return m_ButtonColor1 ; 
			}
			
			// Recomputes _midCol and ddBack, which ToolStripGradientMiddle,
			// ToolStripDropDownBackground and the pressed-menu gradient read.
			set
			{
				m_ButtonColor1 = value ; 
				CreateMiddle();
			}
		}

		[Category( "SDFaceButton" )]
		[DefaultValue( typeof( Color ) , "DarkSlateBlue" ),
		Description("ButtonColor2")]
		public virtual Color ButtonColor2
		{
			get
			{
				return m_ButtonColor2 ; 
			}
			
			set
			{
				m_ButtonColor2 = value ; 
				CreateMiddle();
			}
		}

		[Category( "SDFaceButton" )]
		[DefaultValue( typeof( Color ) , "ControlDark" ),
		Description("ButtonColorShadow")]
		public virtual Color ButtonColorShadow
		{
			get
			{
				return m_ButtonColorShadow ; 
			}
			
			set
			{
				// Stored only. GripDark returns this value.
				m_ButtonColorShadow = value ; 
			}
		}
		
		[Category( "SDFaceButton" )]
		[DefaultValue( true ),
		Description("ButtonShowShadow")]
		public virtual bool ButtonShowShadow
		{
			get
			{
				return m_ButtonShowShadow ; 
			}
			
			set
			{
				m_ButtonShowShadow = value ; 
			}
		}

		[Category( "SDFaceButton" )]
		[DefaultValue( typeof( LinearGradientMode ) , "ForwardDiagonal" ),
		Description("ButtonGradientMode")]
		public virtual LinearGradientMode ButtonGradientMode
		{
			get
			{
				return m_LinearGradientMode; 
			}
			
			set
			{
				m_LinearGradientMode = value ; 
			}
		}

		
		[Category( "SDFaceTab" )]
		[DefaultValue( typeof( Color ) , "ControlDark" )]
		[Description("TabLineColor")]
		public virtual Color TabLineColor
		{
			get
			{
				return m_TabLineColor ; 
			}
			
			set
			{
				m_TabLineColor = value ; 
			}
		}

		[Category( "SDFaceTab" )]
		[DefaultValue( typeof( Color ) , "HotTrack" ),
		Description("TabActiveColor")]
		public virtual Color TabActiveColor
		{
			get
			{
				return m_TabActiveColor;
			}
			
			// Recomputes the highlights, so the check, pressed and selected colors follow the new
			// active color immediately.
			set
			{
				m_TabActiveColor = value;
				CreateHighLights();
			}
		}
		#endregion

		#region ProfessionalColorTable からの Override

		/// <summary>
		/// SDFaceBar のグラデーション 始
		/// </summary>
		public override Color ToolStripGradientBegin
		{
			get
			{
				return m_ButtonColor1 ;
			}
		}

		
		/// <summary>
		/// _midCol blends the two button colors at weight 0.7 through SDockDummyForm.MergeColor,
		/// and ddBack blends that result with white at weight 0.2.
		/// </summary>
		private void CreateMiddle() 
		{
			_midCol = SDockDummyForm.MergeColor(m_ButtonColor1, m_ButtonColor2, 0.7);
			ddBack = SDockDummyForm.MergeColor(_midCol, Color.White, 0.2);
		}

		/// <summary>
		/// SDFaceBar のグラデーション 中
		/// </summary>
		public override Color ToolStripGradientMiddle 
		{ 
			// On an instance built by the constructor alone, this and the drop-down color stay
			// Color.Empty until ButtonColor1 or ButtonColor2 is set through its property.
			get
			{
				return _midCol ;
			} 
		}

		public override Color ToolStripDropDownBackground 
		{
			get
			{
				return ddBack ;
			}
		}

		public override Color OverflowButtonGradientBegin 
		{
			get
			{
				return m_ButtonColor1 ;
			}
		}

		/// <summary>
		/// The overflow button runs from ButtonColor1 through the 96-alpha highlight to
		/// ButtonColor2.
		/// </summary>
		public override Color OverflowButtonGradientMiddle 
		{
			get
			{
				return _hlT ;
			}
		}

		public override Color OverflowButtonGradientEnd 
		{
			get
			{
				return m_ButtonColor2 ;
			}
		}


		/// <summary>
		/// Pressed menu items run from the drop-down color to the bar's middle color.
		/// </summary>
		public override Color MenuItemPressedGradientBegin 
		{
			get
			{
				return ddBack;
			}
		}

		public override Color MenuItemPressedGradientEnd 
		{
			get
			{
				return _midCol ;
			}
		}

		/// <summary>
		/// title バーの所と SDFaceBar のグラデーション 終
		/// </summary>
		public override Color ToolStripGradientEnd
		{
			get
			{
				return m_ButtonColor2 ;
			}
		}

		/// <summary>
		/// SDFaceBar の枠線
		/// </summary>
		public override Color ToolStripBorder
		{
			// The tool strip border and the menu item border both follow TabLineColor.
			get
			{
				return m_TabLineColor ;
			}
		}

		/// <summary>
		/// MenuItemBorder 
		/// </summary>
		public override Color MenuItemBorder
		{
			get
			{
				return m_TabLineColor ;
			}	
		}

		/// <summary>
		/// All three check backgrounds use the most opaque highlight, so checked items look the
		/// same whether plain, selected or pressed.
		/// </summary>
		public override Color CheckBackground 
		{
			get
			{
				return _hlB ; 
			}
		}
		public override Color CheckSelectedBackground 
		{
			get
			{
				return _hlB ; 
			}
		}
		public override Color CheckPressedBackground 
		{
			get
			{
				return _hlB ; 
			}
		}


		/// <summary>
		/// Checked buttons run from the 96-alpha highlight through the 48-alpha highlight to the
		/// full active color.
		/// </summary>
		public override Color ButtonCheckedGradientBegin 
		{
			get
			{
				return _hlT ;
			}
		}

		public override Color ButtonCheckedGradientEnd 
		{
			get
			{
				return m_TabActiveColor ;
			}
		}

		public override Color ButtonCheckedGradientMiddle 
		{
			get
			{
				return _hl0 ;
			}
		}
		
		
		/// <summary>
		/// ボタン(SDFace)
		/// check の背景
		/// </summary>
		public override Color ButtonCheckedHighlight 
		{
			get
			{
				return _hl0 ; 
			}
		}
		
		/// <summary>
		/// ボタン(SDFace)
		/// check の枠線
		/// </summary>
		public override Color ButtonCheckedHighlightBorder 
		{
			// The checked, pressed-checked and pressed borders all use the full TabActiveColor.
			get
			{
				return m_TabActiveColor ;
			}
		}

		/// <summary>
		/// The selected border uses the faintest highlight, at alpha 48.
		/// </summary>
		public override Color ButtonSelectedBorder 
		{
			get
			{
				return _hl0 ; 
			}
		}
		/// <summary>
		/// ボタン(SDFace)
		/// check で pressed の枠線
		/// </summary>
		public override Color ButtonPressedHighlightBorder 
		{
			get
			{
				return m_TabActiveColor ;
			}
		}

		/// <summary>
		/// ボタン(SDFace)
		/// pressed の枠線
		/// </summary>
		public override Color ButtonPressedBorder 
		{
			get
			{
				return m_TabActiveColor ;
			}
		}

		/// <summary>
		/// ボタン(SDFace)
		/// pressed の背景 始
		/// </summary>
		public override Color ButtonPressedGradientBegin 
		{
			get
			{
				return _hlT ; 
			}
		}

		/// <summary>
		/// Pressed buttons use the same Begin, Middle and End sequence as checked buttons: _hlT,
		/// then _hl0, then TabActiveColor.
		/// </summary>
		public override Color ButtonPressedGradientMiddle 
		{
			get
			{
				return _hl0 ; 
			}
		}
		/// <summary>
		/// ボタン(SDFace)
		/// pressed の背景 終
		/// </summary>
		public override Color ButtonPressedGradientEnd 
		{
			get 
			{
				return m_TabActiveColor ;
			}
		}

		/// <summary>
		/// ボタン(SDFace)
		/// check で pressed の背景
		/// </summary>
		public override Color ButtonPressedHighlight 
		{
			get
			{
				return _hl0 ;
			}
		}

		/// <summary>
		/// ボタン(SDFace)
		/// active の背景 始
		/// </summary>
		public override Color ButtonSelectedGradientBegin 
		{
			get
			{ 
				return _hlT ; 
			}
		}

		/// <summary>
		/// ボタン(SDFace)
		/// active の背景 終
		/// </summary>
		public override Color ButtonSelectedGradientEnd 
		{
			get
			{ 
				return _hlB ; 
			}
		}

		/// <summary>
		/// Selected buttons put the full active color in the middle, between _hlT at the start and
		/// _hlB at the end.
		/// </summary>
		public override Color ButtonSelectedGradientMiddle 
		{
			get
			{
				return m_TabActiveColor ;
			}
		}

		/// <summary>
		/// ボタン(SDFace)
		/// active の枠線
		/// </summary>
		public override Color ButtonSelectedHighlightBorder 
		{
			get
			{
				return _hlB ;
			}
		}

		/// <summary>
		/// Menu selection uses the 96-alpha highlight as a solid color and as the gradient end,
		/// starting from the 48-alpha one.
		/// </summary>
		public override Color MenuItemSelected 
		{
			get
			{
				return _hlT ; 
			}
		}
		public override Color MenuItemSelectedGradientBegin 
		{
			get
			{
				return _hl0 ;
			}
		}
		public override Color MenuItemSelectedGradientEnd 
		{
			get
			{
				return _hlT ; 
			}
		}

		/// <summary>
		/// ToolStripContentPanel 右下の薄い奴
		/// </summary>
		public override Color ToolStripContentPanelGradientBegin 
		{
			// The content panel and panel gradients start and end on BackColor, so those areas
			// fill with one flat color.
			get
			{
				return m_BackColor ;
			}
		}
		public override Color ToolStripContentPanelGradientEnd 
		{
			get
			{
				return m_BackColor ;
			}
		}
		public override Color ToolStripPanelGradientBegin 
		{
			get
			{
				return m_BackColor ;
			}
		}
		public override Color ToolStripPanelGradientEnd 
		{
			get
			{
				return m_BackColor ;
			}
		}
		
		public override Color MenuStripGradientBegin 
		{
			get
			{
				// The menu strip runs from the derived _MenuStrigpGB to BackColor.
				return _MenuStrigpGB ;
			}
		}

		public override Color MenuStripGradientEnd 
		{
			get
			{
				return m_BackColor ;
			}
		}
		/// <summary>
		/// Grips use the shadow color for the dark part and ButtonColor1 for the light part.
		/// Separators also use ButtonColor1.
		/// </summary>
		public override Color GripDark 
		{	
			get
			{
				return m_ButtonColorShadow ;
			}
		}
		public override Color GripLight 
		{	
			get
			{
				return m_ButtonColor1 ;
			}
		}
		public override Color SeparatorLight 
		{	
			get
			{
				return m_ButtonColor1 ;
			}
		}
		
		
		/// <summary>
		/// Color.FromArgb(alpha, color) keeps the RGB and replaces the alpha with 48, 96 and 196 of
		/// 255. Example: DodgerBlue (30,144,255) gives _hlT = ARGB(96,30,144,255).
		/// </summary>
		private void CreateHighLights() 
		{
			_hl0 = Color.FromArgb(48, m_TabActiveColor);
			_hlT = Color.FromArgb(96, m_TabActiveColor);
			_hlB = Color.FromArgb(196, m_TabActiveColor);
		}

		/// <summary>
		/// Reads through the TabActiveColor property rather than the field. Both return the same
		/// value.
		/// </summary>
		public override Color ButtonSelectedHighlight 
		{
			get
			{
				return TabActiveColor ;
			}
		}
		#endregion
		#region ISDockAppearance か，そこから呼ばれる物だけ

		[Category( "SDFaceBar" )]
		[Description("BarColor")]
		public virtual Color BarColor
		{
			get
			{
				// Returns ToolStripGradientEnd, which is ButtonColor2, so BarColor follows that
				// button color and cannot be set independently.
				return ToolStripGradientEnd  ; 
			}
			
			set
			{
				// NOP
			}
		}

		[Category( "SDFaceBar" )]
		[Description("UseGradientBar")]
		public virtual bool UseGradientBar
		{
			get
			{
				return m_UseGradientBar ; 
			}
			
			set
			{
				m_UseGradientBar = value ; 
			}
		}

		public virtual Color BackColor 
		{
			get
			{
				return m_BackColor ;
			} 
			set
			{
				m_BackColor = value;
				// Blends the new back color with black at weight 0.9 through MergeColor, giving
				// the MenuStripGradientBegin color.
				_MenuStrigpGB = SDockDummyForm.MergeColor(
					BackColor , Color.Black , 0.9 );
			}
		}

		/// <summary>
		/// ダイアログとかの文字色
		/// </summary>
		public virtual Color ForeColor 
		{
			get
			{
				return m_ForeColor ;
			} 
			set
			{
				m_ForeColor = value;
			}
		}

		/// <summary>
		/// ボタン(SDFace)
		/// 文字色
		/// active の時は白くしてね
		/// </summary>
		public virtual Color ForeColor2 
		{
			get
			{
				return m_ForeColor2;
			} 
			set
			{
				m_ForeColor2 = value;
			}
		}
		#endregion
	}
}
