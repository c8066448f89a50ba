/*
 * A WinForms control that picks and edits named date format strings, showing each one applied to
 * the current time. The constructor fills the list from FormatHolderSingleton.GetListD() and loads
 * the first entry. Selecting an entry loads its format into the text box, which is read-only for
 * built-in entries. Leaving the text box checks the typed format and stores it on the selected
 * holder. Add and Delete change the singleton and the list together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls {
	public class FormatEditorForDate : UserControl {
		private IContainer components;
		private System.Windows.Forms.ListBox _ctlListDefault;
		private TextBoxWithValueLimit _ctlTextFormat;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label _ctlLabelSample;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.GroupBox groupBoxRawString;
		private System.Windows.Forms.Button buttonRemove;
		private string _format = "";
		private EventHandler _eventFormatHandler;
		private SimpleInputDialog _dialog;
		private QuadaVan.Text.FormatHolderDate _currentItem;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this._ctlListDefault = new System.Windows.Forms.ListBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._ctlLabelSample = new System.Windows.Forms.Label();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.groupBoxRawString = new System.Windows.Forms.GroupBox();
			this._ctlTextFormat = new QuadaVan.Controls.TextBoxWithValueLimit();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.groupBoxRawString.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ctlListDefault
			// 
			this._ctlListDefault.FormattingEnabled = true;
			this._ctlListDefault.ItemHeight = 12;
			this._ctlListDefault.Location = new System.Drawing.Point(3, 28);
			this._ctlListDefault.Name = "_ctlListDefault";
			this._ctlListDefault.Size = new System.Drawing.Size(96, 76);
			this._ctlListDefault.TabIndex = 10;
			this._ctlListDefault.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._ctlLabelSample);
			this.groupBox2.Location = new System.Drawing.Point(2, 110);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(222, 35);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Sample";
			// 
			// _ctlLabelSample
			// 
			this._ctlLabelSample.Location = new System.Drawing.Point(6, 15);
			this._ctlLabelSample.Name = "_ctlLabelSample";
			this._ctlLabelSample.Size = new System.Drawing.Size(210, 12);
			this._ctlLabelSample.TabIndex = 0;
			this._ctlLabelSample.Text = "1234";
			this._ctlLabelSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(49, 3);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(47, 23);
			this.buttonAdd.TabIndex = 14;
			this.buttonAdd.TabStop = false;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// groupBoxRawString
			// 
			this.groupBoxRawString.Controls.Add(this._ctlTextFormat);
			this.groupBoxRawString.Location = new System.Drawing.Point(102, 3);
			this.groupBoxRawString.Name = "groupBoxRawString";
			this.groupBoxRawString.Size = new System.Drawing.Size(123, 43);
			this.groupBoxRawString.TabIndex = 15;
			this.groupBoxRawString.TabStop = false;
			this.groupBoxRawString.Text = "Format String";
			// 
			// _ctlTextFormat
			// 
			this._ctlTextFormat.InitText = "";
			this._ctlTextFormat.Location = new System.Drawing.Point(6, 17);
			this._ctlTextFormat.Name = "_ctlTextFormat";
			this._ctlTextFormat.Size = new System.Drawing.Size(111, 19);
			this._ctlTextFormat.TabIndex = 11;
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(3, 3);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(47, 23);
			this.buttonRemove.TabIndex = 16;
			this.buttonRemove.Text = "Delete";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// FormatEditorForDate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.groupBoxRawString);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this._ctlListDefault);
			this.Name = "FormatEditorForDate";
			this.Size = new System.Drawing.Size(228, 148);
			this.groupBox2.ResumeLayout(false);
			this.groupBoxRawString.ResumeLayout(false);
			this.groupBoxRawString.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		public FormatEditorForDate() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			SuspendLayout();
			_dialog = new SimpleInputDialog();
			foreach( QuadaVan.Text.FormatHolderDate f in FormatHolderSingleton.GetListD() ) {
				_dialog.Box.Checker.SetLimit( f.Name, false, true );
				this._ctlListDefault.Items.Add( f );
			}
			_currentItem = _ctlListDefault.Items[0] as QuadaVan.Text.FormatHolderDate;
			_ctlListDefault.SelectedIndex = 0;
			LoadToControl( _currentItem );
			_eventFormatHandler = new EventHandler( EventFormatHandler );
			_ctlTextFormat.Leave += _eventFormatHandler;
			this._ctlListDefault.SelectedIndexChanged += new System.EventHandler( this._ctlListDefault_SelectedIndexChanged );
			ResumeLayout();
		}

		[DefaultValue("")]
		public string Format {
			get { return _format; }
			set {
				_format = value;
				if( _format.Length > 0 ) {
					// An empty format uses DateTime's default string instead of a custom pattern;
					// a format such as "yyyy/MM" shows the current year and month.
					_ctlLabelSample.Text = DateTime.Now.ToString( _format );
				}
				else {
					_ctlLabelSample.Text = DateTime.Now.ToString();
				}
			}
		}
		public ListBox ListBox {
			get { return _ctlListDefault; }
		}
		public TextBox TextBox {
			get { return _ctlTextFormat; }
		}
		void EventFormatHandler( object sender, System.EventArgs e ) {
			string rawString = _ctlTextFormat.Text;
			try {
				// Formatting the current time is the validity test and its result is thrown away.
				// Any exception puts the text box back to the last accepted Format.
				DateTime.Now.ToString( rawString );
			}
			catch( Exception ) {
				_ctlTextFormat.Text = this.Format;
				_ctlTextFormat.SetInitText( this.Format );
				return;
			}
			// Built-in entries are read-only, so their holders are never overwritten. Format is
			// read back from the holder so the sample shows what the holder now stores.
			if( !_ctlTextFormat.ReadOnly ) {
				_currentItem.Format = rawString;
				Format = _currentItem.Format;
			}
		}
		void _ctlListDefault_KeyDown( object sender, KeyEventArgs e ) {
			// The Delete key goes through the same removal path as the Delete button.
			if( e.KeyCode == Keys.Delete ) {
				buttonRemove_Click( sender, e );
			}
		}
		void _ctlListDefault_SelectedIndexChanged( object sender, System.EventArgs e ) {
			int index = _ctlListDefault.SelectedIndex;
			if( index >= 0 ) {
				QuadaVan.Text.FormatHolderDate fi = _ctlListDefault.SelectedItem as QuadaVan.Text.FormatHolderDate;
				if( fi != null ) {
					_currentItem = fi;
					this.LoadToControl( fi );
				}
			}
		}
		void LoadToControl( QuadaVan.Text.FormatHolderDate fi ) {
			// Leave is detached while the controls are rewritten and reattached afterwards, so the
			// handler does not run during the update.
			InitEvent( false );
			SuspendLayout();
			bool isBuiltIn = FormatHolderSingleton.IsBuiltin( fi );
			_ctlTextFormat.ReadOnly = isBuiltIn;
			_ctlTextFormat.Text = fi.Format;
			// Records the loaded format as the text box's initial value, as the rollback in
			// EventFormatHandler also does.
			_ctlTextFormat.SetInitText( fi.Format );
			this.Format = fi.Format;
			ResumeLayout();
			InitEvent( true );
		}
		void InitEvent( bool set ) {
			if( set ) {
				_ctlTextFormat.Leave += _eventFormatHandler;
			}
			else {
				_ctlTextFormat.Leave -= _eventFormatHandler;
			}
		}
		private void buttonAdd_Click(object sender, EventArgs e) {
			// The suggested name uses the count after adding: with 5 items it ends in 6.
			int count = _ctlListDefault.Items.Count + 1;
			string initText = "ƒAƒCƒeƒ€" + count.ToString();
			_dialog.SetInitText( initText );
			_dialog.Box.Checker.AcceptEmpty = false;
			_dialog.Text = "Add";
			UtilControls.SetFormPositionOnCursor( _dialog );
			if( _dialog.ShowDialog() == DialogResult.OK ) {
				string text = _dialog.TextValue;
				// A new entry starts as a copy of the selected entry's format, not an empty one.
				QuadaVan.Text.FormatHolderDate fhs = new QuadaVan.Text.FormatHolderDate( text, this._currentItem.Format );
				FormatHolderSingleton.Add( fhs );
				this._ctlListDefault.Items.Add( fhs );
			}
		}
		private void buttonRemove_Click(object sender, EventArgs e) {
			if( _ctlListDefault.SelectedItem != null ) {
				QuadaVan.Text.FormatHolderDate fhd = _ctlListDefault.SelectedItem as QuadaVan.Text.FormatHolderDate;
				int index = _ctlListDefault.Items.IndexOf( fhd );
				// Built-in entries are never removed, and the confirmation defaults to No.
				if( !FormatHolderSingleton.IsBuiltin( fhd )
					&& DialogResult.Yes == MessageBox.Show( "buttonRemove", "buttonRemove",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) ) {
					FormatHolderSingleton.Remove( fhd );
					_ctlListDefault.Items.Remove( fhd );
					// The selection stays at the same position unless the last item was removed.
					// For example, removing index 4 of 5 leaves 4 items, so the index steps back
					// to 3. Setting SelectedIndex then loads that entry through the selection
					// handler.
					if( index == _ctlListDefault.Items.Count ) { --index; }
					_ctlListDefault.SelectedIndex = index;
				}
			}
		}
	}
}
