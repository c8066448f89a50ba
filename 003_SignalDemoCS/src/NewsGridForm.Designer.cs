namespace SignalDemoCS
{
    partial class NewsGridForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                Zenronex.Loggers.ExceptionLogger.WriteLogWithTime(ex);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewsGridForm));
            this.timerClosePanel = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.panelSources = new System.Windows.Forms.Panel();
            this.lnkSelAllSources = new System.Windows.Forms.LinkLabel();
            this.lnkSelNoSources = new System.Windows.Forms.LinkLabel();
            this.lblSelect = new System.Windows.Forms.Label();
            this.btnCloseSources = new System.Windows.Forms.Button();
            this.panelCategories_Outer = new System.Windows.Forms.Panel();
            this.panelCategories = new System.Windows.Forms.Panel();
            this.lnkSelAllCategories = new System.Windows.Forms.LinkLabel();
            this.lnkSelNoCategories = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCloseCategories = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.customTabControl1 = new Crownwood.Magic.Controls.TabControl();
            this.tabStreaming = new Crownwood.Magic.Controls.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.zNewsActiveX1 = new SignalActiveX.ZNewsActiveX();
            this.tabQuery = new Crownwood.Magic.Controls.TabPage();
            this.zNewsActiveX2 = new SignalActiveX.ZNewsActiveX();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCloseForm = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripBtn_Resize = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnMinimize = new System.Windows.Forms.ToolStripButton();
            this.txtTitle = new System.Windows.Forms.ToolStripTextBox();
            this.lblTitle = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSources = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCategories1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSound = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtSymbol1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.ilSound = new System.Windows.Forms.ImageList(this.components);
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.btnSources1 = new System.Windows.Forms.Button();
            this.btnSend11 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnCategories = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTo = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.panelSources.SuspendLayout();
            this.panelCategories_Outer.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabStreaming.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabQuery.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerClosePanel
            // 
            this.timerClosePanel.Tick += new System.EventHandler(this.timerClosePanel_Tick);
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
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelSources);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelCategories_Outer);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panel3);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(930, 522);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.toolStripContainer1.Size = new System.Drawing.Size(940, 543);
            this.toolStripContainer1.TabIndex = 10;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.BackgroundImage = global::SignalDemoCS.Properties.Resources.Tb_default;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip3);
            this.toolStripContainer1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseMove);
            this.toolStripContainer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // panelSources
            // 
            this.panelSources.BackgroundImage = global::SignalDemoCS.Properties.Resources.blackPanelBG_login;
            this.panelSources.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSources.Controls.Add(this.lnkSelAllSources);
            this.panelSources.Controls.Add(this.lnkSelNoSources);
            this.panelSources.Controls.Add(this.lblSelect);
            this.panelSources.Controls.Add(this.btnCloseSources);
            this.panelSources.ForeColor = System.Drawing.Color.White;
            this.panelSources.Location = new System.Drawing.Point(87, 3);
            this.panelSources.Name = "panelSources";
            this.panelSources.Size = new System.Drawing.Size(142, 280);
            this.panelSources.TabIndex = 1;
            this.panelSources.MouseLeave += new System.EventHandler(this.panelSources_MouseLeave);
            this.panelSources.Leave += new System.EventHandler(this.panelSources_Leave);
            this.panelSources.Enter += new System.EventHandler(this.panelSources_Enter);
            this.panelSources.MouseEnter += new System.EventHandler(this.panelSources_MouseEnter);
            // 
            // lnkSelAllSources
            // 
            this.lnkSelAllSources.AutoSize = true;
            this.lnkSelAllSources.BackColor = System.Drawing.Color.Transparent;
            this.lnkSelAllSources.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkSelAllSources.LinkColor = System.Drawing.Color.White;
            this.lnkSelAllSources.Location = new System.Drawing.Point(64, 4);
            this.lnkSelAllSources.Name = "lnkSelAllSources";
            this.lnkSelAllSources.Size = new System.Drawing.Size(21, 13);
            this.lnkSelAllSources.TabIndex = 3;
            this.lnkSelAllSources.TabStop = true;
            this.lnkSelAllSources.Text = "All";
            this.lnkSelAllSources.VisitedLinkColor = System.Drawing.Color.White;
            this.lnkSelAllSources.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelAllSources_LinkClicked);
            // 
            // lnkSelNoSources
            // 
            this.lnkSelNoSources.AutoSize = true;
            this.lnkSelNoSources.BackColor = System.Drawing.Color.Transparent;
            this.lnkSelNoSources.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkSelNoSources.LinkColor = System.Drawing.Color.White;
            this.lnkSelNoSources.Location = new System.Drawing.Point(91, 4);
            this.lnkSelNoSources.Name = "lnkSelNoSources";
            this.lnkSelNoSources.Size = new System.Drawing.Size(37, 13);
            this.lnkSelNoSources.TabIndex = 2;
            this.lnkSelNoSources.TabStop = true;
            this.lnkSelNoSources.Text = "None";
            this.lnkSelNoSources.VisitedLinkColor = System.Drawing.Color.White;
            this.lnkSelNoSources.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelAllSources_LinkClicked);
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.BackColor = System.Drawing.Color.Transparent;
            this.lblSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelect.Location = new System.Drawing.Point(4, 4);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new System.Drawing.Size(47, 13);
            this.lblSelect.TabIndex = 1;
            this.lblSelect.Text = "Select:";
            // 
            // btnCloseSources
            // 
            this.btnCloseSources.BackgroundImage = global::SignalDemoCS.Properties.Resources.signal_tab_black;
            this.btnCloseSources.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCloseSources.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseSources.Location = new System.Drawing.Point(-2, 256);
            this.btnCloseSources.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnCloseSources.Name = "btnCloseSources";
            this.btnCloseSources.Size = new System.Drawing.Size(142, 22);
            this.btnCloseSources.TabIndex = 0;
            this.btnCloseSources.Text = "Close";
            this.btnCloseSources.UseVisualStyleBackColor = true;
            this.btnCloseSources.Click += new System.EventHandler(this.btnCloseSources_Click);
            // 
            // panelCategories_Outer
            // 
            this.panelCategories_Outer.BackgroundImage = global::SignalDemoCS.Properties.Resources.blackPanelBG_login;
            this.panelCategories_Outer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCategories_Outer.Controls.Add(this.panelCategories);
            this.panelCategories_Outer.Controls.Add(this.lnkSelAllCategories);
            this.panelCategories_Outer.Controls.Add(this.lnkSelNoCategories);
            this.panelCategories_Outer.Controls.Add(this.label1);
            this.panelCategories_Outer.Controls.Add(this.btnCloseCategories);
            this.panelCategories_Outer.ForeColor = System.Drawing.Color.White;
            this.panelCategories_Outer.Location = new System.Drawing.Point(140, 3);
            this.panelCategories_Outer.Name = "panelCategories_Outer";
            this.panelCategories_Outer.Size = new System.Drawing.Size(313, 237);
            this.panelCategories_Outer.TabIndex = 2;
            // 
            // panelCategories
            // 
            this.panelCategories.AutoScroll = true;
            this.panelCategories.BackgroundImage = global::SignalDemoCS.Properties.Resources.blackPanelBG_login;
            this.panelCategories.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelCategories.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCategories.ForeColor = System.Drawing.Color.White;
            this.panelCategories.Location = new System.Drawing.Point(-1, 23);
            this.panelCategories.Name = "panelCategories";
            this.panelCategories.Size = new System.Drawing.Size(307, 186);
            this.panelCategories.TabIndex = 3;
            this.panelCategories.MouseLeave += new System.EventHandler(this.panelCategories_MouseLeave);
            this.panelCategories.MouseEnter += new System.EventHandler(this.panelCategories_MouseEnter);
            // 
            // lnkSelAllCategories
            // 
            this.lnkSelAllCategories.AutoSize = true;
            this.lnkSelAllCategories.BackColor = System.Drawing.Color.Transparent;
            this.lnkSelAllCategories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkSelAllCategories.LinkColor = System.Drawing.Color.White;
            this.lnkSelAllCategories.Location = new System.Drawing.Point(144, 4);
            this.lnkSelAllCategories.Name = "lnkSelAllCategories";
            this.lnkSelAllCategories.Size = new System.Drawing.Size(21, 13);
            this.lnkSelAllCategories.TabIndex = 6;
            this.lnkSelAllCategories.TabStop = true;
            this.lnkSelAllCategories.Text = "All";
            this.lnkSelAllCategories.VisitedLinkColor = System.Drawing.Color.White;
            this.lnkSelAllCategories.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lnkSelNoCategories
            // 
            this.lnkSelNoCategories.AutoSize = true;
            this.lnkSelNoCategories.BackColor = System.Drawing.Color.Transparent;
            this.lnkSelNoCategories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkSelNoCategories.LinkColor = System.Drawing.Color.White;
            this.lnkSelNoCategories.Location = new System.Drawing.Point(171, 4);
            this.lnkSelNoCategories.Name = "lnkSelNoCategories";
            this.lnkSelNoCategories.Size = new System.Drawing.Size(37, 13);
            this.lnkSelNoCategories.TabIndex = 5;
            this.lnkSelNoCategories.TabStop = true;
            this.lnkSelNoCategories.Text = "None";
            this.lnkSelNoCategories.VisitedLinkColor = System.Drawing.Color.White;
            this.lnkSelNoCategories.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select:";
            // 
            // btnCloseCategories
            // 
            this.btnCloseCategories.BackgroundImage = global::SignalDemoCS.Properties.Resources.signal_tab_black;
            this.btnCloseCategories.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCloseCategories.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseCategories.Location = new System.Drawing.Point(-2, 213);
            this.btnCloseCategories.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnCloseCategories.Name = "btnCloseCategories";
            this.btnCloseCategories.Size = new System.Drawing.Size(308, 22);
            this.btnCloseCategories.TabIndex = 0;
            this.btnCloseCategories.Text = "Close";
            this.btnCloseCategories.UseVisualStyleBackColor = true;
            this.btnCloseCategories.Click += new System.EventHandler(this.btnCloseCategories_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightSalmon;
            this.panel3.Controls.Add(this.customTabControl1);
            this.panel3.Controls.Add(this.tabStreaming);
            this.panel3.Controls.Add(this.tabQuery);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(930, 522);
            this.panel3.TabIndex = 0;
            // 
            // customTabControl1
            // 
            this.customTabControl1.Appearance = Crownwood.Magic.Controls.TabControl.VisualAppearance.MultiDocument;
            this.customTabControl1.BackColor = System.Drawing.Color.Black;
            this.customTabControl1.ButtonActiveColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.customTabControl1.ButtonInactiveColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.customTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customTabControl1.ForeColor = System.Drawing.Color.White;
            this.customTabControl1.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.ShowAlways;
            this.customTabControl1.IDEPixelBorder = false;
            this.customTabControl1.Location = new System.Drawing.Point(0, 0);
            this.customTabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.customTabControl1.Name = "customTabControl1";
            this.customTabControl1.SelectedIndex = 0;
            this.customTabControl1.SelectedTab = this.tabStreaming;
            this.customTabControl1.Size = new System.Drawing.Size(930, 522);
            this.customTabControl1.TabIndex = 8;
            this.customTabControl1.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
            this.tabStreaming,
            this.tabQuery});
            this.customTabControl1.TextColor = System.Drawing.Color.White;
            this.customTabControl1.TextInactiveColor = System.Drawing.Color.White;
            // 
            // tabStreaming
            // 
            this.tabStreaming.BackColor = System.Drawing.Color.Black;
            this.tabStreaming.Controls.Add(this.panel2);
            this.tabStreaming.ForeColor = System.Drawing.Color.White;
            this.tabStreaming.Location = new System.Drawing.Point(0, 0);
            this.tabStreaming.Name = "tabStreaming";
            this.tabStreaming.Padding = new System.Windows.Forms.Padding(3);
            this.tabStreaming.Size = new System.Drawing.Size(930, 497);
            this.tabStreaming.TabIndex = 6;
            this.tabStreaming.Text = "Streaming News";
            this.tabStreaming.Title = "Streaming News";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.zNewsActiveX1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(924, 491);
            this.panel2.TabIndex = 0;
            // 
            // zNewsActiveX1
            // 
            this.zNewsActiveX1.AutoSize = true;
            this.zNewsActiveX1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.zNewsActiveX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zNewsActiveX1.FormID = 0;
            this.zNewsActiveX1.Location = new System.Drawing.Point(0, 0);
            this.zNewsActiveX1.Name = "zNewsActiveX1";
            this.zNewsActiveX1.Size = new System.Drawing.Size(924, 491);
            this.zNewsActiveX1.TabControl = null;
            this.zNewsActiveX1.TabIndex = 2;
            this.zNewsActiveX1.XAsynThread = true;
            this.zNewsActiveX1.XTimerInterval = 1000;
            // 
            // tabQuery
            // 
            this.tabQuery.BackColor = System.Drawing.Color.Black;
            this.tabQuery.Controls.Add(this.zNewsActiveX2);
            this.tabQuery.ForeColor = System.Drawing.Color.White;
            this.tabQuery.Location = new System.Drawing.Point(0, 0);
            this.tabQuery.Name = "tabQuery";
            this.tabQuery.Padding = new System.Windows.Forms.Padding(3);
            this.tabQuery.Selected = false;
            this.tabQuery.Size = new System.Drawing.Size(930, 497);
            this.tabQuery.TabIndex = 7;
            this.tabQuery.Text = "Query News";
            this.tabQuery.Title = "Query News";
            // 
            // zNewsActiveX2
            // 
            this.zNewsActiveX2.AutoSize = true;
            this.zNewsActiveX2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.zNewsActiveX2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zNewsActiveX2.FormID = 0;
            this.zNewsActiveX2.Location = new System.Drawing.Point(3, 3);
            this.zNewsActiveX2.Name = "zNewsActiveX2";
            this.zNewsActiveX2.Size = new System.Drawing.Size(924, 491);
            this.zNewsActiveX2.TabControl = null;
            this.zNewsActiveX2.TabIndex = 0;
            this.zNewsActiveX2.XApplyXMLSettingsOnStartUp = true;
            this.zNewsActiveX2.XAsynThread = true;
            this.zNewsActiveX2.XStreamingNews = false;
            this.zNewsActiveX2.XTimerInterval = 1000;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip3.BackColor = System.Drawing.Color.Maroon;
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.btnCloseForm,
            this.toolStripLabel3,
            this.toolStripLabel2,
            this.toolStripBtn_Resize,
            this.toolStripBtnMinimize,
            this.txtTitle,
            this.lblTitle,
            this.toolStripSeparator4,
            this.btnSources,
            this.toolStripSeparator2,
            this.btnCategories1,
            this.toolStripSeparator5,
            this.btnSound,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.txtSymbol1,
            this.toolStripLabel4});
            this.toolStrip3.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.MaximumSize = new System.Drawing.Size(0, 16);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip3.Size = new System.Drawing.Size(930, 16);
            this.toolStrip3.Stretch = true;
            this.toolStrip3.TabIndex = 4;
            this.toolStrip3.DoubleClick += new System.EventHandler(this.toolStrip3_DoubleClick);
            this.toolStrip3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 16);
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
            this.toolStripLabel3.Size = new System.Drawing.Size(0, 13);
            this.toolStripLabel3.Text = "toolStripLabel3";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(0, 13);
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
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(71, 13);
            this.lblTitle.Text = "News Scan";
            this.lblTitle.ToolTipText = "Click to Rename";
            this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown_1);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 16);
            // 
            // btnSources
            // 
            this.btnSources.BackColor = System.Drawing.Color.Tomato;
            this.btnSources.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSources.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.btnSources.Image = ((System.Drawing.Image)(resources.GetObject("btnSources.Image")));
            this.btnSources.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSources.Margin = new System.Windows.Forms.Padding(0);
            this.btnSources.Name = "btnSources";
            this.btnSources.Size = new System.Drawing.Size(50, 16);
            this.btnSources.Text = "Sources";
            this.btnSources.Click += new System.EventHandler(this.btnSources_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 16);
            // 
            // btnCategories1
            // 
            this.btnCategories1.BackColor = System.Drawing.Color.Khaki;
            this.btnCategories1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCategories1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.btnCategories1.Image = ((System.Drawing.Image)(resources.GetObject("btnCategories1.Image")));
            this.btnCategories1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCategories1.Margin = new System.Windows.Forms.Padding(0);
            this.btnCategories1.Name = "btnCategories1";
            this.btnCategories1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnCategories1.Size = new System.Drawing.Size(64, 16);
            this.btnCategories1.Text = "Categories";
            this.btnCategories1.Click += new System.EventHandler(this.btnCategories_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 16);
            // 
            // btnSound
            // 
            this.btnSound.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSound.Image = global::SignalDemoCS.Properties.Resources.soundon;
            this.btnSound.Name = "btnSound";
            this.btnSound.Size = new System.Drawing.Size(16, 13);
            this.btnSound.Text = "toolStripLabel1";
            this.btnSound.Click += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 16);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.BackColor = System.Drawing.Color.Tan;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(47, 13);
            this.toolStripLabel1.Text = "Symbol";
            this.toolStripLabel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown_1);
            // 
            // txtSymbol1
            // 
            this.txtSymbol1.BackColor = System.Drawing.Color.White;
            this.txtSymbol1.ForeColor = System.Drawing.Color.Black;
            this.txtSymbol1.Name = "txtSymbol1";
            this.txtSymbol1.Size = new System.Drawing.Size(100, 16);
            this.txtSymbol1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSymbol1_KeyPress);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.BackColor = System.Drawing.Color.Tan;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(35, 13);
            this.toolStripLabel4.Text = "From";
            this.toolStripLabel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown_1);
            // 
            // ilSound
            // 
            this.ilSound.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilSound.ImageStream")));
            this.ilSound.TransparentColor = System.Drawing.Color.Transparent;
            this.ilSound.Images.SetKeyName(0, "sound.png");
            this.ilSound.Images.SetKeyName(1, "sound_none.png");
            // 
            // dtpStart
            // 
            this.dtpStart.CalendarMonthBackground = System.Drawing.Color.DimGray;
            this.dtpStart.CalendarTitleBackColor = System.Drawing.Color.Black;
            this.dtpStart.CalendarTitleForeColor = System.Drawing.Color.DarkOrange;
            this.dtpStart.CalendarTrailingForeColor = System.Drawing.Color.White;
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(621, 1);
            this.dtpStart.MaximumSize = new System.Drawing.Size(90, 14);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(90, 14);
            this.dtpStart.TabIndex = 7;
            // 
            // btnSources1
            // 
            this.btnSources1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnSources1.BackgroundImage = global::SignalDemoCS.Properties.Resources.signal_tab_black;
            this.btnSources1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSources1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSources1.ForeColor = System.Drawing.Color.White;
            this.btnSources1.Location = new System.Drawing.Point(41, 4);
            this.btnSources1.Margin = new System.Windows.Forms.Padding(0);
            this.btnSources1.Name = "btnSources1";
            this.btnSources1.Size = new System.Drawing.Size(63, 14);
            this.btnSources1.TabIndex = 1;
            this.btnSources1.Text = "Sources";
            this.btnSources1.UseVisualStyleBackColor = false;
            this.btnSources1.Click += new System.EventHandler(this.btnSources_Click);
            // 
            // btnSend11
            // 
            this.btnSend11.BackgroundImage = global::SignalDemoCS.Properties.Resources.signal_tab_black;
            this.btnSend11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSend11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSend11.ForeColor = System.Drawing.Color.White;
            this.btnSend11.Location = new System.Drawing.Point(844, 0);
            this.btnSend11.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnSend11.Name = "btnSend11";
            this.btnSend11.Size = new System.Drawing.Size(65, 22);
            this.btnSend11.TabIndex = 3;
            this.btnSend11.Text = "Send";
            this.btnSend11.UseVisualStyleBackColor = true;
            this.btnSend11.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(446, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Symbol";
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(490, 1);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(77, 20);
            this.txtSearch.TabIndex = 5;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // dtpEnd
            // 
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(744, 1);
            this.dtpEnd.MaximumSize = new System.Drawing.Size(90, 14);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(90, 14);
            this.dtpEnd.TabIndex = 9;
            // 
            // checkBox1
            // 
            this.checkBox1.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox1.BackgroundImage = global::SignalDemoCS.Properties.Resources.signal_tab_black;
            this.checkBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox1.ForeColor = System.Drawing.Color.White;
            this.checkBox1.ImageIndex = 1;
            this.checkBox1.ImageList = this.ilSound;
            this.checkBox1.Location = new System.Drawing.Point(214, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(25, 22);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.checkBox1.UseVisualStyleBackColor = false;
            this.checkBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox1_MouseDown);
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // btnCategories
            // 
            this.btnCategories.BackColor = System.Drawing.Color.Transparent;
            this.btnCategories.BackgroundImage = global::SignalDemoCS.Properties.Resources.signal_tab_black;
            this.btnCategories.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCategories.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCategories.ForeColor = System.Drawing.Color.White;
            this.btnCategories.Location = new System.Drawing.Point(123, 0);
            this.btnCategories.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnCategories.Name = "btnCategories";
            this.btnCategories.Size = new System.Drawing.Size(73, 22);
            this.btnCategories.TabIndex = 2;
            this.btnCategories.Text = "Categories";
            this.btnCategories.UseVisualStyleBackColor = false;
            this.btnCategories.Click += new System.EventHandler(this.btnCategories_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::SignalDemoCS.Properties.Resources.Tb_default;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnCategories);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.dtpEnd);
            this.panel1.Controls.Add(this.lblTo);
            this.panel1.Controls.Add(this.dtpStart);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtSearch);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnSend11);
            this.panel1.Controls.Add(this.btnSources1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(930, 1);
            this.panel1.TabIndex = 3;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.ForeColor = System.Drawing.Color.White;
            this.lblTo.Location = new System.Drawing.Point(721, 5);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(20, 13);
            this.lblTo.TabIndex = 8;
            this.lblTo.Text = "To";
            this.lblTo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown_1);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(588, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "From";
            // 
            // NewsGridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(940, 543);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NewsGridForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "News Form";
            this.Load += new System.EventHandler(this.NewsGridForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NewsGridForm_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip3_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewsGridForm_FormClosing);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.panelSources.ResumeLayout(false);
            this.panelSources.PerformLayout();
            this.panelCategories_Outer.ResumeLayout(false);
            this.panelCategories_Outer.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tabStreaming.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabQuery.ResumeLayout(false);
            this.tabQuery.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private SignalActiveX.tsPainter _tsPainter;

        private System.Windows.Forms.Timer timerClosePanel;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.Button btnSend11;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnCloseForm;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.Button btnSources1;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Resize;
        private System.Windows.Forms.ToolStripButton toolStripBtnMinimize;
        private System.Windows.Forms.Panel panelCategories_Outer;
        private System.Windows.Forms.Panel panelSources;
        private System.Windows.Forms.Panel panelCategories;
        private System.Windows.Forms.Button btnCloseCategories;
        private System.Windows.Forms.Button btnCloseSources;
        private System.Windows.Forms.LinkLabel lnkSelAllCategories;
        private System.Windows.Forms.LinkLabel lnkSelNoCategories;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lnkSelAllSources;
        private System.Windows.Forms.LinkLabel lnkSelNoSources;
        private System.Windows.Forms.Label lblSelect;
        private System.Windows.Forms.ImageList ilSound;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel lblTitle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel btnSound;
        private System.Windows.Forms.ToolStripButton btnCategories1;
        private System.Windows.Forms.ToolStripButton btnSources;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtSymbol1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripTextBox txtTitle;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label label3;

        private System.Collections.Generic.Dictionary<string, Crownwood.Magic.Controls.TabPage> m_Tabs = new System.Collections.Generic.Dictionary<string, Crownwood.Magic.Controls.TabPage>();
        private System.Collections.Generic.List<int> m_checkedCategories = new System.Collections.Generic.List<int>();
        private System.Collections.Generic.List<int> m_checkedSources = new System.Collections.Generic.List<int>();
        private System.Windows.Forms.Panel panel3;
        private Crownwood.Magic.Controls.TabControl customTabControl1;
        private Crownwood.Magic.Controls.TabPage tabStreaming;
        private System.Windows.Forms.Panel panel2;
        private SignalActiveX.ZNewsActiveX zNewsActiveX1;
        private Crownwood.Magic.Controls.TabPage tabQuery;
        private SignalActiveX.ZNewsActiveX zNewsActiveX2;
        private System.Windows.Forms.Button btnCategories;
    }
}
