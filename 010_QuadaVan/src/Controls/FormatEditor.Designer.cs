namespace QuadaVan.Controls
{
	partial class FormatEditor
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.radioDate = new System.Windows.Forms.RadioButton();
			this.radioNumber = new System.Windows.Forms.RadioButton();
			this.radioString = new System.Windows.Forms.RadioButton();
			this.formatEditorForDate1 = new FormatEditorForDate();
			this.formatEditorForNumber1 = new FormatEditorForNumber();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.radioDate);
			this.panel1.Controls.Add(this.radioNumber);
			this.panel1.Controls.Add(this.radioString);
			this.panel1.Location = new System.Drawing.Point(2, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(228, 23);
			this.panel1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(1, 0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(52, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Apply";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// radioDate
			// 
			this.radioDate.AutoSize = true;
			this.radioDate.Location = new System.Drawing.Point(177, 4);
			this.radioDate.Name = "radioDate";
			this.radioDate.Size = new System.Drawing.Size(47, 16);
			this.radioDate.TabIndex = 0;
			this.radioDate.TabStop = true;
			this.radioDate.Text = "Time";
			this.radioDate.UseVisualStyleBackColor = true;
			this.radioDate.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			// 
			// radioNumber
			// 
			this.radioNumber.AutoSize = true;
			this.radioNumber.Location = new System.Drawing.Point(124, 4);
			this.radioNumber.Name = "radioNumber";
			this.radioNumber.Size = new System.Drawing.Size(47, 16);
			this.radioNumber.TabIndex = 0;
			this.radioNumber.TabStop = true;
			this.radioNumber.Text = "Numeric";
			this.radioNumber.UseVisualStyleBackColor = true;
			this.radioNumber.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioString
			// 
			this.radioString.AutoSize = true;
			this.radioString.Location = new System.Drawing.Point(59, 4);
			this.radioString.Name = "radioString";
			this.radioString.Size = new System.Drawing.Size(59, 16);
			this.radioString.TabIndex = 0;
			this.radioString.TabStop = true;
			this.radioString.Text = "String";
			this.radioString.UseVisualStyleBackColor = true;
			this.radioString.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// formatEditorForDate1
			// 
			this.formatEditorForDate1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.formatEditorForDate1.Location = new System.Drawing.Point(2, 32);
			this.formatEditorForDate1.Name = "formatEditorForDate1";
			this.formatEditorForDate1.Size = new System.Drawing.Size(228, 150);
			this.formatEditorForDate1.TabIndex = 2;
			// 
			// formatEditorForNumber1
			// 
			this.formatEditorForNumber1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.formatEditorForNumber1.Format = "";
			this.formatEditorForNumber1.Location = new System.Drawing.Point(2, 32);
			this.formatEditorForNumber1.Name = "formatEditorForNumber1";
			this.formatEditorForNumber1.Size = new System.Drawing.Size(228, 234);
			this.formatEditorForNumber1.TabIndex = 1;
			this.formatEditorForNumber1.Visible = false;
			// 
			// FormatEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.formatEditorForDate1);
			this.Controls.Add(this.formatEditorForNumber1);
			this.Controls.Add(this.panel1);
			this.Name = "FormatEditor";
			this.Size = new System.Drawing.Size(233, 267);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioDate;
		private System.Windows.Forms.RadioButton radioNumber;
		private System.Windows.Forms.RadioButton radioString;
		private FormatEditorForNumber formatEditorForNumber1;
		private FormatEditorForDate formatEditorForDate1;
		private System.Windows.Forms.Button button1;
	}
}
