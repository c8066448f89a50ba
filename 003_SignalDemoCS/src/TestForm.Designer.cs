namespace SignalDemoCS
{
	internal partial class TestForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestForm));
			this.lnkSignalScan = new System.Windows.Forms.LinkLabel();
			this.lnkListScan = new System.Windows.Forms.LinkLabel();
			this.lnkGainersLosers = new System.Windows.Forms.LinkLabel();
			this.lnkNews = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblSignalsCount = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.lnkBreakingNews = new System.Windows.Forms.LinkLabel();
			this.lnkZenronexSettings = new System.Windows.Forms.LinkLabel();
			this.lnkESignal = new System.Windows.Forms.LinkLabel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lnkSignalScan
			// 
			this.lnkSignalScan.AutoSize = true;
			this.lnkSignalScan.BackColor = System.Drawing.Color.Transparent;
			this.lnkSignalScan.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkSignalScan.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkSignalScan.LinkColor = System.Drawing.Color.White;
			this.lnkSignalScan.Location = new System.Drawing.Point(44, 46);
			this.lnkSignalScan.Name = "lnkSignalScan";
			this.lnkSignalScan.Size = new System.Drawing.Size(109, 16);
			this.lnkSignalScan.TabIndex = 1;
			this.lnkSignalScan.TabStop = true;
			this.lnkSignalScan.Text = "● Signal Scans";
			this.lnkSignalScan.VisitedLinkColor = System.Drawing.Color.White;
			this.lnkSignalScan.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSignalScan_LinkClicked);
			// 
			// lnkListScan
			// 
			this.lnkListScan.AutoSize = true;
			this.lnkListScan.BackColor = System.Drawing.Color.Transparent;
			this.lnkListScan.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkListScan.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkListScan.LinkColor = System.Drawing.Color.White;
			this.lnkListScan.Location = new System.Drawing.Point(44, 81);
			this.lnkListScan.Name = "lnkListScan";
			this.lnkListScan.Size = new System.Drawing.Size(91, 16);
			this.lnkListScan.TabIndex = 2;
			this.lnkListScan.TabStop = true;
			this.lnkListScan.Text = "● List Scans";
			this.lnkListScan.VisitedLinkColor = System.Drawing.Color.White;
			this.lnkListScan.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkListScan_LinkClicked);
			// 
			// lnkGainersLosers
			// 
			this.lnkGainersLosers.AutoSize = true;
			this.lnkGainersLosers.BackColor = System.Drawing.Color.Transparent;
			this.lnkGainersLosers.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkGainersLosers.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkGainersLosers.LinkColor = System.Drawing.Color.White;
			this.lnkGainersLosers.Location = new System.Drawing.Point(44, 116);
			this.lnkGainersLosers.Name = "lnkGainersLosers";
			this.lnkGainersLosers.Size = new System.Drawing.Size(141, 16);
			this.lnkGainersLosers.TabIndex = 3;
			this.lnkGainersLosers.TabStop = true;
			this.lnkGainersLosers.Text = "● Gainers && Losers";
			this.lnkGainersLosers.VisitedLinkColor = System.Drawing.Color.White;
			this.lnkGainersLosers.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkGainersLosers_LinkClicked);
			// 
			// lnkNews
			// 
			this.lnkNews.AutoSize = true;
			this.lnkNews.BackColor = System.Drawing.Color.Transparent;
			this.lnkNews.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkNews.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkNews.LinkColor = System.Drawing.Color.White;
			this.lnkNews.Location = new System.Drawing.Point(44, 151);
			this.lnkNews.Name = "lnkNews";
			this.lnkNews.Size = new System.Drawing.Size(58, 16);
			this.lnkNews.TabIndex = 4;
			this.lnkNews.TabStop = true;
			this.lnkNews.Text = "● News";
			this.lnkNews.VisitedLinkColor = System.Drawing.Color.White;
			this.lnkNews.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkNews_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Black;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = global::SignalDemoCS.Properties.Resources.ZenronexLogo;
			this.pictureBox1.Location = new System.Drawing.Point(349, 246);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(260, 50);
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TestForm_MouseDown);
			// 
			// lblSignalsCount
			// 
			this.lblSignalsCount.AutoSize = true;
			this.lblSignalsCount.BackColor = System.Drawing.Color.Transparent;
			this.lblSignalsCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSignalsCount.ForeColor = System.Drawing.Color.DarkOrange;
			this.lblSignalsCount.Location = new System.Drawing.Point(12, 279);
			this.lblSignalsCount.Name = "lblSignalsCount";
			this.lblSignalsCount.Size = new System.Drawing.Size(180, 17);
			this.lblSignalsCount.TabIndex = 7;
			this.lblSignalsCount.Text = "Total Signals Received:";
			this.lblSignalsCount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TestForm_MouseDown);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lnkBreakingNews
			// 
			this.lnkBreakingNews.AutoSize = true;
			this.lnkBreakingNews.BackColor = System.Drawing.Color.Transparent;
			this.lnkBreakingNews.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkBreakingNews.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkBreakingNews.LinkColor = System.Drawing.Color.White;
			this.lnkBreakingNews.Location = new System.Drawing.Point(44, 186);
			this.lnkBreakingNews.Name = "lnkBreakingNews";
			this.lnkBreakingNews.Size = new System.Drawing.Size(255, 16);
			this.lnkBreakingNews.TabIndex = 9;
			this.lnkBreakingNews.TabStop = true;
			this.lnkBreakingNews.Text = "● Stocks Moving on Breaking News";
			this.lnkBreakingNews.VisitedLinkColor = System.Drawing.Color.White;
			this.lnkBreakingNews.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBreakingNews_LinkClicked);
			// 
			// lnkZenronexSettings
			// 
			this.lnkZenronexSettings.AutoSize = true;
			this.lnkZenronexSettings.BackColor = System.Drawing.Color.Transparent;
			this.lnkZenronexSettings.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkZenronexSettings.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkZenronexSettings.LinkColor = System.Drawing.Color.White;
			this.lnkZenronexSettings.Location = new System.Drawing.Point(44, 221);
			this.lnkZenronexSettings.Name = "lnkZenronexSettings";
			this.lnkZenronexSettings.Size = new System.Drawing.Size(145, 16);
			this.lnkZenronexSettings.TabIndex = 10;
			this.lnkZenronexSettings.TabStop = true;
			this.lnkZenronexSettings.Text = "● Zenronex Settings";
			this.lnkZenronexSettings.Visible = false;
			this.lnkZenronexSettings.VisitedLinkColor = System.Drawing.Color.White;
			this.lnkZenronexSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkZenronexSettings_LinkClicked);
			// 
			// lnkESignal
			// 
			this.lnkESignal.AutoSize = true;
			this.lnkESignal.BackColor = System.Drawing.Color.Transparent;
			this.lnkESignal.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkESignal.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkESignal.LinkColor = System.Drawing.Color.White;
			this.lnkESignal.Location = new System.Drawing.Point(309, 46);
			this.lnkESignal.Name = "lnkESignal";
			this.lnkESignal.Size = new System.Drawing.Size(193, 16);
			this.lnkESignal.TabIndex = 11;
			this.lnkESignal.TabStop = true;
			this.lnkESignal.Text = "● Charts and Quote Board ";
			this.lnkESignal.VisitedLinkColor = System.Drawing.Color.White;
			this.lnkESignal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkESignal_LinkClicked);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
			this.linkLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabel1.LinkColor = System.Drawing.Color.White;
			this.linkLabel1.Location = new System.Drawing.Point(309, 81);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(125, 16);
			this.linkLabel1.TabIndex = 12;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "● Time and Sales";
			this.linkLabel1.VisitedLinkColor = System.Drawing.Color.White;
			// 
			// TestForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = global::SignalDemoCS.Properties.Resources.main_banner2;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(621, 308);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.lnkESignal);
			this.Controls.Add(this.lnkZenronexSettings);
			this.Controls.Add(this.lnkBreakingNews);
			this.Controls.Add(this.lblSignalsCount);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lnkNews);
			this.Controls.Add(this.lnkGainersLosers);
			this.Controls.Add(this.lnkListScan);
			this.Controls.Add(this.lnkSignalScan);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TestForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Zenronex";
			this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.Load += new System.EventHandler(this.TestForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TestForm_FormClosed);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TestForm_MouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.LinkLabel lnkSignalScan;
		private System.Windows.Forms.LinkLabel lnkListScan;
		private System.Windows.Forms.LinkLabel lnkGainersLosers;
		private System.Windows.Forms.LinkLabel lnkNews;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblSignalsCount;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.LinkLabel lnkBreakingNews;
		private System.Windows.Forms.LinkLabel lnkZenronexSettings;
		private System.Windows.Forms.LinkLabel lnkESignal;
		private System.Windows.Forms.LinkLabel linkLabel1;
	}
}
