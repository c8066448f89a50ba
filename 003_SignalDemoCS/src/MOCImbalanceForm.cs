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
    /// The MOC imbalance window around a ZMOCImbalanceGrid.
    /// </summary>
    internal class MOCImbalanceForm : Form
    {
        private readonly int FormID;
        private readonly bool NewForm;
        private ZMOCImbalanceGrid zMOCImbalanceGrid1;

        /// <summary>
        /// A new window stores its starting size and place under formID; a restored one takes the
        /// saved ones.
        /// </summary>
        internal MOCImbalanceForm(int formID, bool bNewForm)
        {
            FormID = formID;
            NewForm = bNewForm;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IOIForm));
            zMOCImbalanceGrid1 = new ZMOCImbalanceGrid();
            SuspendLayout();
            zMOCImbalanceGrid1.Dock = DockStyle.Fill;
            zMOCImbalanceGrid1.FormID = formID;
            BackColor = Color.Black;
            ClientSize = new Size(1000, 600);
            Controls.Add(zMOCImbalanceGrid1);
            Icon = ((Icon)(resources.GetObject("$this.Icon2")));
            Name = "MOCImbalanceForm";
            StartPosition = FormStartPosition.WindowsDefaultLocation;
            Text = CobrandData.ProgramName + " -- MOC Imbalance";
            Load += new EventHandler(MOCImbalanceForm_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Connects to the MOC imbalance feed off the UI thread, as MadPicksForm does for its feed.
        /// </summary>
        private void MOCImbalanceForm_Load(object sender, EventArgs e)
        {
            if (!NewForm)
            {
                Size = SignalsManager.Instance.GetMOCImbalanceFormSize(FormID);
                Location = SignalsManager.Instance.GetMOCImbalanceFormLocation(FormID);
            }
            else
            {
                SignalsManager.Instance.SetMOCImbalanceSizeAndPosition(FormID, Size, Location);
            }
            Thread t = new Thread(SignalsManager.Instance.ConnectMOCImbalance);
            t.Name = SignalsManager.Instance.GetNextThreadName("ConnectMOCImbalance_");
            t.IsBackground = true;
            t.Start();
        }
    }
}
