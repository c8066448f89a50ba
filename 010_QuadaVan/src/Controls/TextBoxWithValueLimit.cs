/*
 * Text box that keeps a last accepted value and validates edits through a CorrectTextCheker built
 * around itself. When focus leaves, or when Tab, Shift+Tab, Enter or Shift+Enter is pressed,
 * CheckText decides whether the current text becomes the new accepted value or is replaced by the
 * previous one. Enter and Shift+Enter also raise InputEnter and then move focus forward or
 * backward, as Tab and Shift+Tab would. A separate flag makes the first click after entering the
 * box select all of its text.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml.XPath;
using System.Xml.Xsl;
namespace QuadaVan.Controls
{
    public class TextBoxWithValueLimit : TextBox, ICorrectTextChecker
    {
        #region Instance variables.
        /// <summary>
        /// Raised only after a successful check on Enter or Shift+Enter, before focus moves.
        /// </summary>
        public event EventHandler InputEnter;
        /// <summary>
        /// Becomes true once a click has selected all the text during the current focus; Leave
        /// clears it so the next entry selects all again.
        /// </summary>
        bool _firstFocus;
        CorrectTextCheker _checker;
        private IContainer components;

        /// <summary>
        /// Last text that passed the check or was set through InitText or SetInitText; a failed
        /// check puts it back.
        /// </summary>
        private string _lastText = "";
        #endregion
        public TextBoxWithValueLimit()
            : base()
        {
            InitializeComponent();
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(TextBoxWithValueLimit_MouseDown);
            this.Leave += new EventHandler(TextBoxWithValueLimit_Leave);
            this.GotFocus += new EventHandler(TextBoxWithValueLimit_GotFocus);
            _firstFocus = false;
            // Created after the handlers are attached and given this box; every check below goes
            // through it.
            _checker = new CorrectTextCheker(this);
        }
        private void TextBoxWithValueLimit_GotFocus(object sender, EventArgs e)
        {
            // Focusing the box selects all its text until a click has set _firstFocus, so tabbing
            // in selects everything.
            if (!_firstFocus)
            {
                this.SelectAll();
            }
        }
        private void TextBoxWithValueLimit_Leave(object sender, EventArgs e)
        {
            _firstFocus = false;
        }
        private void TextBoxWithValueLimit_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the first click after entering selects all and sets the flag; later clicks in
            // the same focus period are not handled here.
            if (!_firstFocus)
            {
                this.SelectAll();
                _firstFocus = true;
            }
        }
        public CorrectTextCheker Checker
        {
            get
            {
                return _checker;
            }
        }

        /// <summary>
        /// The designer default of empty matches the field initializer; setting this changes the
        /// fallback value without touching Text.
        /// </summary>
        [DefaultValue("")]
        public string InitText
        {
            get
            {
                return _lastText;
            }
            set
            {
                _lastText = value;
            }
        }
        public string CurrentText
        {
            get
            {
                return this.Text;
            }
        }

        public Control ControlForToolTip
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Sets both the shown text and the accepted value, so a later failed check reverts to this
        /// text.
        /// </summary>
        public void SetInitText(string text)
        {
            this.Text = text;
            _lastText = text;
        }
        /// <summary>
        /// Accepts whatever is currently shown, without running the checker.
        /// </summary>
        public void SetInitText()
        {
            _lastText = this.Text;
        }
        #region Instance methods.
        protected override void OnLeave(EventArgs e)
        {
            // On leave, a valid text becomes the new baseline and an invalid one is put back to
            // the last accepted text, both before the base Leave handling runs.
            if (_checker.CheckText())
            {
                _lastText = this.Text;
            }
            else
            {
                this.Text = _lastText;
            }
            base.OnLeave(e);
        }
        #endregion
        #region Overriden methods to get the Enter key press event
        /// <summary>
        /// Process the dialog key for TAB, Enter, Shift+TAB and Shift+Enter keys.
        /// </summary>
        /// <param name="keyData">Key event args</param>
        /// <returns>Whether the key was processed.</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Shift | Keys.Enter:
                    if (_checker.CheckText())
                    {
                        _lastText = this.Text;
                        if (InputEnter != null)
                        {
                            InputEnter(this, new EventArgs());
                        }
                        // Shift+Enter is passed to the base class as Shift+Tab, so focus moves to
                        // the previous control.
                        return base.ProcessDialogKey(Keys.Shift | Keys.Tab);

                    }
                    else
                    {
                        // When the check fails, the old text is restored and selected, and false
                        // is returned without passing the key to the base class, so no focus move
                        // is made here.
                        this.Text = _lastText;
                        this.SelectAll();
                        return false;
                    }

                case Keys.Enter:
                    if (_checker.CheckText())
                    {
                        _lastText = this.Text;
                        if (InputEnter != null)
                        {
                            InputEnter(this, new EventArgs());
                        }
                        // Enter is passed on as Tab, which moves focus to the next control.
                        return base.ProcessDialogKey(Keys.Tab);

                    }
                    else
                    {
                        this.Text = _lastText;
                        this.SelectAll();
                        return false;
                    }
                // Tab and Shift+Tab are validated the same way but do not raise InputEnter.
                case Keys.Shift | Keys.Tab:
                    if (_checker.CheckText())
                    {
                        _lastText = this.Text;
                        return base.ProcessDialogKey(keyData);
                    }
                    else
                    {
                        this.Text = _lastText;
                        this.SelectAll();
                        return false;
                    }
                case Keys.Tab:
                    if (_checker.CheckText())
                    {
                        _lastText = this.Text;
                        return base.ProcessDialogKey(keyData);
                    }
                    else
                    {
                        this.Text = _lastText;
                        this.SelectAll();
                        return false;
                    }

                default:
                    // All other dialog keys get the standard handling.
                    return base.ProcessDialogKey(keyData);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components holds the container made in InitializeComponent; it is disposed only when
            // disposing is true.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only the empty component container; no child components are added to it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
