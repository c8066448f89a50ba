/*
 * Modal color picker built around a ColorEditorEx. The Color property reads and writes straight
 * through to the editor. A commit inside the editor takes the same path as the OK button, setting
 * DialogResult.OK and closing the form. Each Show and ShowDialog overload clears the editor's
 * service with SetEditorService(null, null) before showing the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls {
	public class ColorPickerExGrid : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private ColorEditorEx colorEditorEx1;
		private GroupBox groupBox1;
		private RadioButton radioButton2;
		private RadioButton radioButton1;

		public ColorPickerExGrid() {
			InitializeComponent();
			// Subscribed after InitializeComponent so that colorEditorEx1 exists; a commit in the
			// editor then closes the dialog as if OK were pressed.
			colorEditorEx1.ColorCommit += new ColorCommitEventHandler(colorEditorEx1_ColorCommit);
		}

		private void colorEditorEx1_ColorCommit(object sender, ColorChangedEventArgs e) {
			buttonOK_Click(this, new EventArgs());
		}

		/// <summary>
		/// Get or set the color.
		/// </summary>
		public Color Color {
			get {
				return colorEditorEx1.Color;
			}
			set {
				colorEditorEx1.Color = value;
			}
		}

		/// <summary>
		/// Get ColorEditor.
		/// </summary>
		public ColorEditorEx Editor {
			get { return colorEditorEx1; }
		}

		#region Event handler
		private void buttonOK_Click(object sender, EventArgs e) {
			// Setting DialogResult before Close lets a caller of ShowDialog read OK as its return
			// value.
			DialogResult = DialogResult.OK;
			Close();
		}
		private void buttonCancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void colorSelectPanel1_ColorChanged(object sender, ColorChangedEventArgs e) {
			Color = e.Color;
		}

		private void button1_Click(object sender, EventArgs e) {
			ColorDialog dlg = new ColorDialog();
			if (dlg.ShowDialog(this) == DialogResult.OK) {
				Color = dlg.Color;
			}
		}

		#endregion
		#region Show

		/// <summary>
		/// Display of a dialog box.
		/// </summary>
		public new DialogResult ShowDialog(){
			// These overloads are declared with new, so they run only when called through a
			// ColorPickerExGrid reference; a call through a Form variable goes straight to the
			// base method and skips SetEditorService.
			colorEditorEx1.SetEditorService(null, null);
			return base.ShowDialog();
		}
		/// <summary>
		/// Display of a dialog box.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window owner){
			colorEditorEx1.SetEditorService(null, null);
			return base.ShowDialog(owner);
		}

		/// <summary>
		/// Display of a dialog box.
		/// </summary>
		public new void Show() {
			colorEditorEx1.SetEditorService(null, null);
			base.Show();
		}
		/// <summary>
		/// Display
		/// </summary>
		public new void Show(IWin32Window owner) {
			colorEditorEx1.SetEditorService(null, null);
			base.Show(owner);
		}

		#endregion
		#region Release resources

		protected override void Dispose(bool disposing) {
		  if (disposing) {
			if (components != null)
			  components.Dispose();
		  }
		  base.Dispose(disposing);
		}

		#endregion
		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.colorEditorEx1 = new QuadaVan.Controls.ColorEditorEx();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(332, 224);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 27);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(438, 224);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 27);
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// colorEditorEx1
			// 
			this.colorEditorEx1.Color = System.Drawing.Color.Empty;
			this.colorEditorEx1.Location = new System.Drawing.Point(241, 3);
			this.colorEditorEx1.Name = "colorEditorEx1";
			this.colorEditorEx1.Padding = new System.Windows.Forms.Padding(1);
			this.colorEditorEx1.Size = new System.Drawing.Size(297, 215);
			this.colorEditorEx1.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Location = new System.Drawing.Point(17, 15);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 236);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Select Item ";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(17, 20);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(77, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Back Color";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(17, 43);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(73, 17);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "Fore Color";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// ColorPickerExGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(547, 257);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.colorEditorEx1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColorPickerExGrid";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 350, 325);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select color";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
