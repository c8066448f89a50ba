namespace SignalActiveX
{
	partial class CustomTextBox
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox richTextBox1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.cmsNewsStoryBody = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmFontColor = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsNewsStoryBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(277, 247);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseUp);
            this.richTextBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);
            // 
            // cmsNewsStoryBody
            // 
            this.cmsNewsStoryBody.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFontColor});
            this.cmsNewsStoryBody.Name = "cmsNewsStoryBody";
            this.cmsNewsStoryBody.Size = new System.Drawing.Size(184, 26);
            // 
            // tsmFontColor
            // 
            this.tsmFontColor.Name = "tsmFontColor";
            this.tsmFontColor.Size = new System.Drawing.Size(183, 22);
            this.tsmFontColor.Text = "Font / Color Settings";
            // 
            // CustomTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox1);
            this.Name = "CustomTextBox";
            this.Size = new System.Drawing.Size(277, 247);
            this.Load += new System.EventHandler(this.CustomTextBox_Load);
            this.BackColorChanged += new System.EventHandler(this.CustomTextBox_BackColorChanged);
            this.FontChanged += new System.EventHandler(this.CustomTextBox_FontChanged);
            this.ForeColorChanged += new System.EventHandler(this.CustomTextBox_ForeColorChanged);
            this.cmsNewsStoryBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.ContextMenuStrip cmsNewsStoryBody;
        private System.Windows.Forms.ToolStripMenuItem tsmFontColor;
	}
}
