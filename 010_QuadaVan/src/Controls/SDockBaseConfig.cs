/*
 * Holds the shared look-and-behavior settings of the docking controls: fonts, colors, button and
 * tab styling, the bar, auto-show timing and menu texts, each a plain virtual get/set over a
 * protected field. Settings arrive in one of three ways: fixed defaults when InitializeProperties
 * gets a null root, a copy of every property from another ISDockConfigBase, or DeSerialize reading
 * a QuadaVanSerializeNode by the string keys declared at the top of the class. Serialize writes
 * the same keys back, so each key constant ties the writer to the reader. The _initialized flag
 * records whether values came from a root or a node rather than from the defaults.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using QuadaVan.Serialization;

namespace QuadaVan.Controls
{
    /// <summary>
    /// [Serializable] lets the runtime's binary formatter store every field except _initialized,
    /// which is marked [NonSerialized]. That path is separate from the key-based
    /// Serialize/DeSerialize pair, which goes through the property getters and setters.
    /// </summary>
    [QuadaVanSerialize("sdockbs")]
    [Serializable]
    public class SDockBaseConfig : ISDockConfigBase, ISDockAppearance, IZDockSerializable
    {
        /// <summary>
        /// Keys under which Serialize stores and DeSerialize looks up each setting, one per
        /// property, 33 in all. Changing a key's text changes the entry both methods address, so
        /// data written under the old text is no longer matched.
        /// </summary>
        internal const string sFont = "font";
        internal const string sBackColor = "backcolor";
        internal const string sForeColor = "forecolor";
        internal const string sForeColor2 = "forecolor2";

        internal const string sAllowDrop = "allowdrop";
        internal const string sUseDockHelpWindow = "usedockhelpwindow";
        internal const string sOpacityDockHelpWindow = "opacitydockhelpwindow";
        internal const string sUseCloseButton = "useclosebutton";

        internal const string sButtonColor1 = "buttoncolor1";
        internal const string sButtonColor2 = "buttoncolor2";
        internal const string sButtonColorShadow = "buttoncolorshadow";
        /// <summary>
        /// The stored key is the text as it stands here; it only has to match between Serialize and
        /// DeSerialize, not the property name.
        /// </summary>
        internal const string sButtonShowShadow = "buttonshwshadow";
        internal const string sButtonGradientMode = "buttongradientmode";

        internal const string sTabPadding = "tabpadding";
        internal const string sTabTitleMaxWidth = "tabtitlemaxwidth";
        internal const string sTabAlignment = "tabalignment";
        internal const string sTabLineColor = "tablinecolor";
        internal const string sTabActiveColor = "tabactivecolor";

        internal const string sUseSinglePanelStyle = "usesinglepanelstyle";
        internal const string sUseToolTip = "usetooltip";

        internal const string sUseBar = "usebar";
        internal const string sBarColor = "barcolor";
        internal const string sUseGradientBar = "usegradientbar";

        /// <summary>
        /// The constant's name differs from its text and from the property it serves: it keys
        /// AlwaysHoverAutoShow, not a property named after the constant.
        /// </summary>
        internal const string sUseAutoShowOnMouseHover = "alwayshoverautoshow";
        internal const string sAutoShowInterval = "autoshowinterval";

        internal const string sTextOnFloating = "textonfloating";
        internal const string sTextOnFixedPane = "textonfixedpane";
        internal const string sTextOnDocking = "textondocking";
        internal const string sTextOnAutoShow = "textonautoshow";
        internal const string sTextOnClose = "textonclose";
        internal const string sTextOnCloseRightSide = "textoncloserightside";
        internal const string sTextOnCloseLeftSide = "textoncloseleftside";
        internal const string sTextOnCloseAll = "textoncloseall";

        /// <summary>
        /// Stays false after the parameterless constructor or a null root, and becomes true when
        /// values are copied from a root or read by DeSerialize. Because it is [NonSerialized], an
        /// instance restored by the binary formatter gets the bool default, false.
        /// </summary>
        [NonSerialized]
        private bool _initialized = false;

        /// <summary>
        /// Backing fields are protected, so derived classes can read or write them directly and
        /// skip any override of the virtual setters.
        /// </summary>
        protected Font b_Font;
        protected Color b_BackColor;
        protected Color b_ForeColor;
        protected Color b_ForeColor2;

        protected bool b_AllowDrop;
        /// <summary>
        /// Backs UseDockHelpWindow; the field keeps its own spelling.
        /// </summary>
        protected bool b_UseDockHeplWindow;
        /// <summary>
        /// Default 0.2 in both InitializeProperties and DeSerialize; the setter stores any double
        /// without a range check.
        /// </summary>
        protected double b_OpacityDockHelpWindow;
        protected bool b_UseCloseButton;

        protected Color b_ButtonColor1;
        protected Color b_ButtonColor2;
        protected Color b_ButtonColorShadow;
        protected bool b_ButtonShowShadow;
        protected LinearGradientMode b_ButtonGradientMode;

        protected Padding b_TabPadding;
        protected int b_TabTitleMaxWidth;
        protected SDockDirection b_TabAlignment;
        protected Color b_TabLineColor;
        protected Color b_TabActiveColor;

        protected bool b_UseSinglePanelStyle;
        protected bool b_UseToolTip;

        protected bool b_UseBar;
        protected Color b_BarColor;
        protected bool b_UseGradientBar;

        protected bool b_AlwaysHoverAutoShow;//Description 自動表示枠にマウスが入るとパネルを表示する
        /// <summary>
        /// Defaults to 500 in both InitializeProperties and DeSerialize; the setter accepts any
        /// int, including zero or negative values.
        /// </summary>
        protected int b_AutoShowInterval;//Description ポップアップ表示を行うまでの時間をミリ秒単位で取得または設定します。

        /// <summary>
        /// In both default paths each text defaults to its own property name, except
        /// TextOnFloating, which defaults to "TextOnFloatingDef".
        /// </summary>
        protected string b_TextOnFloating;
        protected string b_TextOnFixedPane;
        protected string b_TextOnDocking;
        protected string b_TextOnAutoShow;
        protected string b_TextOnClose;
        protected string b_TextOnCloseRightSide;
        protected string b_TextOnCloseLeftSide;
        protected string b_TextOnCloseAll;

        /// <summary>
        /// Sets nothing, so fields stay at their CLR defaults (null Font, null strings,
        /// Color.Empty, zero Padding, false, 0) and Initialized stays false until DeSerialize or
        /// the setters fill them.
        /// </summary>
        public SDockBaseConfig() { }

        /// <summary>
        /// Passing null gives the built-in defaults; passing another config copies every property
        /// from it.
        /// </summary>
        public SDockBaseConfig(ISDockConfigBase root)
        {
            this.InitializeProperties(root);
        }

        /// <summary>
        /// Called from the constructor, so an override runs before the derived constructor's body,
        /// though after the derived field initializers. A new setting must be added to both
        /// branches here and to Serialize and DeSerialize, or it will be missing from one of the
        /// paths.
        /// </summary>
        protected virtual void InitializeProperties(ISDockConfigBase root)
        {
            // Null root: load the built-in defaults and leave _initialized false, so Initialized
            // still reports that nothing was supplied.
            if (root == null)
            {
                this.AllowDrop = true;
                this.UseDockHelpWindow = true;
                this.OpacityDockHelpWindow = 0.2;

                // The button colors and tab values come from SDockBase constants, which
                // DeSerialize also uses as fallbacks, so both default paths agree.
                this.ButtonColor1 = SDockBase.ButtonColor1Def;
                this.ButtonColor2 = SDockBase.ButtonColor2Def;
                this.ButtonColorShadow = SDockBase.ButtonColorShadowDef;
                this.ButtonShowShadow = true;
                this.ButtonGradientMode = LinearGradientMode.ForwardDiagonal;
                this.UseCloseButton = true;

                this.UseBar = true;
                this.UseGradientBar = false;

                this.TabPadding = SDockBase.TabPaddingDef;
                this.TabActiveColor = SDockBase.TabActiveColorDef;
                this.TabLineColor = SDockBase.TabLineColorDef;
                this.UseSinglePanelStyle = true;
                this.TabAlignment = SDockDirection.Top;
                // Zero is also DeSerialize's fallback and the DefaultValue shown in the designer.
                this.TabTitleMaxWidth = 0;
                this.UseToolTip = true;

                this.AutoShowInterval = 500;
                this.AlwaysHoverAutoShow = false;

                this.TextOnAutoShow = "TextOnAutoShow";
                this.TextOnClose = "TextOnClose";
                this.TextOnCloseAll = "TextOnCloseAll";
                this.TextOnCloseLeftSide = "TextOnCloseLeftSide";
                this.TextOnCloseRightSide = "TextOnCloseRightSide";
                this.TextOnDocking = "TextOnDocking";
                this.TextOnFloating = "TextOnFloatingDef";
                this.TextOnFixedPane = "TextOnFixedPane";

                this.ForeColor = SystemColors.ControlText;
                // Must follow the ForeColor assignment, because ForeColor2 copies the value just
                // set; DeSerialize uses the same order.
                this.ForeColor2 = this.ForeColor;
                this.BackColor = SystemColors.Control;
                // DeSerialize instead falls back to the loaded BackColor. With no stored colors
                // both give SystemColors.Control, so the two paths match.
                this.BarColor = SystemColors.Control;

                this.Font = SystemFonts.DefaultFont;
            }
            else
            {
                // Copy branch: the flag is set first, then every value is taken through root's
                // interface properties, so any overrides on root decide what is copied.
                this._initialized = true;
                this.AllowDrop = root.AllowDrop;
                this.UseDockHelpWindow = root.UseDockHelpWindow;
                this.OpacityDockHelpWindow = root.OpacityDockHelpWindow;

                this.ButtonColor1 = root.ButtonColor1;
                this.ButtonColor2 = root.ButtonColor2;
                this.ButtonColorShadow = root.ButtonColorShadow;
                this.ButtonShowShadow = root.ButtonShowShadow;
                this.ButtonGradientMode = root.ButtonGradientMode;
                this.UseCloseButton = root.UseCloseButton;

                this.UseBar = root.UseBar;
                this.UseGradientBar = root.UseGradientBar;

                this.TabPadding = root.TabPadding;
                this.TabActiveColor = root.TabActiveColor;
                this.TabLineColor = root.TabLineColor;
                this.UseSinglePanelStyle = root.UseSinglePanelStyle;
                this.TabAlignment = root.TabAlignment;
                this.TabTitleMaxWidth = root.TabTitleMaxWidth;
                this.UseToolTip = root.UseToolTip;

                this.AutoShowInterval = root.AutoShowInterval;
                this.AlwaysHoverAutoShow = root.AlwaysHoverAutoShow;

                this.TextOnAutoShow = root.TextOnAutoShow;
                this.TextOnClose = root.TextOnClose;
                this.TextOnCloseAll = root.TextOnCloseAll;
                this.TextOnCloseLeftSide = root.TextOnCloseLeftSide;
                this.TextOnCloseRightSide = root.TextOnCloseRightSide;
                this.TextOnDocking = root.TextOnDocking;
                this.TextOnFloating = root.TextOnFloating;
                this.TextOnFixedPane = root.TextOnFixedPane;

                this.ForeColor = root.ForeColor;
                this.ForeColor2 = root.ForeColor2;
                this.BackColor = root.BackColor;
                // Stores the Font object that root.Font returns, without cloning it.
                this.Font = root.Font;
                this.BarColor = root.BarColor;
            }
        }

        /// <summary>
        /// Read-only outside the class; only InitializeProperties and DeSerialize set the flag.
        /// </summary>
        internal bool Initialized
        {
            get { return this._initialized; }
        }

        /// <summary>
        /// Each property is a virtual pass-through with no validation and no change notification;
        /// derived classes can override the getter or setter.
        /// </summary>
        public virtual Font Font
        {
            get { return this.b_Font; }
            set { this.b_Font = value; }
        }

        public virtual Color BackColor
        {
            get { return this.b_BackColor; }
            set { this.b_BackColor = value; }
        }

        public virtual Color ForeColor
        {
            get { return this.b_ForeColor; }
            set { this.b_ForeColor = value; }
        }

        public virtual Color ForeColor2
        {
            get { return this.b_ForeColor2; }
            set { this.b_ForeColor2 = value; }
        }

        public virtual bool AllowDrop
        {
            get { return this.b_AllowDrop; }
            set { this.b_AllowDrop = value; }
        }

        /// <summary>
        /// Description, Category and DefaultValue only inform the property grid and designer.
        /// DefaultValue does not assign the field; InitializeProperties does.
        /// </summary>
        [Description("UseDockHelpWindow")]
        [Category("SDBehaviorAutoShow")]
        [DefaultValue(true)]
        public virtual bool UseDockHelpWindow
        {
            get { return this.b_UseDockHeplWindow; }
            set { this.b_UseDockHeplWindow = value; }
        }

        [Description("UseVisualDragStyle‚ true‚ B")]
        [DefaultValue(0.2)]
        [Category("SDBehaviorOther")]
        public virtual double OpacityDockHelpWindow
        {
            get { return this.b_OpacityDockHelpWindow; }
            set { this.b_OpacityDockHelpWindow = value; }
        }

        [Category("SDBehaviorButton")]
        [Description("UseCloseButton")]
        [DefaultValue(true)]
        public virtual bool UseCloseButton
        {
            get { return this.b_UseCloseButton; }
            set { this.b_UseCloseButton = value; }
        }

        /// <summary>
        /// The designer converts this text to a Color through the type's converter when it compares
        /// or resets the property.
        /// </summary>
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        [Description("ButtonColor1")]
        [Category("SDBehaviorButton")]
        public virtual Color ButtonColor1
        {
            get { return this.b_ButtonColor1; }
            set { this.b_ButtonColor1 = value; }
        }

        [Category("SDBehaviorButton")]
        [DefaultValue(typeof(Color), "DarkSlateBlue")]
        [Description("ButtonColor2")]
        public virtual Color ButtonColor2
        {
            get { return this.b_ButtonColor2; }
            set { this.b_ButtonColor2 = value; }
        }

        [Category("SDBehaviorButton")]
        [DefaultValue(typeof(Color), "ControlDark")]
        [Description("ButtonColorShadow")]
        public virtual Color ButtonColorShadow
        {
            get { return this.b_ButtonColorShadow; }
            set { this.b_ButtonColorShadow = value; }
        }

        [Category("SDBehaviorButton")]
        [Description("ButtonShowShadow")]
        [DefaultValue(true)]
        public virtual bool ButtonShowShadow
        {
            get { return this.b_ButtonShowShadow; }
            set { this.b_ButtonShowShadow = value; }
        }

        [Description("ButtonGradientMode")]
        [Category("SDBehaviorButton")]
        [DefaultValue(typeof(System.Drawing.Drawing2D.LinearGradientMode), "ForwardDiagonal")]
        public virtual LinearGradientMode ButtonGradientMode
        {
            get { return this.b_ButtonGradientMode; }
            set { this.b_ButtonGradientMode = value; }
        }

        /// <summary>
        /// The Padding converter reads "5,2,5,2" as left, top, right, bottom: 5 pixels on each side
        /// and 2 above and below.
        /// </summary>
        [Description("TabPadding")]
        [DefaultValue(typeof(Padding), "5,2,5,2")]
        [Category("SDBehaviorTab")]
        public virtual Padding TabPadding
        {
            get { return this.b_TabPadding; }
            set { this.b_TabPadding = value; }
        }

        [DefaultValue(0)]
        [Description("TabTitleMaxWidth")]
        [Category("SDBehaviorTab")]
        public virtual int TabTitleMaxWidth
        {
            get { return this.b_TabTitleMaxWidth; }
            set { this.b_TabTitleMaxWidth = value; }
        }

        /// <summary>
        /// The default is given as a member name and converted to SDockDirection by the designer.
        /// </summary>
        [DefaultValue(typeof(SDockDirection), "Top")]
        [Category("SDBehaviorTab")]
        [Description("TabAlignment")]
        public virtual SDockDirection TabAlignment
        {
            get { return this.b_TabAlignment; }
            set { this.b_TabAlignment = value; }
        }

        [Description("TabLineColor")]
        [Category("SDBehaviorTab")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public virtual Color TabLineColor
        {
            get { return this.b_TabLineColor; }
            set { this.b_TabLineColor = value; }
        }
        [Category("SDBehaviorTab")]
        [Description("TabActiveColor")]
        [DefaultValue(typeof(Color), "HotTrack")]
        public virtual Color TabActiveColor
        {
            get { return this.b_TabActiveColor; }
            set { this.b_TabActiveColor = value; }
        }

        [DefaultValue(false)]
        [Category("SDBehaviorOther")]
        [Description("UseSinglePanelStyle")]
        public virtual bool UseSinglePanelStyle
        {
            get { return this.b_UseSinglePanelStyle; }
            set { this.b_UseSinglePanelStyle = value; }
        }

        [DefaultValue(true)]
        [Category("SDBehaviorOther")]
        [Description("UseToolTip")]
        public virtual bool UseToolTip
        {
            get { return this.b_UseToolTip; }
            set { this.b_UseToolTip = value; }
        }

        [DefaultValue(true)]
        [Category("SDBehaviorBar")]
        [Description("UseBar")]
        public virtual bool UseBar
        {
            get { return this.b_UseBar; }
            set { this.b_UseBar = value; }
        }

        /// <summary>
        /// Has no DefaultValue attribute, unlike the other properties, so the designer has no value
        /// to compare BarColor against.
        /// </summary>
        [Description("BarColor")]
        [Category("SDBehaviorBar")]
        public virtual Color BarColor
        {
            get { return this.b_BarColor; }
            set { this.b_BarColor = value; }
        }

        [DefaultValue(false)]
        [Description("UseGradientBar")]
        [Category("SDBehaviorBar")]
        public virtual bool UseGradientBar
        {
            get { return this.b_UseGradientBar; }
            set { this.b_UseGradientBar = value; }
        }

        [Description("AlwaysHoverAutoShow")]
        [Category("SDBehaviorOther")]
        [DefaultValue(false)]
        public virtual bool AlwaysHoverAutoShow
        {
            get { return b_AlwaysHoverAutoShow; }
            set { b_AlwaysHoverAutoShow = value; }
        }

        /// <summary>
        /// Existing field comment gives the unit as milliseconds; 500 is the fallback in both
        /// default paths.
        /// </summary>
        [Description("AutoShowInterval")]
        [DefaultValue(500)]
        [Category("SDBehaviorOther")]
        public virtual int AutoShowInterval
        {
            get { return b_AutoShowInterval; }
            set { b_AutoShowInterval = value; }
        }

        /// <summary>
        /// These texts are plain strings with no null or empty check, so whatever is assigned or
        /// deserialized is stored as is.
        /// </summary>
        [Category("SDBehaviorOther")]
        [Description("TextOnFloating")]
        [DefaultValue("Floating(&F)")]
        public virtual string TextOnFloating
        {
            get { return b_TextOnFloating; }
            set { b_TextOnFloating = value; }
        }

        [DefaultValue("TextOnFixedPane")]
        [Description("TextOnFixedPane")]
        [Category("SDBehaviorOther")]
        public virtual string TextOnFixedPane
        {
            get { return b_TextOnFixedPane; }
            set { b_TextOnFixedPane = value; }
        }

        [Description("TextOnDocking")]
        [Category("SDFaceDock")]
        [DefaultValue("TextOnDocking")]
        public virtual string TextOnDocking
        {
            get { return b_TextOnDocking; }
            set { b_TextOnDocking = value; }
        }

        [Category("SDBehaviorAutoShow")]
        [Description("TextOnAutoShow")]
        [DefaultValue("TextOnAutoShow")]
        public virtual string TextOnAutoShow
        {
            get { return b_TextOnAutoShow; }
            set { b_TextOnAutoShow = value; }
        }

        [Description("TextOnClose")]
        [Category("SDBehaviorAutoShow")]
        [DefaultValue("TextOnClose")]
        public virtual string TextOnClose
        {
            get { return b_TextOnClose; }
            set { b_TextOnClose = value; }
        }

        [Category("SDBehaviorAutoShow")]
        [Description("TextOnCloseRightSide")]
        [DefaultValue("TextOnCloseRightSide")]
        public virtual string TextOnCloseRightSide
        {
            get { return b_TextOnCloseRightSide; }
            set { b_TextOnCloseRightSide = value; }
        }

        [DefaultValue("TextOnCloseLeftSide")]
        [Description("TextOnCloseLeftSide")]
        [Category("SDBehaviorAutoShow")]
        public virtual string TextOnCloseLeftSide
        {
            get { return b_TextOnCloseLeftSide; }
            set { b_TextOnCloseLeftSide = value; }
        }

        [Description("TextOnCloseAll")]
        [DefaultValue("TextOnCloseAll")]
        [Category("SDBehaviorAutoShow")]
        public virtual string TextOnCloseAll
        {
            get { return b_TextOnCloseAll; }
            set { b_TextOnCloseAll = value; }
        }

        /// <summary>
        /// Writes one entry per setting, 33 in all, into the caller's node, reading each value
        /// through its virtual getter. Enum values are cast to int so DeSerialize can rebuild them
        /// with GetInt and Enum.ToObject.
        /// </summary>
        public virtual void Serialize(ref QuadaVanSerializeNode node)
        {
            node.Set(this.AllowDrop, sAllowDrop);
            node.Set(this.AutoShowInterval, sAutoShowInterval);
            node.Set(this.BackColor, sBackColor);
            node.Set(this.BarColor, sBarColor);
            node.Set(this.ButtonColor1, sButtonColor1);
            node.Set(this.ButtonColor2, sButtonColor2);
            node.Set(this.ButtonColorShadow, sButtonColorShadow);
            // Stored as the enum's integer value, so the saved number depends on the
            // LinearGradientMode numbering, not on the member name.
            node.Set((int)this.ButtonGradientMode, sButtonGradientMode);
            node.Set(this.ButtonShowShadow, sButtonShowShadow);
            node.Set(this.Font, sFont);
            node.Set(this.ForeColor, sForeColor);
            node.Set(this.ForeColor2, sForeColor2);
            node.Set(this.OpacityDockHelpWindow, sOpacityDockHelpWindow);
            node.Set(this.TabActiveColor, sTabActiveColor);
            // Like the gradient mode, the tab alignment is saved as a number; renumbering
            // SDockDirection members would change how old data reads back.
            node.Set((int)this.TabAlignment, sTabAlignment);
            node.Set(this.TabLineColor, sTabLineColor);
            node.Set(this.TabPadding, sTabPadding);
            node.Set(this.TabTitleMaxWidth, sTabTitleMaxWidth);
            node.Set(this.TextOnAutoShow, sTextOnAutoShow);
            node.Set(this.TextOnClose, sTextOnClose);
            node.Set(this.TextOnCloseAll, sTextOnCloseAll);
            node.Set(this.TextOnCloseLeftSide, sTextOnCloseLeftSide);
            node.Set(this.TextOnCloseRightSide, sTextOnCloseRightSide);
            node.Set(this.TextOnDocking, sTextOnDocking);
            node.Set(this.TextOnFloating, sTextOnFloating);
            node.Set(this.TextOnFixedPane, sTextOnFixedPane);
            // Written under the "alwayshoverautoshow" key held by sUseAutoShowOnMouseHover.
            node.Set(this.AlwaysHoverAutoShow, sUseAutoShowOnMouseHover);
            node.Set(this.UseBar, sUseBar);
            node.Set(this.UseCloseButton, sUseCloseButton);
            node.Set(this.UseGradientBar, sUseGradientBar);
            node.Set(this.UseSinglePanelStyle, sUseSinglePanelStyle);
            node.Set(this.UseToolTip, sUseToolTip);
            node.Set(this.UseDockHelpWindow, sUseDockHelpWindow);
        }

        /// <summary>
        /// Marks the instance initialized, then reads every key with a fallback that matches the
        /// null-root defaults, except BarColor. The order matters because BarColor and ForeColor2
        /// fall back to values loaded earlier in this method.
        /// </summary>
        public virtual void DeSerialize(ref QuadaVanSerializeNode node)   
        {
            this._initialized = true;

            this.AllowDrop = node.GetBool(sAllowDrop, true);
            this.AutoShowInterval = node.GetInt(sAutoShowInterval, 500);
            this.BackColor = node.GetColor(sBackColor, SystemColors.Control);
            // Falls back to the BackColor just read, not to SystemColors.Control. For example,
            // stored backcolor White and no barcolor key gives a White bar, while
            // InitializeProperties(null) would give Control.
            this.BarColor = node.GetColor(sBarColor, this.BackColor);
            this.ButtonColor1 = node.GetColor(sButtonColor1, SDockBase.ButtonColor1Def);
            this.ButtonColor2 = node.GetColor(sButtonColor2, SDockBase.ButtonColor2Def);
            this.ButtonColorShadow = node.GetColor(sButtonColorShadow, SDockBase.ButtonColorShadowDef);
            // GetInt is called without a fallback here. Enum.ToObject accepts any int, so a stored
            // 9 becomes an undefined LinearGradientMode rather than an exception. Only an
            // exception from the read or the conversion reaches the catch and selects
            // ForwardDiagonal.
            try
            {
                this.ButtonGradientMode = (LinearGradientMode)Enum.ToObject(typeof(LinearGradientMode), node.GetInt(sButtonGradientMode));
            }
            catch (Exception)
            {
                this.ButtonGradientMode = LinearGradientMode.ForwardDiagonal;
            }
            this.ButtonShowShadow = node.GetBool(sButtonShowShadow, true);
            // SystemFonts.DefaultFont is the fallback, as in InitializeProperties.
            this.Font = node.GetFont(sFont, SystemFonts.DefaultFont);
            this.ForeColor = node.GetColor(sForeColor, SystemColors.ControlText);
            // Must come after ForeColor: with no forecolor2 key, ForeColor2 takes the ForeColor
            // just loaded, which itself may be the ControlText fallback.
            this.ForeColor2 = node.GetColor(sForeColor2, this.ForeColor);
            // Falls back to 0.2, the same default InitializeProperties uses.
            this.OpacityDockHelpWindow = node.GetDouble(sOpacityDockHelpWindow, 0.2);
            this.TabActiveColor = node.GetColor(sTabActiveColor, SDockBase.TabActiveColorDef);
            try
            {
                // Same pattern as the gradient mode: undefined numbers pass through Enum.ToObject
                // unchanged, and the catch picks Top only when an exception is thrown.
                this.TabAlignment = (SDockDirection)Enum.ToObject(typeof(SDockDirection), node.GetInt(sTabAlignment));
            }
            catch (Exception)
            {
                this.TabAlignment = SDockDirection.Top;
            }
            this.TabLineColor = node.GetColor(sTabLineColor, SDockBase.TabLineColorDef);
            this.TabPadding = node.GetPadding(sTabPadding, SDockBase.TabPaddingDef);
            // Zero fallback, the same value the designer shows as default.
            this.TabTitleMaxWidth = node.GetInt(sTabTitleMaxWidth, 0);
            this.TextOnAutoShow = node.GetString(sTextOnAutoShow, "TextOnAutoShow");
            this.TextOnClose = node.GetString(sTextOnClose, "TextOnClose");
            this.TextOnCloseAll = node.GetString(sTextOnCloseAll, "TextOnCloseAll");
            this.TextOnCloseLeftSide = node.GetString(sTextOnCloseLeftSide, "TextOnCloseLeftSide");
            this.TextOnCloseRightSide = node.GetString(sTextOnCloseRightSide, "TextOnCloseRightSide");
            this.TextOnDocking = node.GetString(sTextOnDocking, "TextOnDocking");
            // The fallback is "TextOnFloatingDef", the same text InitializeProperties uses, not
            // the designer default.
            this.TextOnFloating = node.GetString(sTextOnFloating, "TextOnFloatingDef");
            this.TextOnFixedPane = node.GetString(sTextOnFixedPane, "TextOnFixedPane");
            // Reads the "alwayshoverautoshow" key, matching what Serialize wrote for
            // AlwaysHoverAutoShow.
            this.AlwaysHoverAutoShow = node.GetBool(sUseAutoShowOnMouseHover, false);
            this.UseBar = node.GetBool(sUseBar, true);
            this.UseGradientBar = node.GetBool(sUseGradientBar, false);
            this.UseCloseButton = node.GetBool(sUseCloseButton, true);
            // Falls back to true, the same value InitializeProperties assigns.
            this.UseSinglePanelStyle = node.GetBool(sUseSinglePanelStyle, true);
            this.UseToolTip = node.GetBool(sUseToolTip, true);
            // Last read; no step here depends on this value, so its place in the order does not
            // matter.
            this.UseDockHelpWindow = node.GetBool(sUseDockHelpWindow, true);
        }
    }
}
