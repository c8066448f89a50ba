/*
 * Design-time support for a QuadaVanBay. The designer limits which controls may be dropped into
 * the bay to SDockPane instances, exposes the bay's MainPane as a designable child, and offers two
 * verbs that put the bay's panes into the designer selection. Initialize must run first, because
 * it caches the selection and action-UI services that the verb handlers use. Both handlers do
 * nothing when the control is not a QuadaVanBay or when the selection service was not found.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace QuadaVan.Controls
{
    /// <summary>
    /// Designer for QuadaVanBay that only accepts SDockPane children and adds verbs for selecting
    /// panes.
    /// </summary>
    internal sealed class QuadaVanBayDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Verb collection built on the first read of Verbs and then reused; the two verb fields
        /// hold the individual verbs it contains.
        /// </summary>
        DesignerVerbCollection varbs;
        DesignerVerb varbSelectPanes;
        DesignerVerb varbSelectAll;
        ISelectionService selectionService;
        DesignerActionUIService actionUiService;
        /// <summary>
        /// Refuses any control that is not an SDockPane, including null, so no other kind of
        /// control can be parented by the bay.
        /// </summary>
        public override bool CanParent(Control control)
        {
            // Determine whether the control parenting this designer will 
            // accept parenting of the specified control.
            if (control is SDockPane) return true;
            return false;
        }

        /// <summary>
        /// Applies the same rule when the check is made with the child's designer; a null designer
        /// is refused.
        /// </summary>
        public override bool CanParent(ControlDesigner controlDesigner)
        {
            // Determine whether the control parenting this designer will 
            // accept parenting of the specified control.
            if (controlDesigner != null && controlDesigner.Control is SDockPane) return true;
            return false;
        }


        /// <summary>
        /// Resynchronises the behavior service with the current selection, then repaints the
        /// adorner layer and each adorner so the glyphs drawn for the panes match their new state.
        /// </summary>
        public void Invalidate()
        {
            BehaviorService.SyncSelection();
            BehaviorService.Invalidate();
            BehaviorServiceAdornerCollection adcoll = BehaviorService.Adorners;
            if (adcoll != null)
            {
                foreach (Adorner ad in adcoll) ad.Invalidate();
            }
        }

        public override void Initialize(IComponent component)
        {
            // Base initialization runs first because it sets up Control, which the type check and
            // EnableDesignMode below read.
            base.Initialize(component);

            if (Control is QuadaVanBay)
            {
                // Registers the bay's MainPane as a design-time child under the name MainPane, so
                // it can be selected and edited on the surface even though it belongs to the bay.
                EnableDesignMode((Control as QuadaVanBay).MainPane, "MainPane");
            }
            // Either service may come back null; the verb handlers test for that before using
            // them.
            selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            actionUiService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;

        }

        protected override void Dispose(bool disposing)
        {
            // Emptying the cached collection drops its references to the verbs and to their
            // handlers on this designer.
            if (varbs != null) varbs.Clear();
            base.Dispose(disposing);
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                if (varbs == null)
                {
                    varbs = new DesignerVerbCollection();
                    // The first verb is wired to Varbs_SelectAll (panes only) and the second to
                    // Varbs_SelectAll2 (the bay plus its panes); the text given to each verb is
                    // used as its label as it stands.
                    varbSelectPanes = new DesignerVerb("Varbs_SelectAll", new EventHandler(Varbs_SelectAll));
                    varbSelectAll = new DesignerVerb("Varbs_SelectAll2", new EventHandler(Varbs_SelectAll2));
                    varbs.Add(varbSelectPanes);
                    varbs.Add(varbSelectAll);
                }
                return varbs;
            }
        }

        internal void Varbs_SelectAll(object sender, EventArgs e)
        {
            QuadaVanBay bay = Control as QuadaVanBay;
            if (bay != null)
            {
                if (selectionService != null)
                {
                    List<Control> list = new List<Control>();
                    // Only direct children are walked, so a pane nested inside another control is
                    // not selected. A bay holding two panes gives a list of two entries.
                    foreach (Control ctrl in bay.Controls)
                    {
                        if (ctrl is SDockPane) list.Add(ctrl as SDockPane);
                    }

                    selectionService.SetSelectedComponents(list);
                    if (actionUiService != null)
                    {
                        // Hides the bay's designer action panel once the selection has changed.
                        actionUiService.HideUI(bay);
                    }
                }
            }
        }

        internal void Varbs_SelectAll2(object sender, EventArgs e)
        {
            QuadaVanBay bay = Control as QuadaVanBay;
            if (bay != null)
            {
                if (selectionService != null)
                {
                    List<Control> list = new List<Control>();
                    // The bay goes in first, so with two panes the new selection has three
                    // components: the bay, then its panes in child order.
                    list.Add(bay);
                    foreach (Control ctrl in bay.Controls)
                    {
                        if (ctrl is SDockPane) list.Add(ctrl as SDockPane);
                    }

                    selectionService.SetSelectedComponents(list);
                    if (actionUiService != null)
                    {
                        actionUiService.HideUI(bay);
                    }
                }
            }
        }

    }
}
