/*
 * Builds a window with one link per video tutorial that the database layer returns, keyed by an
 * integer id. Clicking a link looks up that video's web page and opens it through the shell. If
 * the checkbox is ticked when the window closes, SignalsManager is told to stop showing videos.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using NewZenronexDB;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Utils;

namespace SignalDemoCS
{
    /// <summary>
    /// The start-up video tutorials: one link per video the database lists, opened in the browser.
    /// "Don't show this again" is kept with SetConfigShowVideo when the window closes.
    /// </summary>
    internal class VideoStartup : Form
    {
        private CheckBox chkDontShow;

        internal VideoStartup()
        {
            // The list is read once, when the form is built, so the links do not change while the
            // window is open.
            Dictionary<int, string> videos = NewZenronexDBDAL.GetVideoTutorials();
            int top = 40;
            // The height grows by 24 for each video to match the spacing in the loop below; for
            // example, 3 videos give 120 + 72 = 192.
            DialogLayout.Init(this, CobrandData.ProgramName + " Video Tutorials", 400, 120 + 24 * videos.Count);
            DialogLayout.AddLabel(this, string.Format("Welcome to {0}! Watch a video tutorial to get started:", CobrandData.ProgramName), 10, 10, 380, 24);
            foreach (KeyValuePair<int, string> video in videos)
            {
                LinkLabel link = new LinkLabel();
                link.Text = video.Value;
                // The dictionary key is kept in Tag so the click handler can fetch this video's
                // page later.
                link.Tag = video.Key;
                link.Location = new System.Drawing.Point(20, top);
                link.Size = new System.Drawing.Size(360, 20);
                link.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);
                Controls.Add(link);
                // After the loop, top is 40 + 24 × count, and the checkbox and Close button sit 20
                // below that; with 3 videos they are at y 132.
                top += 24;
            }
            chkDontShow = new CheckBox();
            chkDontShow.Text = "Don't show this again";
            chkDontShow.Location = new System.Drawing.Point(10, top + 20);
            chkDontShow.Size = new System.Drawing.Size(200, 24);
            Controls.Add(chkDontShow);
            Button btnClose = DialogLayout.AddButton(this, "Close", 290, top + 20, null);
            btnClose.DialogResult = DialogResult.OK;
            AcceptButton = btnClose;
            FormClosed += new FormClosedEventHandler(VideoStartup_FormClosed);
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unboxes Tag back to the int id and passes the returned page to Process.Start, which
            // opens it with the default handler.
            Process.Start(NewZenronexDBDAL.GetVideoWebPage((int)((LinkLabel)sender).Tag));
        }

        private void VideoStartup_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including the title-bar close; an unticked box changes nothing,
            // so this code only ever turns the setting off.
            if (chkDontShow.Checked)
            {
                SignalsManager.Instance.SetConfigShowVideo(false);
            }
        }
    }
}
