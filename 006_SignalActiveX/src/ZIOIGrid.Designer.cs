using System;
using System.Drawing;
using System.Windows.Forms;
using SignalActiveX.Data;
using Zenronex.Data;
using ZenronexDLL;

namespace SignalActiveX
{
    partial class ZIOIGrid
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.cmsSignalScanBody = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmFreezeScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFontColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPrintData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmSUPLiveChat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPContactUs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lvImbalance2 = new GarteNorDataGridView();
            this.lvImbalance1 = new GarteNorDataGridView();
            this.cmsSignalScanBody.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvImbalance2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvImbalance1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            // 
            // timer2
            // 
            this.timer2.Interval = 110000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // cmsSignalScanBody
            // 
            this.cmsSignalScanBody.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFreezeScreen,
            this.tsmFontColor,
            this.toolStripSeparator1,
            this.tsmPrintData,
            this.toolStripDropDownButton3});
            this.cmsSignalScanBody.Name = "cmsSignalScanBody";
            this.cmsSignalScanBody.Size = new System.Drawing.Size(184, 120);
            // 
            // tsmFreezeScreen
            // 
            this.tsmFreezeScreen.CheckOnClick = true;
            this.tsmFreezeScreen.Name = "tsmFreezeScreen";
            this.tsmFreezeScreen.Size = new System.Drawing.Size(183, 22);
            this.tsmFreezeScreen.Text = "Freeze Screen";
            // 
            // tsmFontColor
            // 
            this.tsmFontColor.Name = "tsmFontColor";
            this.tsmFontColor.Size = new System.Drawing.Size(183, 22);
            this.tsmFontColor.Text = "Font / Color Settings";
            this.tsmFontColor.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // tsmPrintData
            // 
            this.tsmPrintData.Name = "tsmPrintData";
            this.tsmPrintData.Size = new System.Drawing.Size(183, 22);
            this.tsmPrintData.Text = "Print / Export Data";
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSUPLiveChat,
            this.tsmSUPContactUs,
            this.tsmSUPVideo});
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(62, 19);
            this.toolStripDropDownButton3.Text = "Support";
            // 
            // tsmSUPLiveChat
            // 
            this.tsmSUPLiveChat.Name = "tsmSUPLiveChat";
            this.tsmSUPLiveChat.Size = new System.Drawing.Size(153, 22);
            this.tsmSUPLiveChat.Tag = "LIVECHAT";
            this.tsmSUPLiveChat.Text = "Live Chat";
            // 
            // tsmSUPContactUs
            // 
            this.tsmSUPContactUs.Name = "tsmSUPContactUs";
            this.tsmSUPContactUs.Size = new System.Drawing.Size(153, 22);
            this.tsmSUPContactUs.Tag = "CONTACTUS";
            this.tsmSUPContactUs.Text = "Contact Us";
            // 
            // tsmSUPVideo
            // 
            this.tsmSUPVideo.AutoSize = false;
            this.tsmSUPVideo.Name = "tsmSUPVideo";
            this.tsmSUPVideo.Size = new System.Drawing.Size(153, 22);
            this.tsmSUPVideo.Tag = "VIDEO";
            this.tsmSUPVideo.Text = "Video Tutorials";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lvImbalance2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lvImbalance1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(707, 416);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // lvImbalance2
            // 
            this.lvImbalance2.AllowUserToAddRows = false;
            this.lvImbalance2.AllowUserToDeleteRows = false;
            this.lvImbalance2.AllowUserToOrderColumns = true;
            this.lvImbalance2.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvImbalance2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.lvImbalance2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.lvImbalance2.BackgroundColor = System.Drawing.Color.Black;
            this.lvImbalance2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvImbalance2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.lvImbalance2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvImbalance2.DefaultCellStyle = dataGridViewCellStyle3;
            this.lvImbalance2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvImbalance2.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.lvImbalance2.Location = new System.Drawing.Point(356, 3);
            this.lvImbalance2.MultiSelect = false;
            this.lvImbalance2.Name = "lvImbalance2";
            this.lvImbalance2.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.lvImbalance2.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.lvImbalance2.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.lvImbalance2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lvImbalance2.ShowCellErrors = false;
            this.lvImbalance2.ShowRowErrors = false;
            this.lvImbalance2.Size = new System.Drawing.Size(348, 410);
            this.lvImbalance2.TabIndex = 19;
            this.lvImbalance2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseDown);
            this.lvImbalance2.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseClick);
            this.lvImbalance2.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.lvImbalance1_SortCompare);
            this.lvImbalance2.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_ColumnHeaderMouseClick);
            this.lvImbalance2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseUp);
            this.lvImbalance2.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseDoubleClick);
            this.lvImbalance2.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.lvSignal_DataBindingComplete);
            this.lvImbalance2.SelectionChanged += new System.EventHandler(this.lvSignal_SelectionChanged);
            this.lvImbalance2.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.lvSignal_ColumnAdded);
            // 
            // lvImbalance1
            // 
            this.lvImbalance1.AllowUserToAddRows = false;
            this.lvImbalance1.AllowUserToDeleteRows = false;
            this.lvImbalance1.AllowUserToOrderColumns = true;
            this.lvImbalance1.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvImbalance1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.lvImbalance1.BackgroundColor = System.Drawing.Color.Black;
            this.lvImbalance1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvImbalance1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.lvImbalance1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvImbalance1.DefaultCellStyle = dataGridViewCellStyle8;
            this.lvImbalance1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvImbalance1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.lvImbalance1.Location = new System.Drawing.Point(3, 3);
            this.lvImbalance1.MultiSelect = false;
            this.lvImbalance1.Name = "lvImbalance1";
            this.lvImbalance1.ReadOnly = true;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.lvImbalance1.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.lvImbalance1.RowsDefaultCellStyle = dataGridViewCellStyle10;
            this.lvImbalance1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lvImbalance1.ShowCellErrors = false;
            this.lvImbalance1.ShowRowErrors = false;
            this.lvImbalance1.Size = new System.Drawing.Size(347, 410);
            this.lvImbalance1.TabIndex = 18;
            this.lvImbalance1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseDown);
            this.lvImbalance1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseClick);
            this.lvImbalance1.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.lvImbalance1_SortCompare);
            this.lvImbalance1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_ColumnHeaderMouseClick);
            this.lvImbalance1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseUp);
            this.lvImbalance1.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseDoubleClick);
            this.lvImbalance1.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.lvSignal_DataBindingComplete);
            this.lvImbalance1.SelectionChanged += new System.EventHandler(this.lvSignal_SelectionChanged);
            this.lvImbalance1.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.lvSignal_ColumnAdded);
            // 
            // ZIOIGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZIOIGrid";
            this.Size = new System.Drawing.Size(707, 416);
            this.Load += new System.EventHandler(this.ZIOIGrid_Load);
            this.EnabledChanged += new System.EventHandler(this.ZSignalActiveX_EnabledChanged);
            this.cmsSignalScanBody.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvImbalance2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvImbalance1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ContextMenuStrip cmsSignalScanBody;
        private System.Windows.Forms.ToolStripMenuItem tsmFreezeScreen;
        private System.Windows.Forms.ToolStripMenuItem tsmFontColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintData;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem tsmSUPLiveChat;
        private System.Windows.Forms.ToolStripMenuItem tsmSUPContactUs;
        private System.Windows.Forms.ToolStripMenuItem tsmSUPVideo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GarteNorDataGridView lvImbalance1;
        private GarteNorDataGridView lvImbalance2;
    }
}
