using System;
using System.Drawing;
using System.Windows.Forms;
namespace QuadaVanSample
{
  // Must create inherited class of the ToolStrip that exposes the 
  // Notification and the SizeChanged events for the QuadaVanContainer 
  // hosting the ToolStrip. Place this ToolStripExt class in the project.
  class ToolStripEx
    : ToolStrip
  {
    // Notification Event to be subscribed to by the Container
    internal event EventHandler BeforeLayout;
    // Call notifier within the OnLayout handler, 
    // checking for change of size
    Size _lastSize;
    /// <summary>
    /// Raises BeforeLayout only when the size differs from the last one reported, so the container
    /// hears about each resize once rather than on every layout pass.
    /// </summary>
    protected override void OnLayout(LayoutEventArgs e)
    {
      if ((this.Size.Equals( _lastSize)) == false &&
      BeforeLayout != null)
      {
        // Layout stays suspended while the container handles the event, and ResumeLayout(false)
        // skips an immediate pass because base.OnLayout runs next.
        this.SuspendLayout();
        // Notify the docking container that we are changing the layout
        BeforeLayout(this, e);
        this.ResumeLayout(false);
        _lastSize = this.Size;
      }
      base.OnLayout(e);
    }
    /// <summary>
    /// True when some items are not displayed, e.g. 8 items with 6 shown.
    /// </summary>
    internal bool HasUnvisibleItem
    {
      get
      {
        if (this.DisplayedItems.Count == this.Items.Count)
          return false;
        else
          return true;
      }
    }
  }
}
