/*
 * A small fixed tool window holding a TextBoxWithValueLimit with OK and Cancel buttons. The caller
 * sets the starting text with SetInitText, positions the window itself, shows it, and reads
 * TextValue when the result is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	/// <summary>
	/// One-line input dialog. Box checks the text with its Checker; OK, or Enter on valid text,
	/// closes with DialogResult.OK, and invalid text is reverted instead.
	/// </summary>
	public class SimpleInputDialog : Form
	{
		private TextBoxWithValueLimit _box;
		private Button _buttonOK;
		private Button _buttonCancel;

		public SimpleInputDialog()
		{
			_box = new TextBoxWithValueLimit();
			_buttonOK = new Button();
			_buttonCancel = new Button();
			this.SuspendLayout();
			_box.Location = new Point(8, 8);
			_box.Size = new Size(224, 20);
			_box.TabIndex = 0;
			_box.InputEnter += new EventHandler(Box_InputEnter);
			_buttonOK.Location = new Point(76, 36);
			_buttonOK.Size = new Size(75, 23);
			_buttonOK.TabIndex = 1;
			_buttonOK.Text = "OK";
			// The OK button has no DialogResult of its own, so the form closes only when the
			// handler sets one.
			_buttonOK.Click += new EventHandler(ButtonOK_Click);
			// Cancel closes through its own DialogResult, and CancelButton also maps the Esc key
			// to it.
			_buttonCancel.DialogResult = DialogResult.Cancel;
			_buttonCancel.Location = new Point(157, 36);
			_buttonCancel.Size = new Size(75, 23);
			_buttonCancel.TabIndex = 2;
			_buttonCancel.Text = "Cancel";
			this.CancelButton = _buttonCancel;
			this.ClientSize = new Size(240, 67);
			this.Controls.Add(_box);
			this.Controls.Add(_buttonOK);
			this.Controls.Add(_buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			// With manual placement, the dialog opens wherever the caller has put its Location.
			this.StartPosition = FormStartPosition.Manual;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public TextBoxWithValueLimit Box
		{
			get { return _box; }
		}

		public string TextValue
		{
			get { return _box.Text; }
		}

		public void SetInitText(string text)
		{
			_box.SetInitText(text);
		}

		private void Box_InputEnter(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			if (_box.Checker.CheckText())
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				// Rejected text is put back to Box.InitText and selected, ready to be typed over.
				_box.Text = _box.InitText;
				_box.SelectAll();
				_box.Focus();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Focus goes to the box once the window is visible, so typing starts at once.
			_box.Focus();
		}
	}
}
