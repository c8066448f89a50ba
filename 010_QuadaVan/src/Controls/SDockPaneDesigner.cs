/*
 * Provides the Windows Forms design-time behavior for a docking pane. It restricts child controls
 * to tab pages, offers verbs to add, remove and cycle tab pages, and, when the pane is the main
 * pane of a bay, offers verbs that create a new pane docked on one side or select the bay's panes.
 * Initialize subscribes to the pane's tab-change event and to the selection and component-change
 * services, and Dispose removes those subscriptions. Verb actions bracket their edits with
 * OnComponentChanging and OnComponentChanged so the designer records them. Deleting a pane from a
 * bay triggers a re-layout of the remaining panes, and hit testing lets clicks on tab buttons and
 * splitters reach the live control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace QuadaVan.Controls
{
    /// <summary>
    /// Designer for SDockPane: only SDockTabPage children may be parented, tab pages count as
    /// associated components, and a pane inside a QuadaVanBay is locked in place because the bay lays
    /// out its bounds.
    /// </summary>
    internal sealed class SDockPaneDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Built lazily on the first read of Verbs and then reused. The dock and select verbs are
        /// appended to it later, at most once.
        /// </summary>
        private DesignerVerbCollection varbs;
        private DesignerVerb varbAdd;
        private DesignerVerb varbRemove;
        private DesignerVerb varbNext;
        private DesignerVerb varbPrev;
        private DesignerVerb varbDockTop;
        private DesignerVerb varbDockLeft;
        private DesignerVerb varbDockRight;
        private DesignerVerb varbDockBottom;
        private DesignerVerb varbsSelectPanes;
        private DesignerVerb varbSelectAll;
        /// <summary>
        /// Services are fetched once during Initialize and may be null if the host does not offer
        /// them. CheckServiceAlive and the local null checks guard against that.
        /// </summary>
        private IDesignerHost host;
        private IComponentChangeService changeService;
        private DesignerActionUIService actionUiService;
        private ISelectionService selectionService;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // Runs after base.Initialize because Pane reads Control, which the base call sets.
            InitializeServices();
        }

        private void InitializeServices()
        {
            if (Pane != null)
            {
                Pane.ChangedSelectedIndex += new EventHandler(Pane_ChangedSelectedIndex);
            }

            changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
            {
                changeService.ComponentChanged += new ComponentChangedEventHandler(ChangeService_ComponentChanged);
                changeService.ComponentAdded += new ComponentEventHandler(ChangeService_ComponentAdded);
                changeService.ComponentRemoved += new ComponentEventHandler(ChangeService_ComponentRemoved);
                changeService.ComponentRemoving += new ComponentEventHandler(changeService_ComponentRemoving);
            }

            actionUiService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;

            selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                selectionService.SelectionChanged += new EventHandler(SelectionService_SelectionChanged);
            }

            host = GetService(typeof(IDesignerHost)) as IDesignerHost;
        }

        /// <summary>
        /// Keeps the designer selection on the visible tab page when the pane switches tabs. With a
        /// single tab, or no tab selected, the current selection is left alone.
        /// </summary>
        private void Pane_ChangedSelectedIndex(object sender, EventArgs e)
        {
            if (Pane != null && Pane.TabCount > 1 && Pane.SelectedTab != null && selectionService != null)
            {
                selectionService.SetSelectedComponents(new Control[] { Pane.SelectedTab });
            }
        }

        /// <summary>
        /// Fires before the pane is deleted. If the pane sits in a bay, the layout is rebuilt from
        /// the other panes so the deleted pane no longer takes part in it. Panes are re-inserted in
        /// the order they appear in bay.Controls, each using the direction it recorded relative to
        /// the main pane.
        /// </summary>
        private void changeService_ComponentRemoving(object sender, ComponentEventArgs e)
        {
            if (Pane != null && Pane.Equals(e.Component))
            {
                QuadaVanBay bay = Pane.DockParentBay;
                if (bay != null)
                {
                    SDockPane mainPane = bay.MainPane;
                    Rectangle bayClientRect = bay.ClientRectangle;
                    List<SDockPane> childPanes = new List<SDockPane>();
                    foreach (Control c in bay.Controls)
                    {
                        // Excludes the pane being deleted and the main pane, since the main pane
                        // is the anchor every other pane is inserted against.
                        if (c is SDockPane && !c.Equals(Pane) && !c.Equals(mainPane))
                        {
                            childPanes.Add(c as SDockPane);
                        }
                    }
                    // Resets the main pane's rect to the bay's whole client area before any pane
                    // is inserted again, so the layout starts over rather than building on the old
                    // one.
                    mainPane.DockRect = bayClientRect;
                    foreach (SDockPane p in childPanes)
                    {
                        mainPane.DockInsertPane(p, p.DockDireWithMainPane);
                    }
                    // The computed DockRect values become real Bounds only after every insertion
                    // has finished.
                    mainPane.Bounds = mainPane.DockRect;
                    foreach (SDockPane dp in childPanes)
                    {
                        dp.Bounds = dp.DockRect;
                    }
                }
            }
        }

        /// <summary>
        /// Removing handlers with newly created delegates works because delegate equality compares
        /// the target and the method, not the delegate instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Pane != null)
                {
                    Pane.ChangedSelectedIndex -= new EventHandler(Pane_ChangedSelectedIndex);
                }

                if (changeService != null)
                {
                    changeService.ComponentChanged -= new ComponentChangedEventHandler(ChangeService_ComponentChanged);
                    changeService.ComponentAdded -= new ComponentEventHandler(ChangeService_ComponentAdded);
                    changeService.ComponentRemoved -= new ComponentEventHandler(ChangeService_ComponentRemoved);
                    changeService.ComponentRemoving -= new ComponentEventHandler(changeService_ComponentRemoving);
                }

                if (varbs != null)
                {
                    varbs.Clear();
                }

                if (selectionService != null)
                {
                    selectionService.SelectionChanged -= new EventHandler(SelectionService_SelectionChanged);
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// A pane inside a bay is Locked, so the designer shows no move or resize grips for it; the
        /// bay owns its bounds. A pane outside a bay gets the default rules.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                if (Pane != null && Pane.DockParentBay != null)
                {
                    return SelectionRules.Locked;
                }
                else
                {
                    return base.SelectionRules;
                }
            }
        }

        /// <summary>
        /// Returns the tab pages among the pane's children so designer operations on the pane carry
        /// its pages along. ToArray returns a snapshot, so later changes to Controls do not affect
        /// the result.
        /// </summary>
        public override ICollection AssociatedComponents
        {
            get
            {
                if (Control != null)
                {
                    List<Control> list = new List<Control>();
                    foreach (Control c in Control.Controls)
                    {
                        if (c is SDockTabPage)
                        {
                            list.Add(c);
                        }
                    }
                    return list.ToArray();
                }
                return base.AssociatedComponents;
            }
        }

        /// <summary>
        /// Any control that is not an SDockTabPage is refused as a child, including other panes
        /// dropped onto this one.
        /// </summary>
        public override bool CanParent(Control control)
        {
            return control is SDockTabPage;
        }

        /// <summary>
        /// A null designer, or one whose control is not a tab page, returns false.
        /// </summary>
        public override bool CanParent(ControlDesigner controlDesigner)
        {
            return (controlDesigner != null && controlDesigner.Control is SDockTabPage);
        }

        /// <summary>
        /// Enabled flags are recomputed on every read. The dock verbs are added only once the pane
        /// is the main pane of a bay, and only once, because varbDockTop doubles as the
        /// already-added flag. They stay in the collection even if the pane later stops being the
        /// main pane. For example, a pane with one selected tab shows RemovePage enabled and
        /// NextPage and PrevPage disabled, while a pane with no selected tab disables RemovePage.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                if (varbs == null)
                {
                    varbs = new DesignerVerbCollection();
                    varbAdd = new DesignerVerb("AddPage", Varbs_AddPage);
                    varbRemove = new DesignerVerb("RemovePage", Varbs_RemovePage);
                    varbNext = new DesignerVerb("NextPage", new EventHandler(Varbs_NextPage));
                    varbPrev = new DesignerVerb("PrevPage", new EventHandler(Varbs_PrevPage));
                    varbs.Add(varbAdd);
                    varbs.Add(varbRemove);
                    varbs.Add(varbNext);
                    varbs.Add(varbPrev);
                }

                if (Pane != null && Pane.DockParentBay != null && Pane.IsMainPane && varbDockTop == null)
                {
                    varbDockTop = new DesignerVerb("\u0090varbDockTop", new EventHandler(Varbs_DockTop));
                    varbDockLeft = new DesignerVerb("\u0090varbDockLeft", new EventHandler(Varbs_DockLeft));
                    varbDockBottom = new DesignerVerb("\u0090varbDockBottom", new EventHandler(Varbs_DockBottom));
                    varbDockRight = new DesignerVerb("\u0090varbDockRight", new EventHandler(Varbs_DockRight));
                    varbsSelectPanes = new DesignerVerb("\u0090QuadaVanBay‚SDockPane‚varbsSelectPanes", new EventHandler(Varbs_SelectAll));
                    varbSelectAll = new DesignerVerb("\u0090QuadaVanBay‚QuadaVanPane‚varbSelectAll", new EventHandler(Varbs_SelectAll2));

                    varbs.Add(varbDockTop);
                    varbs.Add(varbDockLeft);
                    varbs.Add(varbDockRight);
                    varbs.Add(varbDockBottom);
                    varbs.Add(varbsSelectPanes);
                    varbs.Add(varbSelectAll);
                }

                // Casts Control directly rather than going through Pane, so this line assumes the
                // designed control is an SDockPane.
                if (((SDockPane)Control).SelectedTab == null)
                {
                    varbRemove.Enabled = false;
                }
                else
                {
                    varbRemove.Enabled = true;
                }

                if (Pane != null && Pane.TabCount > 1)
                {
                    varbNext.Enabled = true;
                    varbPrev.Enabled = true;
                }
                else
                {
                    varbNext.Enabled = false;
                    varbPrev.Enabled = false;
                }

                return varbs;
            }
        }

        /// <summary>
        /// Null when the designer is attached to a control that is not an SDockPane.
        /// </summary>
        private SDockPane Pane
        {
            get { return Control as SDockPane; }
        }

        /// <summary>
        /// Verb actions need the pane, the host and the change service. The selection service is
        /// not part of this check.
        /// </summary>
        private bool CheckServiceAlive()
        {
            if (Pane == null || host == null || changeService == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Notifications are nested: the pane starts changing, then the new page does, and they
        /// finish in reverse order. The page is created through the host so it is sited with a
        /// host-generated name, and that name is then copied into its Text.
        /// </summary>
        private void Varbs_AddPage(object sender, EventArgs e)
        {
            if (!CheckServiceAlive()) return;

            changeService.OnComponentChanging(Pane, null);
            SDockTabPage page = null;
            page = host.CreateComponent(typeof(SDockTabPage)) as SDockTabPage;
            changeService.OnComponentChanging(page, null);
            page.Text = page.Name;
            Pane.TabPages.Add(page);
            changeService.OnComponentChanged(page, null, null, null);
            changeService.OnComponentChanged(Pane, null, null, null);
        }

        /// <summary>
        /// Removes the selected page from the pane first and then destroys it through the host,
        /// which also takes it out of the container. Selection then moves to the pane so it does
        /// not point at the destroyed page.
        /// </summary>
        private void Varbs_RemovePage(object sender, EventArgs e)
        {
            if (!CheckServiceAlive()) return;

            if (Pane.SelectedTab == null) return;

            SDockTabPage removedPage = Pane.SelectedTab;
            changeService.OnComponentChanging(Pane, null);
            Pane.Remove(removedPage);
            host.DestroyComponent(removedPage);
            selectionService.SetSelectedComponents(new object[] { Pane });
            changeService.OnComponentChanged(Pane, null, null, null);
        }

        /// <summary>
        /// Needs at least two tabs; with fewer there is nothing to step to. The true argument is
        /// passed through to the pane unchanged.
        /// </summary>
        private void Varbs_NextPage(object sender, EventArgs e)
        {
            if (Pane != null && Pane.TabCount > 1)
            {
                Pane.SelectNextTab(true);
            }
        }

        private void Varbs_PrevPage(object sender, EventArgs e)
        {
            if (Pane != null && Pane.TabCount > 1)
            {
                Pane.SelectPrevTab(true);
            }
        }

        /// <summary>
        /// Selects every SDockPane in the bay but not the bay itself, then closes this pane's
        /// designer action panel so it does not linger over the new multi-selection.
        /// </summary>
        private void Varbs_SelectAll(object sender, EventArgs e)
        {
            if (Pane != null)
            {
                QuadaVanBay bay = Pane.DockParentBay;
                if (bay != null && selectionService != null)
                {
                    List<Control> selectionList = new List<Control>();
                    foreach (Control c in bay.Controls)
                    {
                        if (c is SDockPane)
                        {
                            selectionList.Add(c as SDockPane);
                        }
                    }
                    selectionService.SetSelectedComponents(selectionList);
                    if (actionUiService != null)
                    {
                        actionUiService.HideUI(Pane);
                    }
                }
            }
        }

        /// <summary>
        /// Same as Varbs_SelectAll, except the bay is put first in the selection list along with
        /// all of its panes.
        /// </summary>
        internal void Varbs_SelectAll2(object sender, EventArgs e)
        {
            if (Pane != null)
            {
                QuadaVanBay bay = Pane.DockParentBay;
                if (bay != null && selectionService != null)
                {
                    List<Control> selectionList = new List<Control>();
                    selectionList.Add(bay);
                    foreach (Control c in bay.Controls)
                    {
                        if (c is SDockPane)
                        {
                            selectionList.Add(c as SDockPane);
                        }
                    }
                    selectionService.SetSelectedComponents(selectionList);
                    if (actionUiService != null)
                    {
                        actionUiService.HideUI(Pane);
                    }
                }
            }
        }

        private void Varbs_DockTop(object sender, EventArgs e)
        {
            CreateAndAddNewPane(SDockDirection.Top);
        }

        private void Varbs_DockLeft(object sender, EventArgs e)
        {
            CreateAndAddNewPane(SDockDirection.Left);
        }

        private void Varbs_DockRight(object sender, EventArgs e)
        {
            CreateAndAddNewPane(SDockDirection.Right);
        }

        private void Varbs_DockBottom(object sender, EventArgs e)
        {
            CreateAndAddNewPane(SDockDirection.Bottom);
        }

        /// <summary>
        /// Docks a new pane against the main pane inside one designer transaction. If the host
        /// returns no transaction, nothing is created. Disposing the transaction without a commit,
        /// for example after an exception, cancels it. The new pane is sized like the main pane,
        /// gets one tab page named by the host, and is added to the bay before the main pane
        /// computes the layout.
        /// </summary>
        private void CreateAndAddNewPane(SDockDirection dire)
        {
            SDockPane mainPane = Pane;
            if (mainPane != null && mainPane.DockParentBay != null)
            {
                DesignerTransaction transaction = host.CreateTransaction();
                if (transaction != null)
                {
                    using (transaction)
                    {
                        QuadaVanBay dockbay = mainPane.DockParentBay;
                        dockbay.ResetUnDockingItems();
                        changeService.OnComponentChanging(dockbay, null);
                        SDockPane newPane = host.CreateComponent(typeof(SDockPane)) as SDockPane;
                        newPane.Size = mainPane.Size;
                        newPane.InitalizeMainProperties(dockbay);
                        SDockTabPage tpage = host.CreateComponent(typeof(SDockTabPage)) as SDockTabPage;
                        tpage.Text = tpage.Name;
                        newPane.TabPages.Add(tpage);
                        // Records the side relative to the main pane. The removal handler reads
                        // this value to re-insert the pane when another pane is deleted.
                        newPane.DockDireWithMainPane = dire;
                        dockbay.Controls.Add(newPane);
                        mainPane.DockInsertPane(newPane, dire);
                        // Bounds are taken from the DockRect values computed by DockInsertPane,
                        // first for the main pane and then for the new one.
                        mainPane.Bounds = mainPane.DockRect;
                        newPane.Bounds = newPane.DockRect;
                        changeService.OnComponentChanged(dockbay, null, null, null);
                        transaction.Commit();
                        actionUiService.HideUI(mainPane);
                    }
                }
            }
        }

        /// <summary>
        /// Re-synchronizes selection glyphs, then repaints the adorner layer and each adorner in it
        /// so glyphs match the pane's current layout.
        /// </summary>
        public void Invalidate()
        {
            BehaviorService.SyncSelection();
            BehaviorService.Invalidate();

            BehaviorServiceAdornerCollection adorners = BehaviorService.Adorners;
            if (adorners != null)
            {
                foreach (Adorner item in adorners)
                {
                    item.Invalidate();
                }
            }
        }

        private void ChangeService_ComponentAdded(object sender, ComponentEventArgs e)
        {
        }

        private void ChangeService_ComponentRemoved(object sender, ComponentEventArgs e)
        {
        }

        private void ChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turning off default cursors during drag feedback lets the cursor set by the control stay
        /// visible.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            base.OnGiveFeedback(e);
        }

        /// <summary>
        /// Skips the designer's cursor update while the pane reports a splitter drag, so the
        /// splitter cursor is not replaced mid-drag.
        /// </summary>
        protected override void OnSetCursor()
        {
            if (Pane != null && Pane.IsMovingSpliter)
            {
                return;
            }

            base.OnSetCursor();
        }

        /// <summary>
        /// The point arrives in screen coordinates and is converted to pane coordinates. Returning
        /// true hands the mouse to the pane itself at design time, so visible tab buttons, the
        /// areas tested by HitTestForLButtonL and HitTestForLButtonR, and splitters respond to
        /// clicks. Anything else falls back to the base hit test.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            SDockPane pane = Pane;
            if (pane != null)
            {
                Point panePoint = pane.PointToClient(point);
                // Enumerating the pane yields its tab pages. Pages whose button is hidden are
                // skipped even if the point lies inside the button's bounds.
                foreach (SDockTabPage page in pane)
                {
                    if (page.Button.Visible)
                    {
                        if (page.Button.Bounds.Contains(panePoint))
                        {
                            return true;
                        }
                    }
                }

                if (pane.HitTestForLButtonL(panePoint))
                {
                    return true;
                }

                if (pane.HitTestForLButtonR(panePoint))
                {
                    return true;
                }

                // Splitters are only hit-tested when the parent is a bay with no undocking item. A
                // positive GetSplitType result counts as a hit, and the direction it returns
                // through the out parameter is not used here.
                if (pane.Parent is QuadaVanBay && !((QuadaVanBay)pane.Parent).HasUnDockingItem)
                {
                    SDockDirection dire_temp = SDockDirection.Top;
                    int i = pane.GetSplitType(panePoint, out dire_temp);
                    if (i > 0)
                    {
                        return true;
                    }
                }
            }

            return base.GetHitTest(point);
        }
    }
}
