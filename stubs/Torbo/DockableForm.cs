// Stand-in for Torbo.DockableForm (not served): the form base class that 003's MadPicksForm
// derives from, with its one called member, a counted freeze of a control's painting.
using System.Windows.Forms;

namespace Torbo
{
    public class DockableForm : Form
    {
        private static int _paintFrozen;

        /// <summary>
        /// Counted freeze: the first freeze suspends the control's layout, the
        /// matching last unfreeze resumes it and repaints the control with its children.
        /// </summary>
        public static void FreezePainting(Control ctrl, bool freeze)
        {
            if (freeze && ctrl != null && ctrl.IsHandleCreated && ctrl.Visible)
            {
                if (_paintFrozen++ == 0)
                    ctrl.SuspendLayout();
            }
            if (!freeze)
            {
                if (_paintFrozen == 0) return;
                if (--_paintFrozen == 0 && ctrl != null)
                {
                    ctrl.ResumeLayout(true);
                    ctrl.Invalidate(true);
                }
            }
        }
    }
}
