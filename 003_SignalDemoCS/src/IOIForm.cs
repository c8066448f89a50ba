using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SignalActiveX;
using SignalActiveX.Data;

namespace SignalDemoCS
{
    /// <summary>
    /// The NYSE imbalance / open indicator (IOI) window around a ZIOIGrid. Its resources hold the
    /// program icon ("$this.Icon2") that the other windows borrow.
    /// </summary>
    internal class IOIForm : Form
    {
        private readonly int FormID;
        private readonly bool NewForm;
        private ZIOIGrid zIOIGrid1;

        /// <summary>
        /// A new window stores its starting size and place under formID; a restored one takes the
        /// saved ones.
        /// </summary>
        internal IOIForm(int formID, bool bNewForm)
        {
            FormID = formID;
            NewForm = bNewForm;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IOIForm));
            zIOIGrid1 = new ZIOIGrid();
            SuspendLayout();
            zIOIGrid1.Dock = DockStyle.Fill;
            zIOIGrid1.FormID = formID;
            zIOIGrid1.OnChangeImbalance += new ZIOIGrid.OnChangeImbalanceHandler(SetTitle);
            BackColor = Color.Black;
            ClientSize = new Size(1000, 600);
            Controls.Add(zIOIGrid1);
            Icon = ((Icon)(resources.GetObject("$this.Icon2")));
            Name = "IOIForm";
            StartPosition = FormStartPosition.WindowsDefaultLocation;
            Load += new EventHandler(IOIForm_Load);
            ResumeLayout(false);
            SetTitle(zIOIGrid1.XImbalance ? "Imbalance" : "Open Indicators");
        }

        private void SetTitle(string title)
        {
            Text = CobrandData.ProgramName + " -- " + title;
        }

        /// <summary>
        /// Connects to the IOI feed off the UI thread, as MadPicksForm does for its feed.
        /// </summary>
        private void IOIForm_Load(object sender, EventArgs e)
        {
            if (!NewForm)
            {
                Size = SignalsManager.Instance.GetIOIFormSize(FormID);
                Location = SignalsManager.Instance.GetIOIFormLocation(FormID);
            }
            else
            {
                SignalsManager.Instance.SetIOISizeAndPosition(FormID, Size, Location);
            }
            Thread t = new Thread(SignalsManager.Instance.ConnectIOI);
            t.Name = SignalsManager.Instance.GetNextThreadName("ConnectIOI_");
            t.IsBackground = true;
            t.Start();
        }
    }
}
