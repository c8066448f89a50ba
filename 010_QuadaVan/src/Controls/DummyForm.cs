/*
 * Declares shared types for the docking controls: event handler delegates, and enums for grip
 * style, button hover, fade and drag phases. It also declares interfaces for appearance settings,
 * text checking and auto-scroll hosting. ISDockAppearance is implemented by
 * ProfessionalColorTableForSDock, which repeats these designer attributes on its own properties.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using IndexOutOfRangeException = System.IndexOutOfRangeException;

/// <summary>
/// Declared outside the namespace, so this delegate lives in the global namespace while the others
/// live in QuadaVan.Controls.
/// </summary>
public delegate void ClickedArrowEventHandler(
	object sender , ClickedArrowEventArgs e );

namespace QuadaVan.Controls
{
	//events
	public delegate void CancelAndDisposeEventHandler(
		object sender , CancelAndDisposeEventArgs e );

	public delegate void AfterCloseTabPageEventHandler(
		object sender , AfterCloseTabPageEventArgs e );

	public delegate void BeforeCloseTabPageEventHandler(
		object sender , BeforeCloseTabPageEventArgs e );

	public delegate void BeforeCloseMTabPageEventHandler( 
		object sender , BeforeCloseMTabPageEventArgs e );

	public delegate void ChangedPaneCompositionEventHandler(
		object sender , ChangedPaneCompositionEventArgs e );

	public delegate void ChangeUndoRedoStateEventHandler(
		object sender , ChangeUndoRedoStateEventArgs e );

	public delegate void ColorChangedEventHandler(
		object sender , ColorChangedEventArgs e );

	/// <summary>
	/// Takes the same ColorChangedEventArgs as ColorChangedEventHandler, so one handler method fits
	/// either event.
	/// </summary>
	public delegate void ColorCommitEventHandler(
		object sender , ColorChangedEventArgs e );


	public enum GripType
	{
		Dotted,
		LargeDot,
		Solid
	}

	public enum ButtonHoverType
	{
		Flat,
		Glow,
		Raised,
		Glass,
		Bevelled
	}

	/// <summary>
	/// ISDockAppearance で使います
	/// </summary>
	public interface ISDockAppearance
	{
		//SDFaceButton////////////////////////////////

		[Category("SDFaceButton")]
		[Description("ButtonColor1")]
		[DefaultValue(typeof(Color), "WhiteSmoke")]
		Color ButtonColor1
		{
			get;
			set;
		}

		[Category("SDFaceButton")]
		[Description("ButtonColor2")]
		[DefaultValue(typeof(Color), "DarkSlateBlue")]
		Color ButtonColor2
		{
			get;
			set;
		}

		[Category("SDFaceButton")]
		[Description("ButtonColorShadow")]
		[DefaultValue(typeof(Color), "ControlDark")]
		Color ButtonColorShadow
		{
			get;
			set;
		}

		[Category("SDFaceButton")]
		[Description("ButtonShowShadow")]
		[DefaultValue(true)]
		bool ButtonShowShadow
		{
			get;
			set;
		}
		/// <summary>
		/// The implementing class starts this at ForwardDiagonal, matching the DefaultValue here,
		/// and none of its presets change it.
		/// </summary>
		[Category("SDFaceButton")]
		[Description("ButtonGradientMode")]
		[DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
		LinearGradientMode ButtonGradientMode
		{
			get;
			set;
		}
	
		//SDFaceBar//////////////////////////
		
		[Category("SDFaceBar")]
		[Description("BarColor")]
		Color BarColor
		{
			get;
			set;
		}
	
		/// <summary>
		/// BarColor above and UseGradientBar carry no DefaultValue, unlike the button and tab
		/// colors.
		/// </summary>
		[Category("SDFaceBar")]
		[Description("UseGradientBar")]
		bool UseGradientBar
		{
			get;
			set;
		}
	
		//SDFaceTab////////////////////////////

		[Category("SDFaceTab")]
		[Description("TabLineColor")]
		[DefaultValue(typeof(Color), "ControlDark")]
		Color TabLineColor
		{
			get;
			set;
		}

		[Category("SDFaceTab")]
		[Description("TabActiveColor")]
		[DefaultValue(typeof(Color), "HotTrack")]
		Color TabActiveColor
		{
			get;
			set;
		}

		/// <summary>
		/// BackColor, ForeColor and ForeColor2 carry no designer attributes. Each preset in the
		/// implementing class assigns all three.
		/// </summary>
		Color BackColor
		{
			get;
			set;
		}

		Color ForeColor
		{
			get;
			set;
		}

		Color ForeColor2
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Internal, so only this assembly can use the fade states.
	/// </summary>
	internal enum FadeType
	{
		None,
		FadeIn,
		FadeOut,
		FadeFast
	}

	/// <summary>
	/// Callback type that takes a single HistoryArgs and returns nothing.
	/// </summary>
	public delegate void HistoryMethod( 
		HistoryArgs history);

	/// <summary>
	/// 文字列が正しいかどうかのチェックをする
	/// </summary>
	public interface ICorrectTextChecker
	{
		string InitText { get ; set ; }

		/// <summary>現在の文字列を得る。</summary>
		string CurrentText{ get ; }

		/// <summary>文字列チェックに使うメソッドを指定</summary>
		CorrectTextCheker Checker { get ; }

		/// <summary>チェック用ツールチップを表示させる場所を指定</summary>
		System.Windows.Forms.Control ControlForToolTip { get ; }

		void SetInitText(string text);

		void SetInitText();
	}

	/// <summary>
	/// Drag phases as named, from MouseDown through the two moving states to MouseUp. None is the
	/// idle value.
	/// </summary>
	internal enum DragState 
	{
		None, 
		MouseDown,
		InnerMoving,
		OuterMoving, 
		MouseUp
	} ;

	/// <summary>
	/// Implemented by types that expose an AutoScrollPanel that can be both read and replaced.
	/// </summary>
	public interface IHasAutoScroll
	{
		AutoScrollPanel AutoScrollPanel { get ; set ; }
	}
}
