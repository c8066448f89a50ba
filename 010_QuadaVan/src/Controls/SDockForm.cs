using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
    /// <summary>
    /// A floating window holding one pane that was taken out of a QuadaVanBay. Closing the window
    /// closes the pane, as the pane's own close button does.
    /// </summary>
    public class SDockForm : Form
    {
        private SDockPane _pane;
        private QuadaVanBay _bay;
        private bool _closing;

        internal SDockForm(QuadaVanBay bay, SDockPane pane)
        {
            _bay = bay;
            _pane = pane;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = pane.SelectedTab == null ? pane.Text : pane.SelectedTab.Text;
            ClientSize = pane.Size;
            ControlBox = pane.UseCloseButton;
            pane.Location = Point.Empty;
            Controls.Add(pane);
        }

        public SDockPane Pane
        {
            get { return _pane; }
        }

        [Browsable(false)]
        public QuadaVanBay Bay
        {
            get { return _bay; }
        }

        public bool UseCloseButton
        {
            get { return ControlBox; }
            set { ControlBox = value; }
        }

        internal bool IsClosing
        {
            get { return _closing; }
        }

        /// <summary>
        /// Takes the pane out of the window, when it is docked back into the bay.
        /// </summary>
        internal SDockPane ReleasePane()
        {
            SDockPane pane = _pane;
            _pane = null;
            if (pane != null)
            {
                Controls.Remove(pane);
            }
            return pane;
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            if (_pane != null)
            {
                _pane.Size = ClientSize;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            _closing = true;
            if (!e.Cancel && _pane != null && e.CloseReason == CloseReason.UserClosing)
            {
                // The pane decides, through BeforeClosePane; when it stays, so does the window.
                e.Cancel = !_pane.ClosePane();
            }
            if (e.Cancel)
            {
                _closing = false;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_bay != null)
            {
                _bay.Forms.Remove(this);
            }
            base.OnFormClosed(e);
        }
    }
}
