// Stand-in for the Crownwood Magic TabControl/TabPage (not served): only the members that
// 003_SignalDemoCS and 006_SignalActiveX use, over the WinForms tab control. The tab strip is
// drawn by the owner in the tab colours given.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    public class TabControl : System.Windows.Forms.TabControl
    {
        public enum VisualAppearance { MultiForm, MultiBox, MultiDocument }
        public enum HideTabsModes { ShowAlways, HideAlways, HideUsingLogic, HideWithoutMouse }

        public TabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public VisualAppearance Appearance { get; set; }
        public HideTabsModes HideTabsMode { get; set; }
        public bool IDEPixelBorder { get; set; }
        public Color ButtonActiveColor { get; set; }
        public Color ButtonInactiveColor { get; set; }
        public Color TextColor { get; set; } = SystemColors.ControlText;
        public Color TextInactiveColor { get; set; } = SystemColors.ControlText;

        /// <summary>The shown page, as the control's own page type.</summary>
        public new TabPage SelectedTab
        {
            get { return base.SelectedTab as TabPage; }
            set { base.SelectedTab = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool active = e.Index == SelectedIndex;
            using (var back = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(back, e.Bounds);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds,
                active ? TextColor : TextInactiveColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class TabPage : System.Windows.Forms.TabPage
    {
        public TabPage() { }
        public TabPage(string title) : base(title) { }

        /// <summary>The tab's caption.</summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Whether this page is the shown one of its tab control.</summary>
        public bool Selected
        {
            get { var tc = Parent as System.Windows.Forms.TabControl; return tc != null && tc.SelectedTab == this; }
            set { var tc = Parent as System.Windows.Forms.TabControl; if (value && tc != null) tc.SelectedTab = this; }
        }
    }
}
