using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
    /// <summary>
    /// One tab of an SDockPane. Only the selected page of a pane is visible; its title is drawn by
    /// the pane, or by its Button while the pane is hidden in a corner of the bay.
    /// </summary>
    [ToolboxItem(false)]
    public class SDockTabPage : Panel
    {
        private SDockTabButton _button;
        private Padding _tabPadding;
        private SDockDirection _alignment;
        private Color _lineColor;
        private Color _activeColor;
        private string _keyword;

        public SDockTabPage()
        {
            _button = new SDockTabButton(this);
            _tabPadding = SDockBase.TabPaddingDef;
            _alignment = SDockBase.TabAlignmentDef;
            _lineColor = SDockBase.TabLineColorDef;
            _activeColor = SDockBase.TabActiveColorDef;
            _keyword = "";
        }

        /// <summary>
        /// The pane holding this page, or null.
        /// </summary>
        [Browsable(false)]
        public SDockPane Pane
        {
            get { return Parent as SDockPane; }
        }

        [Browsable(false)]
        public SDockTabButton Button
        {
            get { return _button; }
        }

        /// <summary>
        /// The key a saved layout records for this page; with none, it records the type and name
        /// of the first control on the page.
        /// </summary>
        [DefaultValue("")]
        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                _button.Invalidate();
                if (Pane != null)
                {
                    Pane.DoUpdate();
                }
            }
        }

        [Browsable(false)]
        public Padding TabPadding
        {
            get { return _tabPadding; }
            set { _tabPadding = value; }
        }

        [Browsable(false)]
        public SDockDirection Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        [Browsable(false)]
        public Color LineColor
        {
            get { return _lineColor; }
            set
            {
                _lineColor = value;
                _button.Invalidate();
            }
        }

        [Browsable(false)]
        public Color ActiveColor
        {
            get { return _activeColor; }
            set
            {
                _activeColor = value;
                _button.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _button != null)
            {
                _button.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
