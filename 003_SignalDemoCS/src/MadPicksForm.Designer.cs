namespace SignalDemoCS
{
    partial class MadPicksForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnCloseForm;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Resize;
        private System.Windows.Forms.ToolStripButton toolStripBtnMinimize;
        private System.Windows.Forms.ToolStripTextBox txtTitle;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripLabel lblTitle;
        private SignalActiveX.ZMadPicksGrid zmpGrid1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator0;
        private System.Windows.Forms.ToolStripButton rulesBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton perfBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton statsBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton positionsBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton faqBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton legalBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton automationBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton emailBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton soundBTN;
        private System.Windows.Forms.ToolStripButton videoBTN;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MadPicksForm));
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnCloseForm = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripBtn_Resize = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnMinimize = new System.Windows.Forms.ToolStripButton();
            this.txtTitle = new System.Windows.Forms.ToolStripTextBox();
            this.lblTitle = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator0 = new System.Windows.Forms.ToolStripSeparator();
            this.rulesBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.perfBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.statsBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.positionsBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.faqBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.legalBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.automationBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.emailBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.videoBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.soundBTN = new System.Windows.Forms.ToolStripButton();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.zmpGrid1 = new SignalActiveX.ZMadPicksGrid();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.toolStrip3.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.BottomToolStripPanel.Size = new System.Drawing.Size(0, 0);
            this.BottomToolStripPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseClick);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip3.BackColor = System.Drawing.Color.Black;
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCloseForm,
            this.toolStripLabel3,
            this.toolStripLabel2,
            this.toolStripBtn_Resize,
            this.toolStripBtnMinimize,
            this.txtTitle,
            this.lblTitle,
            this.toolStripSeparator0,
            this.rulesBTN,
            this.toolStripSeparator1,
            this.perfBTN,
            this.toolStripSeparator2,
            this.statsBTN,
            this.toolStripSeparator3,
            this.positionsBTN,
            this.toolStripSeparator4,
            this.faqBTN,
            this.toolStripSeparator5,
            this.legalBTN,
            this.toolStripSeparator6,
            this.automationBTN,
            this.toolStripSeparator7,
            this.emailBTN,
            this.toolStripSeparator8,
            this.videoBTN,
            this.toolStripSeparator9,
            this.soundBTN});
            this.toolStrip3.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.MaximumSize = new System.Drawing.Size(0, 20);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip3.Size = new System.Drawing.Size(994, 20);
            this.toolStrip3.Stretch = true;
            this.toolStrip3.TabIndex = 4;
            this.toolStrip3.DoubleClick += new System.EventHandler(this.toolStrip3_DoubleClick);
            this.toolStrip3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MadPicksForm_MouseDown);
            // 
            // btnCloseForm
            // 
            this.btnCloseForm.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnCloseForm.AutoSize = false;
            this.btnCloseForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCloseForm.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Bold);
            this.btnCloseForm.ForeColor = System.Drawing.Color.White;
            this.btnCloseForm.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseForm.Image")));
            this.btnCloseForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCloseForm.Name = "btnCloseForm";
            this.btnCloseForm.Size = new System.Drawing.Size(16, 14);
            this.btnCloseForm.Text = "X";
            this.btnCloseForm.ToolTipText = "Close";
            this.btnCloseForm.Click += new System.EventHandler(this.btnCloseForm_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(0, 17);
            this.toolStripLabel3.Text = "toolStripLabel3";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(0, 17);
            this.toolStripLabel2.Text = "toolStripLabel2";
            // 
            // toolStripBtn_Resize
            // 
            this.toolStripBtn_Resize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBtn_Resize.AutoSize = false;
            this.toolStripBtn_Resize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Resize.ForeColor = System.Drawing.Color.White;
            this.toolStripBtn_Resize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Resize.Image")));
            this.toolStripBtn_Resize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Resize.Name = "toolStripBtn_Resize";
            this.toolStripBtn_Resize.Size = new System.Drawing.Size(16, 14);
            this.toolStripBtn_Resize.Text = "*";
            this.toolStripBtn_Resize.Click += new System.EventHandler(this.toolStripBtn_Resize_Click);
            // 
            // toolStripBtnMinimize
            // 
            this.toolStripBtnMinimize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBtnMinimize.AutoSize = false;
            this.toolStripBtnMinimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtnMinimize.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Bold);
            this.toolStripBtnMinimize.ForeColor = System.Drawing.Color.White;
            this.toolStripBtnMinimize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnMinimize.Image")));
            this.toolStripBtnMinimize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnMinimize.Name = "toolStripBtnMinimize";
            this.toolStripBtnMinimize.Size = new System.Drawing.Size(16, 14);
            this.toolStripBtnMinimize.Text = "--";
            this.toolStripBtnMinimize.Click += new System.EventHandler(this.toolStripBtnMinimize_Click);
            // 
            // txtTitle
            // 
            this.txtTitle.AutoSize = false;
            this.txtTitle.BackColor = System.Drawing.Color.Black;
            this.txtTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTitle.ForeColor = System.Drawing.Color.White;
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(200, 16);
            this.txtTitle.ToolTipText = "Click to Rename";
            this.txtTitle.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = false;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(120, 13);
            this.lblTitle.Text = "Mad Picks";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparator0
            // 
            this.toolStripSeparator0.Name = "toolStripSeparator0";
            this.toolStripSeparator0.Size = new System.Drawing.Size(6, 20);
            // 
            // rulesBTN
            // 
            this.rulesBTN.BackColor = System.Drawing.Color.Tomato;
            this.rulesBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.rulesBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rulesBTN.ForeColor = System.Drawing.Color.Black;
            this.rulesBTN.Image = ((System.Drawing.Image)(resources.GetObject("rulesBTN.Image")));
            this.rulesBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rulesBTN.Margin = new System.Windows.Forms.Padding(0);
            this.rulesBTN.Name = "rulesBTN";
            this.rulesBTN.Size = new System.Drawing.Size(52, 20);
            this.rulesBTN.Text = "RULES";
            this.rulesBTN.Click += new System.EventHandler(this.rulesBTN_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 20);
            // 
            // perfBTN
            // 
            this.perfBTN.BackColor = System.Drawing.Color.Tomato;
            this.perfBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.perfBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.perfBTN.ForeColor = System.Drawing.SystemColors.ControlText;
            this.perfBTN.Image = ((System.Drawing.Image)(resources.GetObject("perfBTN.Image")));
            this.perfBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.perfBTN.Margin = new System.Windows.Forms.Padding(0);
            this.perfBTN.Name = "perfBTN";
            this.perfBTN.Size = new System.Drawing.Size(140, 20);
            this.perfBTN.Text = "PAST PERFORMANCE";
            this.perfBTN.Click += new System.EventHandler(this.perfBTN_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 20);
            // 
            // statsBTN
            // 
            this.statsBTN.BackColor = System.Drawing.Color.Tomato;
            this.statsBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statsBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statsBTN.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statsBTN.Image = ((System.Drawing.Image)(resources.GetObject("statsBTN.Image")));
            this.statsBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.statsBTN.Margin = new System.Windows.Forms.Padding(0);
            this.statsBTN.Name = "statsBTN";
            this.statsBTN.Size = new System.Drawing.Size(51, 20);
            this.statsBTN.Text = "STATS";
            this.statsBTN.Click += new System.EventHandler(this.statsBTN_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 20);
            // 
            // positionsBTN
            // 
            this.positionsBTN.BackColor = System.Drawing.Color.Tomato;
            this.positionsBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.positionsBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.positionsBTN.ForeColor = System.Drawing.SystemColors.ControlText;
            this.positionsBTN.Image = ((System.Drawing.Image)(resources.GetObject("positionsBTN.Image")));
            this.positionsBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.positionsBTN.Margin = new System.Windows.Forms.Padding(0);
            this.positionsBTN.Name = "positionsBTN";
            this.positionsBTN.Size = new System.Drawing.Size(116, 20);
            this.positionsBTN.Text = "OPEN POSITIONS";
            this.positionsBTN.Click += new System.EventHandler(this.positionsBTN_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 20);
            // 
            // faqBTN
            // 
            this.faqBTN.BackColor = System.Drawing.Color.Tomato;
            this.faqBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.faqBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.faqBTN.ForeColor = System.Drawing.SystemColors.ControlText;
            this.faqBTN.Image = ((System.Drawing.Image)(resources.GetObject("faqBTN.Image")));
            this.faqBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.faqBTN.Margin = new System.Windows.Forms.Padding(0);
            this.faqBTN.Name = "faqBTN";
            this.faqBTN.Size = new System.Drawing.Size(35, 20);
            this.faqBTN.Text = "FAQ";
            this.faqBTN.Click += new System.EventHandler(this.faqBTN_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 20);
            // 
            // legalBTN
            // 
            this.legalBTN.BackColor = System.Drawing.Color.Tomato;
            this.legalBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.legalBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.legalBTN.ForeColor = System.Drawing.SystemColors.ControlText;
            this.legalBTN.Image = ((System.Drawing.Image)(resources.GetObject("legalBTN.Image")));
            this.legalBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.legalBTN.Margin = new System.Windows.Forms.Padding(0);
            this.legalBTN.Name = "legalBTN";
            this.legalBTN.Size = new System.Drawing.Size(50, 20);
            this.legalBTN.Text = "LEGAL";
            this.legalBTN.Click += new System.EventHandler(this.legalBTN_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 20);
            // 
            // automationBTN
            // 
            this.automationBTN.BackColor = System.Drawing.Color.Tomato;
            this.automationBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.automationBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.automationBTN.ForeColor = System.Drawing.Color.Black;
            this.automationBTN.Image = ((System.Drawing.Image)(resources.GetObject("automationBTN.Image")));
            this.automationBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.automationBTN.Name = "automationBTN";
            this.automationBTN.Size = new System.Drawing.Size(93, 17);
            this.automationBTN.Text = "AUTOMATION";
            this.automationBTN.Click += new System.EventHandler(this.automationBTN_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 20);
            // 
            // emailBTN
            // 
            this.emailBTN.BackColor = System.Drawing.Color.Tomato;
            this.emailBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.emailBTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.emailBTN.ForeColor = System.Drawing.Color.Black;
            this.emailBTN.Image = ((System.Drawing.Image)(resources.GetObject("emailBTN.Image")));
            this.emailBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.emailBTN.Name = "emailBTN";
            this.emailBTN.Size = new System.Drawing.Size(100, 17);
            this.emailBTN.Text = "EMAIL ALERTS";
            this.emailBTN.Click += new System.EventHandler(this.emailBTN_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 20);
            // 
            // videoBTN
            // 
            this.videoBTN.BackColor = System.Drawing.Color.Tomato;
            this.videoBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.videoBTN.Image = global::SignalDemoCS.Properties.Resources.movies;
            this.videoBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.videoBTN.Name = "videoBTN";
            this.videoBTN.Size = new System.Drawing.Size(23, 20);
            this.videoBTN.Text = "toolStripButton1";
            this.videoBTN.ToolTipText = "VIDEO TUTORIAL";
            this.videoBTN.Click += new System.EventHandler(this.videoBTN_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 20);
            // 
            // soundBTN
            // 
            this.soundBTN.BackColor = System.Drawing.Color.Tomato;
            this.soundBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.soundBTN.DoubleClickEnabled = true;
            this.soundBTN.ForeColor = System.Drawing.Color.Black;
            this.soundBTN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.soundBTN.Name = "soundBTN";
            this.soundBTN.Size = new System.Drawing.Size(23, 4);
            this.soundBTN.Text = "SOUND";
            this.soundBTN.MouseUp += new System.Windows.Forms.MouseEventHandler(this.soundBTN_MouseUp);
            this.soundBTN.Click += new System.EventHandler(this.soundBTN_Click);
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.RightToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.LeftToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseClick);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.toolStripContainer1.ContentPanel.BackgroundImage = global::SignalDemoCS.Properties.Resources.blackPanelBG_login;
            this.toolStripContainer1.ContentPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.zmpGrid1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(994, 439);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.toolStripContainer1.Size = new System.Drawing.Size(1004, 464);
            this.toolStripContainer1.TabIndex = 13;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.BackgroundImage = global::SignalDemoCS.Properties.Resources.Tb_default;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip3);
            this.toolStripContainer1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MadPicksForm_MouseMove);
            this.toolStripContainer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // zmpGrid1
            // 
            this.zmpGrid1.AutoSize = true;
            this.zmpGrid1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.zmpGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zmpGrid1.FormID = 0;
            this.zmpGrid1.Location = new System.Drawing.Point(0, 0);
            this.zmpGrid1.Name = "zmpGrid1";
            this.zmpGrid1.Size = new System.Drawing.Size(994, 439);
            this.zmpGrid1.SoundOn = ((long)(1));
            this.zmpGrid1.TabControl = null;
            this.zmpGrid1.TabIndex = 0;
            this.zmpGrid1.XAsynThread = true;
            this.zmpGrid1.XTimerInterval = 1000;
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.BackgroundImage = global::SignalDemoCS.Properties.Resources.Tb_default;
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.TopToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // ContentPanel
            // 
            this.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.ContentPanel.BackgroundImage = global::SignalDemoCS.Properties.Resources.blackPanelBG_login;
            this.ContentPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ContentPanel.Size = new System.Drawing.Size(906, 443);
            // 
            // MadPicksForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1004, 464);
            this.Controls.Add(this.toolStripContainer1);
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MadPicksForm";
            this.Text = "MadPicksForm";
            this.Load += new System.EventHandler(this.MadPicksForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MadPicksForm_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MadPicksForm_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MadPicksForm_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MadPicksForm_MouseMove);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
