/*
 * Runs AutoUpdate.AutoUpdate1 on a BackgroundWorker as soon as the form loads, so the download
 * does not block the UI thread. Reported progress drives the bar. When the work ends, the form
 * closes if AutoUpdate.DownloadComplete is true; otherwise it stays open and shows
 * AutoUpdate.DownloadMessage.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace UpgradeZenronex
{
    public partial class FrmUpgrade : Form
    {
        /// <summary>
        /// Static, so every reader sees the value given to the last form constructed.
        /// </summary>
        public static bool DownloadDLL = false;
        public static bool Upgrade = false;

        public FrmUpgrade(bool downloadDll)
        {
            InitializeComponent();
            DownloadDLL = downloadDll;
        }

        private void FrmUpgrade_Load(object sender, EventArgs e)
        {
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = AutoUpdate.AutoUpdate1((BackgroundWorker)sender, e);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Must lie between 0 and 100, the bar's default range, or setting Value throws.
            progressBar1.Value = e.ProgressPercentage;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (AutoUpdate.DownloadComplete == true)
            {
                Close();
            }
            else
            {
                lblStatus.Text = AutoUpdate.DownloadMessage;
            }
        }
    }
}
