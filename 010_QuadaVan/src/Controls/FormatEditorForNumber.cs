/*
 * Edits the number format entries held by FormatHolderSingleton. Selecting an entry in the list
 * makes it _currentItem, and LoadToControl copies its fields into the parameter controls. Changes
 * in those controls write back into _currentItem and push its resulting format string through the
 * Format property, which refreshes the sample and the format text box. Built-in entries are shown
 * read-only. Add stores the current entry's format under a new name, and Remove deletes a
 * non-built-in entry after confirmation; both update the singleton and the list together.
 */
namespace QuadaVan.Controls {
	using System;
	using QuadaVan.Text;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class FormatEditorForNumber : System.Windows.Forms.UserControl {
		#region Local variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox _ctlComboDigit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox _ctlCheckSep;
		private TextBoxWithValueLimit _ctlTextOpLeft;
		private TextBoxWithValueLimit _ctlTextOpRight;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBoxParam;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label _labelSampleRaw;
		private System.Windows.Forms.ListBox _ctlListDefault;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton _ctlRadioF;
		private System.Windows.Forms.RadioButton _ctlRadioNF;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label _ctlLabelSample;
		private System.Windows.Forms.Button buttonAdd;
		private TextBoxWithValueLimit _ctlTextFormat;
		private System.Windows.Forms.GroupBox groupBoxRaw;
		private System.Windows.Forms.Button buttonRemove;

		private string _format; // Local Format member.

		/// <summary>
		/// Fixed value that the Format setter renders as a live preview of the current format.
		/// </summary>
		const double _sample = 12345.654;

		#endregion

		#region Release resources

		/// <summary>
		/// clean
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Designer components

		#region Windows Form Designer generated code
		private void InitializeComponent() {
            this._ctlComboDigit = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._ctlCheckSep = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxParam = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._ctlRadioF = new System.Windows.Forms.RadioButton();
            this._ctlRadioNF = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this._ctlTextOpRight = new QuadaVan.Controls.TextBoxWithValueLimit();
            this._ctlTextOpLeft = new QuadaVan.Controls.TextBoxWithValueLimit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._ctlLabelSample = new System.Windows.Forms.Label();
            this._labelSampleRaw = new System.Windows.Forms.Label();
            this._ctlListDefault = new System.Windows.Forms.ListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this._ctlTextFormat = new QuadaVan.Controls.TextBoxWithValueLimit();
            this.groupBoxRaw = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.groupBoxParam.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxRaw.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctlComboDigit
            // 
            this._ctlComboDigit.FormattingEnabled = true;
            this._ctlComboDigit.Location = new System.Drawing.Point(38, 14);
            this._ctlComboDigit.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this._ctlComboDigit.Name = "_ctlComboDigit";
            this._ctlComboDigit.Size = new System.Drawing.Size(53, 20);
            this._ctlComboDigit.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(97, 19);
            this.label1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Digit";
            // 
            // _ctlCheckSep
            // 
            this._ctlCheckSep.AutoSize = true;
            this._ctlCheckSep.Location = new System.Drawing.Point(8, 61);
            this._ctlCheckSep.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._ctlCheckSep.Name = "_ctlCheckSep";
            this._ctlCheckSep.Size = new System.Drawing.Size(78, 16);
            this._ctlCheckSep.TabIndex = 3;
            this._ctlCheckSep.Text = "Separate the digits";
            this._ctlCheckSep.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "Qualifiers left";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "Right qualifier";
            // 
            // groupBoxParam
            // 
            this.groupBoxParam.Controls.Add(this.panel1);
            this.groupBoxParam.Controls.Add(this.label5);
            this.groupBoxParam.Controls.Add(this.label3);
            this.groupBoxParam.Controls.Add(this._ctlComboDigit);
            this.groupBoxParam.Controls.Add(this.label2);
            this.groupBoxParam.Controls.Add(this.label1);
            this.groupBoxParam.Controls.Add(this._ctlTextOpRight);
            this.groupBoxParam.Controls.Add(this._ctlCheckSep);
            this.groupBoxParam.Controls.Add(this._ctlTextOpLeft);
            this.groupBoxParam.Location = new System.Drawing.Point(102, 48);
            this.groupBoxParam.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.groupBoxParam.Name = "groupBoxParam";
            this.groupBoxParam.Padding = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.groupBoxParam.Size = new System.Drawing.Size(123, 126);
            this.groupBoxParam.TabIndex = 1;
            this.groupBoxParam.TabStop = false;
            this.groupBoxParam.Text = "Format parameters";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._ctlRadioF);
            this.panel1.Controls.Add(this._ctlRadioNF);
            this.panel1.Location = new System.Drawing.Point(8, 36);
            this.panel1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(108, 18);
            this.panel1.TabIndex = 1;
            // 
            // _ctlRadioF
            // 
            this._ctlRadioF.AutoSize = true;
            this._ctlRadioF.Location = new System.Drawing.Point(59, 0);
            this._ctlRadioF.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._ctlRadioF.Name = "_ctlRadioF";
            this._ctlRadioF.Size = new System.Drawing.Size(47, 16);
            this._ctlRadioF.TabIndex = 2;
            this._ctlRadioF.TabStop = true;
            this._ctlRadioF.Text = "Fixed";
            this._ctlRadioF.UseVisualStyleBackColor = true;
            // 
            // _ctlRadioNF
            // 
            this._ctlRadioNF.AutoSize = true;
            this._ctlRadioNF.Location = new System.Drawing.Point(0, 0);
            this._ctlRadioNF.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._ctlRadioNF.Name = "_ctlRadioNF";
            this._ctlRadioNF.Size = new System.Drawing.Size(59, 16);
            this._ctlRadioNF.TabIndex = 1;
            this._ctlRadioNF.TabStop = true;
            this._ctlRadioNF.Text = "Non-fixed";
            this._ctlRadioNF.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 19);
            this.label5.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "Decimal";
            // 
            // _ctlTextOpRight
            // 
            this._ctlTextOpRight.InitText = "";
            this._ctlTextOpRight.Location = new System.Drawing.Point(63, 101);
            this._ctlTextOpRight.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this._ctlTextOpRight.Name = "_ctlTextOpRight";
            this._ctlTextOpRight.Size = new System.Drawing.Size(54, 19);
            this._ctlTextOpRight.TabIndex = 5;
            // 
            // _ctlTextOpLeft
            // 
            this._ctlTextOpLeft.InitText = "";
            this._ctlTextOpLeft.Location = new System.Drawing.Point(63, 80);
            this._ctlTextOpLeft.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this._ctlTextOpLeft.Name = "_ctlTextOpLeft";
            this._ctlTextOpLeft.Size = new System.Drawing.Size(54, 19);
            this._ctlTextOpLeft.TabIndex = 4;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._ctlLabelSample);
            this.groupBox2.Controls.Add(this._labelSampleRaw);
            this.groupBox2.Location = new System.Drawing.Point(3, 182);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(222, 35);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sample";
            // 
            // _ctlLabelSample
            // 
            this._ctlLabelSample.Location = new System.Drawing.Point(86, 15);
            this._ctlLabelSample.Name = "_ctlLabelSample";
            this._ctlLabelSample.Size = new System.Drawing.Size(130, 12);
            this._ctlLabelSample.TabIndex = 0;
            this._ctlLabelSample.Text = "1234";
            this._ctlLabelSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _labelSampleRaw
            // 
            this._labelSampleRaw.Location = new System.Drawing.Point(6, 15);
            this._labelSampleRaw.Name = "_labelSampleRaw";
            this._labelSampleRaw.Size = new System.Drawing.Size(77, 12);
            this._labelSampleRaw.TabIndex = 0;
            this._labelSampleRaw.Text = "12345.6540 →";
            this._labelSampleRaw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ctlListDefault
            // 
            this._ctlListDefault.FormattingEnabled = true;
            this._ctlListDefault.ItemHeight = 12;
            this._ctlListDefault.Location = new System.Drawing.Point(3, 28);
            this._ctlListDefault.Name = "_ctlListDefault";
            this._ctlListDefault.Size = new System.Drawing.Size(93, 148);
            this._ctlListDefault.TabIndex = 9;
            this._ctlListDefault.TabStop = false;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(49, 3);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(47, 23);
            this.buttonAdd.TabIndex = 10;
            this.buttonAdd.TabStop = false;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // _ctlTextFormat
            // 
            this._ctlTextFormat.InitText = "";
            this._ctlTextFormat.Location = new System.Drawing.Point(6, 17);
            this._ctlTextFormat.Name = "_ctlTextRawFormat";
            this._ctlTextFormat.Size = new System.Drawing.Size(111, 19);
            this._ctlTextFormat.TabIndex = 11;
            // 
            // groupBoxRaw
            // 
            this.groupBoxRaw.Controls.Add(this._ctlTextFormat);
            this.groupBoxRaw.Location = new System.Drawing.Point(102, 3);
            this.groupBoxRaw.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this.groupBoxRaw.Name = "groupBoxRaw";
            this.groupBoxRaw.Size = new System.Drawing.Size(123, 43);
            this.groupBoxRaw.TabIndex = 0;
            this.groupBoxRaw.TabStop = false;
            this.groupBoxRaw.Text = "Format String";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(3, 3);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(47, 23);
            this.buttonRemove.TabIndex = 11;
            this.buttonRemove.Text = "Delete";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // FormatEditorForNumber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.groupBoxRaw);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this._ctlListDefault);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBoxParam);
            this.Name = "FormatEditorForNumber";
            this.Size = new System.Drawing.Size(228, 220);
            this.groupBoxParam.ResumeLayout(false);
            this.groupBoxParam.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBoxRaw.ResumeLayout(false);
            this.groupBoxRaw.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Initialize / Clean


		public FormatEditorForNumber() :base(){
			InitializeComponent();

			this.SuspendLayout();

			_format = "";
			_dialog = new SimpleInputDialog();

			// Adds the items into the default list.
			//
			foreach (FormatHolderNumber f in FormatHolderSingleton.GetListN()) {
				// Hands each existing entry name to the input dialog's checker, as buttonAdd_Click
				// does for names added later.
				_dialog.Box.Checker.SetLimit(f.Name, false, true);
				_ctlListDefault.Items.Add(f);
			}


			// Digit
			//
			_ctlComboDigit.DropDownStyle = ComboBoxStyle.DropDownList;
			{
				// Indices 0 to 15 hold the matching digit count, so SelectedIndex doubles as
				// CountDigit; an entry whose CountDigit falls outside this range makes
				// LoadToControl's assignment throw.
				for (int i = 0; i < 16; i++) {
					_ctlComboDigit.Items.Add(i);
				}
				// Initializes the current value
				//
				_currentItem = _ctlListDefault.Items[0] as FormatHolderNumber;
				// This relies on GetListN returning at least one entry. SelectedIndexChanged is
				// not subscribed yet, so the first entry is loaded by the explicit call below.
				_ctlListDefault.SelectedIndex = 0;
				LoadToControl(_currentItem);


				// Event
				//
				_ctlListDefault.SelectedIndexChanged += new EventHandler(_ctlListDefault_SelectedIndexChanged);
				_ctlListDefault.KeyDown += new KeyEventHandler(_ctlListDefault_KeyDown);
			
				_event1 = new EventHandler(Event1);
				_event2 = new EventHandler(Event2);
				_event3 = new EventHandler(Event3);
				_event4 = new EventHandler(Event4);
				_event5 = new EventHandler(Event5);
				_eventFormatHandler = new EventHandler(EventFormatHandler);

				// LoadToControl above ran while the handler fields were still null, so its
				// InitEvent calls added and removed nothing; this call attaches the handlers
				// exactly once.
				InitEvent(true);

				this.ResumeLayout();
			}
		}


		#endregion

		#region Event handlers
		private void _ctlListDefault_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == System.Windows.Forms.Keys.Delete) {
				// Pressing Delete in the list behaves like the Delete button, including the
				// confirmation.
				buttonRemove_Click(sender, e);
			}
		}

		/// <summary>
		/// The qualifiers are committed when their boxes lose focus, not on each keystroke; each
		/// commit rebuilds Format from the updated item.
		/// </summary>
		private void Event5(object sender, EventArgs e) {
			string str = _ctlTextOpRight.Text;
			if (_currentItem != null) {
				_currentItem.ModifierRight = str;
				Format = _currentItem.Format;
			}
		}
		private void Event4(object sender, EventArgs e) {
			string str = _ctlTextOpLeft.Text;
			_currentItem.ModifierLeft = str;
			Format = _currentItem.Format;
		}
		private void Event3(object sender, EventArgs e) {
			bool  check = _ctlCheckSep.Checked;
			_currentItem.ShowSeparator = check;
			Format = _currentItem.Format;
		}
		private void Event2(object sender, EventArgs e) {
			// Only _ctlRadioF is subscribed. Checking either radio button flips _ctlRadioF because
			// both share panel1, so its Checked state alone gives IsFixedDigit.
			bool  check = _ctlRadioF.Checked;
			_currentItem.IsFixedDigit = check;
			Format = _currentItem.Format;
		}
		private void Event1(object sender, EventArgs e) {
			int n = _ctlComboDigit.SelectedIndex;
			_currentItem.CountDigit = n;
			Format = _currentItem.Format;
		}
		private void EventFormatHandler(object sender, EventArgs e) {
			string format = _ctlTextFormat.Text;
			// Built-in entries make the box read-only, so their format is never overwritten here.
			// Reloading afterwards shows the item's parameter values once the new string is
			// applied.
			if (!_ctlTextFormat.ReadOnly) {
				_currentItem.Format = format;
				LoadToControl(_currentItem);
			}
		}
		
		private void _ctlListDefault_SelectedIndexChanged(object sender, EventArgs e) {
			int n = _ctlListDefault.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected; the guard then leaves _currentItem
			// unchanged.
			if (n >= 0) {
				FormatHolderNumber fi = _ctlListDefault.SelectedItem as FormatHolderNumber;
				if (fi != null) {
					_currentItem = fi;
					LoadToControl(fi);
				}
			}
		}
		#endregion

		#region Public property, Public method

		/// <summary>Format string (default: "")</summary>
		/// <remakrs>
		/// <para>A default category is not set because it does not have an effect. </para>
		/// </remakrs>
		[DefaultValue("")]
		public string Format {
			get { return _format; }
			set {
				// The value must not be null because of the Length check. A non-empty string
				// formats _sample through double.ToString: "#,##0.00" shows 12,345.65 under a
				// culture with comma grouping. An empty string falls back to ToString(). Writing
				// _ctlTextFormat.Text here does not reach EventFormatHandler, which listens only
				// to Leave.
				_format = value;
				if (_format.Length > 0) {
					_ctlLabelSample.Text = _sample.ToString(_format);
					_ctlTextFormat.Text = _format;
				} else {
					_ctlLabelSample.Text = _sample.ToString();
					_ctlTextFormat.Text = "";

				}
			}
		}

		public ListBox ListBox {
			get { return _ctlListDefault; }
		}

		public TextBox TextBox {
			get { return _ctlTextFormat; }
		}
		#endregion

		#region Private members

		FormatHolderNumber _currentItem;

		EventHandler _event1;
		EventHandler _event2;
		EventHandler _event3;
		EventHandler _event4;
		EventHandler _event5;
		EventHandler _eventFormatHandler;
		SimpleInputDialog _dialog;

		/// <summary>
		/// Loads the the specified object into the control.
		/// </summary>
		private void LoadToControl(FormatHolderNumber fi) {
			// Detaches the write-back handlers first, so setting the controls below does not run
			// Event1 to Event3 and push half-loaded values into _currentItem.
			InitEvent(false);

			this.SuspendLayout();
			// For built-in entries the parameters are disabled and the format box is read-only, so
			// no write-back handler can change them.
			if (FormatHolderSingleton.IsBuiltin(fi)) {
				groupBoxParam.Enabled = false;
				
				_ctlTextFormat.ReadOnly = true;
			}else {
				groupBoxParam.Enabled = true;
				_ctlTextFormat.ReadOnly = false;
			}

			if (fi.IsFixedDigit) {
				_ctlRadioF.Checked = true;
			} else {
				_ctlRadioNF.Checked = true;
			}
			_ctlComboDigit.SelectedIndex = fi.CountDigit;
			_ctlCheckSep.Checked = fi.ShowSeparator;
			_ctlTextOpLeft.Text = fi.ModifierLeft;
			_ctlTextOpRight.Text = fi.ModifierRight;

			// Needs to update at the end.
			Format = fi.Format;

			this.ResumeLayout();
			InitEvent(true);
		}

		private void InitEvent(bool set) {
			if (set) {
				_ctlRadioF.CheckedChanged += _event2;
				_ctlComboDigit.SelectedIndexChanged += _event1;
				_ctlCheckSep.CheckedChanged += _event3;
				_ctlTextOpLeft.Leave += _event4;
				_ctlTextOpRight.Leave += _event5;
				_ctlTextFormat.Leave += _eventFormatHandler;
			} else {
				_ctlRadioF.CheckedChanged -= _event2;
				_ctlComboDigit.SelectedIndexChanged -= _event1;
				_ctlCheckSep.CheckedChanged -= _event3;
				_ctlTextOpLeft.Leave -= _event4;
				_ctlTextOpRight.Leave -= _event5;
				_ctlTextFormat.Leave -= _eventFormatHandler;
			}
		}

		/// <summary>
		/// Displays an input dialog.
		/// </summary>
		private void buttonAdd_Click(object sender, EventArgs e) {
			// The default name counts one past the current list: 5 entries give "Add 6".
			int i = _ctlListDefault.Items.Count + 1;
			string str = "Add " + i.ToString();
			_dialog.SetInitText(str);
			_dialog.Box.Checker.AcceptEmpty = false;

			_dialog.Text = "Add";
			UtilControls.SetFormPositionOnCursor(_dialog);

			if (_dialog.ShowDialog() == DialogResult.OK) {
				string newFormatName = _dialog.TextValue;
				_dialog.Box.Checker.SetLimit(newFormatName, false, true);
				// The new entry starts with the current entry's format string.
				FormatHolderNumber newFormat = new FormatHolderNumber(newFormatName, _currentItem.Format);
				// Add the new item to the internal list.
				FormatHolderSingleton.Add(newFormat);

				// Add the new item to the listbox in the control.
				_ctlListDefault.Items.Add(newFormat);
				// Selecting the new entry fires SelectedIndexChanged, which makes it _currentItem
				// and loads it.
				_ctlListDefault.SelectedItem = newFormat;
			}
		}

		/// <summary>
		/// Deletes the selected item.
		/// </summary>
		private void buttonRemove_Click(object sender, EventArgs e) {
			if (_ctlListDefault.SelectedItem != null) {
				FormatHolderNumber fn = _ctlListDefault.SelectedItem as FormatHolderNumber;

				// The index is taken before removal so the selection can stay in place.
				int index = _ctlListDefault.Items.IndexOf(fn);
				// prevents the built-in format from deletion.
				if (!FormatHolderSingleton.IsBuiltin(fn)) {
					// Button2 makes No the default answer.
					if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("buttonRemove", "buttonRemove",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
						// Removes from the internal list.
						FormatHolderSingleton.Remove(fn);
						
						// Removes from the listbox.
						_ctlListDefault.Items.Remove(fn);

						// Removing the last row leaves index equal to the new count, so it steps
						// back one. With 4 entries, removing index 3 selects index 2, while
						// removing index 1 selects the entry that moved into slot 1.
						if (index == _ctlListDefault.Items.Count) {
							index--;
						}
						_ctlListDefault.SelectedIndex = index;
					}
				}
			}
		}

		#endregion
	}
}
