/*
 * Hosts a Windows Forms CheckBox as a ToolStrip item and re-exposes its checked state and three of
 * its events. When the host subscribes to the inner control, the CheckBox's CheckedChanged,
 * MouseDown and DoubleClick are routed to the public On... methods. Those methods invoke delegates
 * that callers attach through this item's own events. Checked reads and writes straight through to
 * the hosted CheckBox.
 */
namespace SignalActiveX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// The attribute offers this item in the designer for ToolStrip only, not for menus or status
    /// strips.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripCheckBox : ToolStripControlHost
    {
        /// <summary>
        /// The base constructor receives a new CheckBox, which becomes the hosted Control that
        /// CheckBoxControl casts back.
        /// </summary>
        public ToolStripCheckBox() : base(new CheckBox())
        {
        }

        public CheckBox CheckBoxControl
        {
            get { return Control as CheckBox; }
        }

        public bool Checked
        {
            get { return CheckBoxControl.Checked; }
            set { CheckBoxControl.Checked = value; }
        }

        /*checkbox events*/
        private EventHandler _cbevent;

        public event EventHandler CheckedChanged
        {
            // Synchronized locks on this instance while the delegate is combined or removed, so
            // concurrent add and remove calls do not lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _cbevent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _cbevent -= value; }
        }

        /// <summary>
        /// Raised with this item as the sender rather than the inner CheckBox, so subscribers see
        /// the ToolStripCheckBox.
        /// </summary>
        public void OnCheckedChanged(object sender, System.EventArgs e)
        {
            if (_cbevent != null)
                //Raises the event (notifies all subscribers)
                _cbevent(this, e);
        }

        private EventHandler _doublevent;

        /// <summary>
        /// Declared new, it hides the inherited ToolStripItem.DoubleClick, and its handlers are fed
        /// from the hosted CheckBox's DoubleClick.
        /// </summary>
        public new event EventHandler DoubleClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _doublevent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _doublevent -= value; }
        }

        /// <summary>
        /// Unlike the other two raisers, this forwards the original sender, which is the hosted
        /// CheckBox.
        /// </summary>
        public void OnDoubleClicked(object sender, System.EventArgs e)
        {
            if (_doublevent != null)
                //Raises the event (notifies all subscribers)
                _doublevent(sender, e);
        }

        private MouseEventHandler _mdown;

        public event MouseEventHandler MouseDownEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _mdown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _mdown -= value; }
        }


        /// <summary>
        /// called when a mouse button is pressed on the check box
        /// </summary>
        public void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (_mdown != null)
                //Raises the event (notifies all subscribers)
                _mdown(this, e);
        }

        /// <summary>
        /// The host calls this when the control is attached; calling the base first keeps the
        /// inherited event wiring, then the three CheckBox events are routed to the raisers above.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            (control as CheckBox).CheckedChanged += OnCheckedChanged;
            (control as CheckBox).MouseDown += OnMouseDown;
            (control as CheckBox).DoubleClick += OnDoubleClicked;
        }

        /// <summary>
        /// Removes the same three handlers added in OnSubscribeControlEvents, so a detached control
        /// no longer raises this item's events.
        /// </summary>
        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            (control as CheckBox).CheckedChanged -= OnCheckedChanged;
            (control as CheckBox).MouseDown -= OnMouseDown;
            (control as CheckBox).DoubleClick -= OnDoubleClicked;
        }
    }
}
