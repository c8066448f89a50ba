/*
 * Abstract WinForms container that defines the shared settings, defaults and events of the docking
 * controls; concrete subclasses supply storage for most settings by overriding the abstract
 * properties. Each setting pairs an internal `...Def` value with a property whose `DefaultValue`
 * attribute the designer uses to decide what to show as changed and what to write out.
 * `InitalizeMainProperties` either resets every setting to those defaults or copies them from a
 * parent `ISDockConfigBase`, and when that parent is also an `SDockBase` it appends the parent's
 * current event handlers to this instance's delegate fields. The static `SetToolStripAppearance`
 * overloads copy colours from a `ProfessionalColorTable` between `BeginUpdate` and `EndUpdate`, so
 * the subclass receives the whole colour change inside one update bracket.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuadaVan.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Soap;

namespace QuadaVan.Controls
{
    /// <summary>
    /// ドッキングウィンドウの基本となる抽象クラスです。
    /// 独自に書き込んでも構いません。
    /// </summary>
    public abstract class SDockBase : ContainerControl, ISDockConfigBase, ISDockAppearance, ISupportBeginUpdate
    {
        #region カテゴリ名

        /// <summary>
        /// 動作に関するカテゴリ名です
        /// </summary>
        public const string sdBehaviorDock = "SDBehaviorDock";

        #endregion

        #region UseDockHelpWindow

        /// <summary>
        /// Read by `InitalizeMainProperties` when there is no parent config; the `DefaultValue`
        /// attribute below refers to the same constant, so the reset value and the value the
        /// designer treats as default stay identical.
        /// </summary>
        internal const bool UseDockHelpWindowDef = true;

        /// <summary>
        /// The category string is written as a literal that equals `sdBehaviorDock`; the constant
        /// and the attribute are separate literals, so renaming one does not change the other.
        /// </summary>
        [Description("UseDockHelpWindow")]
        [Category("SDBehaviorDock")]
        [DefaultValue(UseDockHelpWindowDef)]
        public abstract bool UseDockHelpWindow { get; set; }

        #endregion
        #region 見た目に関するカテゴリ名

        /// <summary>
        /// 見た目に関するカテゴリ名です
        /// </summary>
        public const string sdFaceDock = "SDFaceDock";

        #endregion

        #region OpacityDockHelpWindow

        /// <summary>
        /// The default of 0.2 lies inside the 0.0 to 1.0 range that the setter enforces.
        /// </summary>
        internal const double OpacityDockHelpWindowDef = 0.2;

        [Description("UseVisualDragStyleが等")]
        [Category("SDFaceDock")]
        [DefaultValue(OpacityDockHelpWindowDef)]

        public virtual double OpacityDockHelpWindow
        {
            // Returns the stored value without checking it again; only values written through the
            // setter are known to be in range.
            get
            {
                // A subclass that writes `b_OpacityDockHelpWindow` directly bypasses the clamp in
                // the setter.
                return b_OpacityDockHelpWindow;
            }
            // Out-of-range input is clamped, never rejected: -0.5 stores 0.0, 1.3 stores 1.0 and
            // 0.2 is stored unchanged.
            set
            {
                // Both comparisons are false for `double.NaN`, so a NaN input falls through to the
                // last branch and is stored as it is.
                if (value < 0.0) b_OpacityDockHelpWindow = 0.0;
                else if (value > 1.0) b_OpacityDockHelpWindow = 1.0;
                else b_OpacityDockHelpWindow = value;
            }
        }
        /// <summary>
        /// Protected backing field for `OpacityDockHelpWindow`; it holds 0.0 until the setter or
        /// `InitalizeMainProperties` writes to it.
        /// </summary>
        protected double b_OpacityDockHelpWindow;
        #endregion

        #region カテゴリ名

        /// <summary>
        /// 動作に関するカテゴリ名です
        /// </summary>
        public const string sdBehaviorButton = "SDBehaviorButton";
        #endregion
        #region UseCloseButton

        /// <summary>
        /// Default for `UseCloseButton`, used both by the reset branch of `InitalizeMainProperties`
        /// and by the designer attribute.
        /// </summary>
        internal const bool UseCloseButtonDef = true;

        /// <summary>
        /// Only the attribute is declared here; each subclass decides where the value is stored.
        /// </summary>
        [DefaultValue(UseCloseButtonDef)]
        [Category("SDBehaviorButton")]
        [Description("UseCloseButton")]
        public abstract bool UseCloseButton { get; set; }

        #endregion
        #region 見た目に関するカテゴリ名

        /// <summary>
        /// 見た目に関するカテゴリ名です
        /// </summary>
        public const string sdFaceButton = "SDFaceButton";
        #endregion

        #region ButtonColor1

        /// <summary>
        /// `Color` is a struct and cannot be a `const`, so the default is `static readonly`; the
        /// attribute below repeats it as the string "WhiteSmoke", which must be kept matching by
        /// hand.
        /// </summary>
        internal static readonly Color ButtonColor1Def = Color.WhiteSmoke;

        [Description("ButtonColor1")]
        [TypeConverter(typeof(ConverterForColorEx))]
        [Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("SDFaceButton")]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public abstract Color ButtonColor1 { get; set; }

        #endregion
        #region ButtonColor2

        /// <summary>
        /// As with `ButtonColor1Def`, the attribute string "DarkSlateBlue" has to name the same
        /// colour as this field.
        /// </summary>
        internal static readonly Color ButtonColor2Def = Color.DarkSlateBlue;

        [DefaultValue(typeof(Color), "DarkSlateBlue")]
        [Description("ButtonColor2")]
        [Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("SDFaceButton")]
        [TypeConverter(typeof(ConverterForColorEx))]
        public abstract Color ButtonColor2 { get; set; }
        #endregion
        #region ButtonColorShadow

        /// <summary>
        /// The default is a system colour, and the attribute names it as "ControlDarkDark" so the
        /// designer's comparison resolves to the same colour.
        /// </summary>
        internal static readonly Color ButtonColorShadowDef = SystemColors.ControlDarkDark;

        [DefaultValue(typeof(Color), "ControlDarkDark")]
        [Description("ButtonColorShadow")]
        [TypeConverter(typeof(ConverterForColorEx))]
        [Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("SDFaceButton")]
        public abstract Color ButtonColorShadow { get; set; }

        #endregion
        #region ButtonShowShadow

        /// <summary>
        /// Default for `ButtonShowShadow`, written by the reset branch of
        /// `InitalizeMainProperties`.
        /// </summary>
        internal const bool ButtonShowShadowDef = true;

        [Description("ButtonShowShadow")]
        [Category("SDFaceButton")]
        [DefaultValue(ButtonShowShadowDef)]
        public abstract bool ButtonShowShadow { get; set; }
        #endregion
        #region ButtonGradientMode

        /// <summary>
        /// Enum values are compile-time constants, so this default can be a true `const`, unlike
        /// the colour and padding defaults.
        /// </summary>
        internal const LinearGradientMode ButtonGradientModeDef = LinearGradientMode.ForwardDiagonal;

        [Description("ButtonGradientMode")]
        [Category("SDFaceButton")]
        [DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        public abstract LinearGradientMode ButtonGradientMode { get; set; }

        #endregion
        #region カテゴリ名

        /// <summary>
        /// 見た目TABに関するカテゴリ名です
        /// </summary>
        public const string sdFaceTab = "SDFaceTab";

        #endregion

        #region TabPadding

        /// <summary>
        /// `Padding` is a struct, so it is `static readonly`; the attribute string "5,2,5,2" is
        /// parsed into a `Padding` and has to match the left, top, right, bottom values here.
        /// </summary>
        internal readonly static Padding TabPaddingDef = new Padding(5, 2, 5, 2);

        [Description("TabPadding")]
        [DefaultValue(typeof(Padding), "5,2,5,2")]
        [Category("SDFaceTab")]
        public abstract Padding TabPadding { get; set; }

        #endregion
        #region TabTitleMaxWidth

        /// <summary>
        /// Default of 0 applied by the reset branch and declared to the designer through the
        /// attribute.
        /// </summary>
        internal const int TabTitleMaxWidthDef = 0;

        [Description("TabTitleMaxWidth")]
        [DefaultValue(TabTitleMaxWidthDef)]
        [Category("SDFaceTab")]
        public abstract int TabTitleMaxWidth { get; set; }

        #endregion
        #region TabAlignment

        /// <summary>
        /// Default tab alignment; the attribute repeats it by name as "Top".
        /// </summary>
        internal const SDockDirection TabAlignmentDef = SDockDirection.Top;

        [Description("TabAlignment")]
        [DefaultValue(typeof(SDockDirection), "Top")]
        [Category("SDFaceTab")]
        public abstract SDockDirection TabAlignment { get; set; }

        #endregion
        #region TabLineColor

        /// <summary>
        /// Default tab line colour; the attribute names the same system colour as "ControlDark".
        /// </summary>
        internal readonly static Color TabLineColorDef = SystemColors.ControlDark;

        [Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("SDFaceTab")]
        [TypeConverter(typeof(ConverterForColorEx))]
        [Description("TabLineColor")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public abstract Color TabLineColor { get; set; }

        #endregion
        #region TabActiveColor

        /// <summary>
        /// Default colour for the active tab; the attribute names it as "HotTrack".
        /// </summary>
        internal readonly static Color TabActiveColorDef = SystemColors.HotTrack;

        [DefaultValue(typeof(Color), "HotTrack")]
        [Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ConverterForColorEx))]
        [Description("TabActiveColor")]
        [Category("SDFaceTab")]
        public abstract Color TabActiveColor { get; set; }

        #endregion
        #region カテゴリ名

        /// <summary>
        /// 動作TABに関するカテゴリ名です
        /// </summary>
        public const string sdBehaviorTab = "SDBehaviorTab";

        #endregion
        #region UseSinglePanelStyle

        /// <summary>
        /// Default for `UseSinglePanelStyle`, written by the reset branch of
        /// `InitalizeMainProperties`.
        /// </summary>
        internal const bool UseSinglePanelStyleDef = true;

        [DefaultValue(UseSinglePanelStyleDef)]
        [Category("SDBehaviorTab")]
        [Description("UseSinglePanelStyle")]
        public abstract bool UseSinglePanelStyle { get; set; }

        #endregion
        #region カテゴリ名

        /// <summary>
        /// 見た目の他要素に関するカテゴリ名です
        /// </summary>
        public const string sdFaceOther = "SDFaceOther";

        /// <summary>
        /// 動作の他要素に関するカテゴリ名です
        /// </summary>
        public const string sdBehaviorOther = "SDBehaviorOther";

        #endregion

        #region UseToolTip

        /// <summary>
        /// Default for `UseToolTip`, written by the reset branch of `InitalizeMainProperties`.
        /// </summary>
        internal const bool UseToolTipDef = true;

        [DefaultValue(UseToolTipDef)]
        [Category("SDBehaviorOther")]
        [Description("UseToolTip")]
        public abstract bool UseToolTip { get; set; }

        #endregion

        #region カテゴリ名

        /// <summary>
        /// 動作のBarに関するカテゴリ名です
        /// </summary>
        public const string sdBehaviorBar = "SDBehaviorBar";

        #endregion

        #region UseBar

        /// <summary>
        /// Default for `UseBar`, applied by the reset branch of `InitalizeMainProperties`.
        /// </summary>
        internal const bool UseBarDef = true;

        [Description("UseBar")]
        [Category("SDBehaviorBar")]
        public abstract bool UseBar { get; set; }

        #endregion
        #region カテゴリ名

        /// <summary>
        /// 見た目のBarに関するカテゴリ名です
        /// </summary>
        public const string sdFaceBar = "SDFaceBar";

        #endregion
        #region BarColor

        /// <summary>
        /// Protected backing field for the bar colour; `ShouldSerializeBarColor` reads it directly,
        /// and `InitalizeMainProperties` writes it without going through the abstract setter.
        /// </summary>
        protected Color b_BarColor;

        /// <summary>
        /// `BarColor` carries no `DefaultValue` attribute; whether it is written out is decided by
        /// `ShouldSerializeBarColor`.
        /// </summary>
        [Category("SDFaceBar")]
        [TypeConverter(typeof(ConverterForColorEx))]
        [Description("BarColor")]
        [Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        public abstract Color BarColor { get; set; }

        #endregion
        #region UseGradientBar

        /// <summary>
        /// The gradient bar is off by default; only `SetToolStripAppearance` overloads without a
        /// flag parameter force it on.
        /// </summary>
        internal const bool UseGradientBarDef = false;

        [Description("UseGradientBar")]
        [Category("SDFaceBar")]
        [DefaultValue(UseGradientBarDef)]
        public abstract bool UseGradientBar { get; set; }

        protected bool b_useGradientBar;
        #endregion
        #region カテゴリ名

        /// <summary>
        /// 動作のAutoShowに関するカテゴリ名です
        /// </summary>
        public const string sdBehaviorAutoShow = "SDBehaviorAutoShow";
        #endregion

        #region AlwaysHoverAutoShow

        /// <summary>
        /// Default for `AlwaysHoverAutoShow`; the constant's name differs from the property's, so
        /// it is found through this region.
        /// </summary>
        internal const bool UseAutoShowOnMouseHoverDef = false;

        [Category("SDBehaviorAutoShow")]
        [DefaultValue(UseAutoShowOnMouseHoverDef)]
        [Description("AlwaysHoverAutoShow")]
        public abstract bool AlwaysHoverAutoShow { get; set; }
        #endregion

        #region AutoShowInterval

        /// <summary>
        /// Default interval of 500 applied by the reset branch of `InitalizeMainProperties`.
        /// </summary>
        internal const int AutoShowIntervalDef = 500;

        [Description("AutoShowInterval")]
        [Category("SDBehaviorAutoShow")]
        [DefaultValue(AutoShowIntervalDef)]
        public abstract int AutoShowInterval { get; set; }
        #endregion
        #region カテゴリ名

        /// <summary>
        /// 見た目のメニューに関するカテゴリ名です
        /// </summary>
        public const string sdFaceMenu = "SDFaceMenu";

        #endregion

        #region TextOnFloating

        /// <summary>
        /// Default text for `TextOnFloating`; the reset branch assigns this constant and the
        /// attribute declares the same value.
        /// </summary>
        internal const string TextOnFloatingDef = "TextOnFloatingDef";

        [DefaultValue(TextOnFloatingDef)]
        [Description("TextOnFloating")]
        public abstract string TextOnFloating { get; set; }

        #endregion
        #region TextOnFixedPane

        /// <summary>
        /// Default text for `TextOnFixedPane`, shared between the reset branch and the designer
        /// attribute.
        /// </summary>
        internal const string TextOnFixedPaneDef = "TextOnFixedPane";

        [DefaultValue(TextOnFixedPaneDef)]
        [Category("SDFaceMenu")]
        [Description("TextOnFixedPane")]
        public abstract string TextOnFixedPane { get; set; }

        #endregion
        #region TextOnDocking

        internal const string TextOnDockingDef = "TextOnDocking";

        [Category("SDFaceMenu")]
        [Description("TextOnDocking")]
        [DefaultValue(TextOnDockingDef)]
        public abstract string TextOnDocking { get; set; }

        #endregion
        #region TextOnAutoShow

        internal const string TextOnAutoShowDef = "TextOnAutoShow";

        [DefaultValue(TextOnAutoShowDef)]
        [Description("TextOnAutoShow")]
        [Category("SDFaceMenu")]
        public abstract string TextOnAutoShow { get; set; }

        #endregion
        #region TextOnClose

        internal const string TextOnCloseDef = "TextOnClose";

        [Category("SDFaceMenu")]
        [Description("TextOnClose")]
        [DefaultValue(TextOnCloseDef)]
        public abstract string TextOnClose { get; set; }
        #endregion
        #region TextOnCloseRightSide

        internal const string TextOnCloseRightSideDef = "TextOnCloseRightSide";

        [Description("TextOnCloseRightSide")]
        [DefaultValue(TextOnCloseRightSideDef)]
        [Category("SDFaceMenu")]
        public abstract string TextOnCloseRightSide { get; set; }

        #endregion
        #region TextOnCloseLeftSide

        internal const string TextOnCloseLeftSideDef = "TextOnCloseLeftSide";

        [DefaultValue(TextOnCloseLeftSideDef)]
        [Category("SDFaceMenu")]
        [Description("TextOnCloseLeftSide")]
        public abstract string TextOnCloseLeftSide { get; set; }

        #endregion
        #region TextOnCloseAll

        internal const string TextOnCloseAllDef = "TextOnCloseAll";

        [Category("SDFaceMenu")]
        [DefaultValue(TextOnCloseAllDef)]
        [Description("TextOnCloseAll")]
        public abstract string TextOnCloseAll { get; set; }

        #endregion

        /// <summary>
        /// イベントに関するカテゴリ名です
        /// </summary>
        public const string sdEvent = "SDEvent";

        /// <summary>
        /// TABを閉じる前のイベント
        /// </summary>
        [Category("SDEvent")]
        [Description("BeforeCloseTabPage")]
        public event BeforeCloseTabPageEventHandler BeforeCloseTabPage
        {
            // The accessors add handlers to an internal field rather than a field-like event, so
            // that other `SDockBase` instances can read the handler list;
            // `InitalizeMainProperties` copies it from a parent.
            add { e_beforeCloseTabPage += value; }
            remove{ e_beforeCloseTabPage -= value; }
        }
        /// <summary>
        /// Stays null until a handler is added; null means no subscribers, and removing the last
        /// handler sets it back to null.
        /// </summary>
        internal BeforeCloseTabPageEventHandler e_beforeCloseTabPage = null;

        /// <summary>
        /// TABを閉じた後のイベント
        /// </summary>
        [Description("BeforeCloseTabPage")]
        [Category("SDEvent")]
        public event AfterCloseTabPageEventHandler AfterCloseTabPage
        {
            // Same pattern as `BeforeCloseTabPage`: handlers are kept in `e_afterCloseTabPage` so
            // that child instances can copy them.
            add { e_afterCloseTabPage += value; }
            remove { e_afterCloseTabPage -= value; }
        }
        /// <summary>
        /// Null while there are no subscribers; a parent's value is appended to a child's field in
        /// `InitalizeMainProperties`.
        /// </summary>
        internal AfterCloseTabPageEventHandler e_afterCloseTabPage = null;

        /// <summary>
        /// paneを閉じる前のイベント
        /// </summary>
        [Description("BeforeClosePane")]
        [Category("SDEvent")]
        public event CancelAndDisposeEventHandler BeforeClosePane
        {
            // Handlers for the pane-closing event are kept in `e_beforeClosePane` so that the
            // parent-to-child copy can reach them.
            add { e_beforeClosePane += value; }
            remove { e_beforeClosePane -= value; }
        }
        /// <summary>
        /// Null while there are no subscribers.
        /// </summary>
        internal CancelAndDisposeEventHandler e_beforeClosePane = null;

        /// <summary>
        /// TABが切り替わったときのイベント
        /// </summary>
        [Description("ChangedSelectedIndex")]
        [Category("SDEvent")]
        public event EventHandler ChangedSelectedIndex
        {
            // Selection-change handlers are kept in `e_changedSelectedIndex` so that
            // `InitalizeMainProperties` can copy them.
            add { e_changedSelectedIndex += value; }
            remove{ e_changedSelectedIndex -= value; }
        }
        /// <summary>
        /// Null while there are no subscribers.
        /// </summary>
        internal EventHandler e_changedSelectedIndex = null;

        /// <summary>
        /// paneを作った後のイベント
        /// </summary>
        [Category("SDEvent")]
        [Description("AfterCreatePane")]
        public event ChangedPaneCompositionEventHandler AfterCreatePane
        {
            // Handlers are kept in `e_afterCreatePane` so that child instances can copy them.
            add { e_afterCreatePane += value; }
            remove { e_afterCreatePane -= value; }
        }
        internal ChangedPaneCompositionEventHandler e_afterCreatePane = null;

        /// <summary>
        /// paneをマージした後のイベント
        /// </summary>
        [Description("AfterMergedPane")]
        [Category("SDEvent")]
        public event ChangedPaneCompositionEventHandler AfterMergedPane
        {
            // Handlers are kept in `e_afterMergedPane` so that child instances can copy them.
            add { e_afterMergedPane += value; }
            remove { e_afterMergedPane -= value; }
        }
        internal ChangedPaneCompositionEventHandler e_afterMergedPane = null;

        /// <summary>
        /// paneをドッキングした後のイベント
        /// </summary>
        [Category("SDEvent")]
        [Description("AfterDockedPane")]
        public event ChangedPaneCompositionEventHandler AfterDockedPane
        {
            // Handlers are kept in `e_afterDockedPane` so that child instances can copy them.
            add { e_afterDockedPane += value; }
            remove { e_afterDockedPane -= value; }
        }
        internal ChangedPaneCompositionEventHandler e_afterDockedPane = null;

        /// <summary>
        /// いくつかの色や枠、TABの見た目とドッキング時の動作フラグを操作します。
        /// </summary>
        /// <param name="item">設定可能なSDockControlあるいはそこから派生するクラス</param>
        /// <param name="table">そのToolStripのテーブル</param>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table)
        {
            // All the colour assignments run between `BeginUpdate` and `EndUpdate`, so the
            // subclass receives them as one batch; there is no try/finally, so if a setter throws,
            // `EndUpdate` is not called.
            item.BeginUpdate();

            // This overload always turns the gradient bar on, whatever its current value.
            item.UseGradientBar = true;
            // Mapping from the table: gradient begin and end become the two button colours,
            // `GripDark` becomes the button shadow, `ToolStripBorder` becomes the tab line and
            // `CheckBackground` becomes the active tab colour.
            item.ButtonColor1 = table.ToolStripGradientBegin;//色の設定
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// いくつかの色や枠、TABの見た目とドッキング時の動作フラグを操作します。
        /// </summary>
        /// <param name="item">設定可能なSDockControlあるいはそこから派生するクラス</param>
        /// <param name="table">そのToolStripのテーブル</param>
        /// <param name="useGradientBar">=TRUE:グラデーションを使用したドッキング中の見た目を使用する</param>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table, bool useGradientBar)
        {
            // Same bracket and colour mapping as the two-argument overload; the only difference is
            // that the gradient flag comes from the caller.
            item.BeginUpdate();

            item.UseGradientBar = useGradientBar;
            item.ButtonColor1 = table.ToolStripGradientBegin;//色の設定
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// いくつかの色や枠、TABの見た目とドッキング時の動作フラグを操作します。
        /// </summary>
        /// <param name="item">設定可能なSDockControlあるいはそこから派生するクラス</param>
        /// <param name="table">そのToolStripのテーブル</param>
        /// <param name="foreCol1">前景色</param>
        /// <param name="foreCol2">前景色(影)</param>
        /// <param name="backCol">背景色</param>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table,
            Color foreCol1, Color foreCol2, Color backCol)
        {
            // This overload additionally sets the inherited `ForeColor` and `BackColor` and the
            // `ForeColor2` defined here, then applies the same table mapping with the gradient
            // forced on.
            item.BeginUpdate();

            item.UseGradientBar = true;
            // `ForeColor` and `BackColor` are the `Control` properties; `ForeColor2` is the
            // virtual property declared in this class.
            item.ForeColor = foreCol1;
            item.ForeColor2 = foreCol2;
            item.BackColor = backCol;
            item.ButtonColor1 = table.ToolStripGradientBegin;//色の設定
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// いくつかの色や枠、TABの見た目とドッキング時の動作フラグを操作します。
        /// </summary>
        /// <param name="item">設定可能なSDockControlあるいはそこから派生するクラス</param>
        /// <param name="table">そのToolStripのテーブル</param>
        /// <param name="foreCol1">前景色</param>
        /// <param name="foreCol2">前景色(影)</param>
        /// <param name="backCol">背景色</param>
        /// <param name="useGradientBar">=TRUE:グラデーションを使用したドッキング中の見た目を使用する</param>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTable table,
            Color foreCol1, Color foreCol2, Color backCol, bool useGradientBar)
        {
            // Combines both variations: it takes the caller's fore and back colours and the
            // caller's gradient flag, then applies the same table mapping.
            item.BeginUpdate();

            item.UseGradientBar = useGradientBar;
            item.ForeColor = foreCol1;
            item.ForeColor2 = foreCol2;
            item.BackColor = backCol;
            item.ButtonColor1 = table.ToolStripGradientBegin;//色の設定
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// SDockのテーブルを使用してアピアランスを操作します。
        /// </summary>
        /// <param name="item">設定可能なSDockControlあるいはそこから派生するクラス</param>
        /// <param name="table">そのテーブル</param>
        public static void SetToolStripAppearance(SDockBase item, ProfessionalColorTableForSDock table)
        {
            // Every value, including the gradient flag and the fore and back colours, comes from
            // the `ProfessionalColorTableForSDock` instance instead of from parameters.
            item.BeginUpdate();
            item.UseGradientBar = table.UseGradientBar;
            item.ForeColor = table.ForeColor;
            item.ForeColor2 = table.ForeColor2;
            item.BackColor = table.BackColor;
            item.ButtonColor1 = table.ButtonColor1;
            item.ButtonColor2 = table.ButtonColor2;
            item.ButtonColorShadow = table.ButtonColorShadow;
            item.TabLineColor = table.TabLineColor;
            item.TabActiveColor = table.TabActiveColor;
            item.EndUpdate();
        }
        /// <summary>
        /// `ForeColor2` has no `DefaultValue` attribute; whether the designer writes it out is
        /// decided by `ShouldSerializeForeColor2`, which the designer finds by its name.
        /// </summary>
        [TypeConverter(typeof(ConverterForColorEx))]
        [Description("ForeColor2")]
        [Category("SDFaceTab")]
        [Editor(typeof(UIEditorColor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual Color ForeColor2
        {
            get { return b_ForeColor2; }
            set { b_ForeColor2 = value; }
        }

        /// <summary>
        /// Compares the virtual `ForeColor2` with the inherited `ForeColor`; when `ForeColor` is
        /// Black and `ForeColor2` is also Black, it returns false and nothing is written.
        /// </summary>
        public bool ShouldSerializeForeColor2()
        {
            return !ForeColor2.Equals(base.ForeColor);
        }

        /// <summary>
        /// Protected backing field for `ForeColor2`; `InitalizeMainProperties` writes it directly
        /// before or instead of calling the setter.
        /// </summary>
        protected Color b_ForeColor2;

        /// <summary>
        /// Returns true only when the bar colour differs from `BackColor` and is not `Color.Empty`;
        /// with `BackColor` Control and `b_BarColor` Control, it returns false, and with
        /// `b_BarColor` Empty it also returns false.
        /// </summary>
        public bool ShouldSerializeBarColor()
        {
            return (!base.BackColor.Equals(b_BarColor)) && (!b_BarColor.Equals(System.Drawing.Color.Empty));
        }

        /// <summary>
        /// When true, `InitalizeMainProperties` skips copying a parent's event handlers; it
        /// defaults to false, so handlers are chained unless a subclass sets it first.
        /// </summary>
        protected bool b_noConnectEvent;

        /// <summary>
        /// A null `root` resets every setting to the `...Def` values; a non-null `root` copies each
        /// setting from it. The assignments go through the abstract and virtual setters, so
        /// subclass overrides run for each one.
        /// </summary>
        internal virtual void InitalizeMainProperties(ISDockConfigBase root)
        {
            // The reset branch leaves `ForeColor`, `BackColor` and `Font` untouched and derives
            // `ForeColor2` from the current `ForeColor`.
            if (root == null)
            {
                AllowDrop = true;
                UseDockHelpWindow = UseDockHelpWindowDef;
                OpacityDockHelpWindow = OpacityDockHelpWindowDef;
                // Writing the field, not the setter, makes `ForeColor2` equal to `ForeColor`, so
                // `ShouldSerializeForeColor2` returns false right after a reset.
                b_ForeColor2 = base.ForeColor;
                UseGradientBar = UseGradientBarDef;
                ButtonColor1 = ButtonColor1Def;
                ButtonColor2 = ButtonColor2Def;
                ButtonColorShadow = ButtonColorShadowDef;
                ButtonShowShadow = ButtonShowShadowDef;
                ButtonGradientMode = ButtonGradientModeDef;
                UseCloseButton = UseCloseButtonDef;
                UseBar = UseBarDef;
                // The bar colour is reset by writing the backing field, so the subclass's
                // `BarColor` setter is not called here.
                b_BarColor = SystemColors.Control;
                TabPadding = TabPaddingDef;
                TabActiveColor = TabActiveColorDef;
                TabLineColor = TabLineColorDef;
                UseSinglePanelStyle = UseSinglePanelStyleDef;
                TabAlignment = TabAlignmentDef;
                TabTitleMaxWidth = TabTitleMaxWidthDef;
                UseToolTip = UseToolTipDef;
                AutoShowInterval = AutoShowIntervalDef;
                AlwaysHoverAutoShow = UseAutoShowOnMouseHoverDef;
                TextOnAutoShow = TextOnAutoShowDef;
                TextOnClose = TextOnCloseDef;
                TextOnCloseAll = TextOnCloseAllDef;
                TextOnCloseLeftSide = TextOnCloseLeftSideDef;
                TextOnCloseRightSide = TextOnCloseRightSideDef;
                TextOnDocking = TextOnDockingDef;
                TextOnFloating= TextOnFloatingDef;
                TextOnFixedPane = TextOnFixedPaneDef;
            }
            else
            {
                // The copy branch takes each value from the parent; unlike the reset branch it
                // also copies `ForeColor`, `BackColor` and `Font`.
                AllowDrop = root.AllowDrop;
                UseDockHelpWindow = root.UseDockHelpWindow;
                OpacityDockHelpWindow = root.OpacityDockHelpWindow;
                UseGradientBar = root.UseGradientBar;
                ButtonColor1 = root.ButtonColor1;
                ButtonColor2 = root.ButtonColor2;
                ButtonColorShadow = root.ButtonColorShadow;
                ButtonShowShadow = root.ButtonShowShadow;
                ButtonGradientMode = root.ButtonGradientMode;
                UseCloseButton = root.UseCloseButton;
                UseBar = root.UseBar;
                TabPadding = root.TabPadding;
                TabActiveColor = root.TabActiveColor;
                TabLineColor = root.TabLineColor;
                UseSinglePanelStyle = root.UseSinglePanelStyle;
                TabAlignment = root.TabAlignment;
                TabTitleMaxWidth = root.TabTitleMaxWidth;
                UseToolTip = root.UseToolTip;
                AutoShowInterval = root.AutoShowInterval;
                AlwaysHoverAutoShow = root.AlwaysHoverAutoShow;
                // `ForeColor` is copied first; the field `b_ForeColor2` is then seeded with the
                // parent's `ForeColor` before the setter stores the parent's `ForeColor2`.
                ForeColor = root.ForeColor;
                b_ForeColor2 = root.ForeColor;
                ForeColor2 = root.ForeColor2;
                // The bar colour field is seeded with the parent's `BackColor` before the
                // `BarColor` setter runs, and `BackColor` itself is assigned afterwards. If the
                // parent's `BarColor` equals its `BackColor`, `ShouldSerializeBarColor` then
                // returns false.
                b_BarColor = root.BackColor;
                BarColor = root.BarColor;
                BackColor = root.BackColor;
                Font = root.Font;
                TextOnAutoShow = root.TextOnAutoShow;
                TextOnClose = root.TextOnClose;
                TextOnCloseAll = root.TextOnCloseAll;
                TextOnCloseLeftSide = root.TextOnCloseLeftSide;
                TextOnCloseRightSide = root.TextOnCloseRightSide;
                TextOnDocking = root.TextOnDocking;
                TextOnFloating = root.TextOnFloating;
                TextOnFixedPane = root.TextOnFixedPane;
                // Handlers are chained only when the parent is an `SDockBase` and
                // `b_noConnectEvent` is false; any other `ISDockConfigBase` passes only its
                // settings.
                if (root is SDockBase && !b_noConnectEvent)
                {
                    // `+=` appends the parent's invocation list as it is at this moment. Delegates
                    // are immutable, so handlers added to the parent later do not reach this
                    // instance, and calling this method twice adds each handler twice.
                    SDockBase sdBase = root as SDockBase;
                    e_beforeCloseTabPage += sdBase.e_beforeCloseTabPage;
                    e_afterCloseTabPage += sdBase.e_afterCloseTabPage;
                    e_beforeClosePane += sdBase.e_beforeClosePane;
                    e_changedSelectedIndex += sdBase.e_changedSelectedIndex;
                    e_afterCreatePane += sdBase.e_afterCreatePane;
                    e_afterMergedPane += sdBase.e_afterMergedPane;
                    e_afterDockedPane += sdBase.e_afterDockedPane;
                }
            }
        }
        /// <summary>
        /// The constructor sets nothing, so backing fields such as `b_OpacityDockHelpWindow` (0.0)
        /// and `b_BarColor` (`Color.Empty`) keep their zero values until `InitalizeMainProperties`
        /// runs.
        /// </summary>
        public SDockBase()
            : base()
        { }

        /// <summary>
        /// Subclasses implement the update bracket; the `SetToolStripAppearance` overloads rely on
        /// each `BeginUpdate` being paired with a later `EndUpdate`.
        /// </summary>
        public abstract void BeginUpdate();
        public abstract void EndUpdate();
        /// <summary>
        /// Exposes the subclass's current update depth as reported by its implementation.
        /// </summary>
        public abstract int UpdateDepth { get; }


    }
}
