/*
 * Keeps a docking layout in which every docked pane owns a rectangle (DockRect) of the docking
 * area, which is the client rectangle less the strips of hidden panes. Every layout change follows
 * one pattern: edit DockRects of panes in _docked, call RefreshLinks to find each pane's right and
 * bottom neighbours from shared edges, then ApplyBounds to copy DockRects onto the controls, all
 * inside BeginUpdate/EndUpdate so the bay repaints once. Panes move between three states through
 * DetachPane, HidePaneToCorner, UnHidePaneFromCorner, DockPaneToCorner and FloatPane: docked in
 * _docked, hidden on an edge in _hiding, and floating in an SDockForm listed in Panes.Forms.
 * Resizes remap every edge through MapLayout relative to the main pane, and ApplyConfig rebuilds
 * the whole layout from a saved config. Shared appearance settings are stored on the bay and
 * pushed to every pane, floating ones included.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
    /// <summary>
    /// The panes of a QuadaVanBay (docked and hidden ones, the main pane included), with the
    /// bay's floating windows.
    /// </summary>
    public sealed class SDockPaneCollection : List<SDockPane>
    {
        /// <summary>
        /// The bay that owns this collection; TopLeftPane is read from it.
        /// </summary>
        private QuadaVanBay _owner;
        /// <summary>
        /// Floating windows live here rather than in the list itself. A floated pane is removed
        /// from the bay's Controls, and so from this list, and the bay reaches it again through
        /// form.Pane.
        /// </summary>
        private List<SDockForm> _forms = new List<SDockForm>();

        internal SDockPaneCollection(QuadaVanBay owner)
        {
            _owner = owner;
        }

        public List<SDockForm> Forms
        {
            get { return _forms; }
        }

        public SDockPane TopLeftPane
        {
            get { return _owner.TopLeftPane; }
        }
    }

    /// <summary>
    /// The host of a docking layout. It holds the main pane and the panes docked around it, each
    /// taking a rectangle (DockRect) of the bay; hidden panes sit as strips of page buttons on
    /// the bay's edges, floating ones in SDockForms. The settings set on the bay go to all of its
    /// panes; its events go to the panes made after they are subscribed.
    /// </summary>
    [Designer(typeof(QuadaVanBayDesigner))]
    public class QuadaVanBay : SDockBase
    {
        /// <summary>
        /// When a dropped pane may merge into another without the dock help window.
        /// </summary>
        public enum MergeCondition
        {
            Always,
            Never
        }

        /// <summary>Smallest width or height a splitter or a resize leaves a docked pane.</summary>
        private const int MinPaneSize = 30;

        /// <summary>
        /// The pane that always stays in the bay: FloatPane refuses it, and ApplyConfig keeps and
        /// reuses it.
        /// </summary>
        private SDockPane _mainPane;
        private SDockPaneCollection _panes;
        /// <summary>
        /// Panes whose DockRect is part of the layout; RefreshLinks, ApplyBounds, MapLayout,
        /// MoveSplitter and PaneAt look only here. Code that moves a pane to _hiding takes it out
        /// of this list first.
        /// </summary>
        private List<SDockPane> _docked = new List<SDockPane>();
        /// <summary>
        /// Panes hidden on an edge, in the order they were hidden. That order decides which strip
        /// comes first along an edge in LayoutHidingPanes, and which pane HidingPaneTop returns.
        /// </summary>
        private List<SDockPane> _hiding = new List<SDockPane>();
        /// <summary>
        /// The docking area the DockRects were last fitted to; RelayoutArea maps from it to the
        /// current area.
        /// </summary>
        private Rectangle _lastArea;
        /// <summary>
        /// Nesting depth of BeginUpdate; only the EndUpdate that brings it back to 0 repaints.
        /// </summary>
        private int _updateDepth;
        /// <summary>
        /// Only whether it is null is read, through HasUnDockingItem.
        /// </summary>
        private object _unDockingItem;
        /// <summary>
        /// Dock help window, made by the first ShowDockHelp of a drag and disposed by
        /// ResetUnDockingItems.
        /// </summary>
        private SDockDummyForm _dummyForm;

        /// <summary>
        /// Largest share of the docking area's width or height that DockPaneToCorner gives a pane.
        /// With 0.33 and a 600-pixel-wide area, a left pane gets at most 198.
        /// </summary>
        private double _dockInsertMaxRate = 0.33;
        private int _dockSplitWidth = 3;
        private bool _allowRemoveFiller;
        private MergeCondition _canMergeWithoutHelper = MergeCondition.Always;
        private bool _useIWin32Window = true;

        private bool _useDockHelpWindow;
        private bool _useCloseButton;
        private Color _buttonColor1;
        private Color _buttonColor2;
        private Color _buttonColorShadow;
        private bool _buttonShowShadow;
        private LinearGradientMode _buttonGradientMode;
        private Padding _tabPadding;
        private int _tabTitleMaxWidth;
        private SDockDirection _tabAlignment;
        private Color _tabLineColor;
        private Color _tabActiveColor;
        private bool _useSinglePanelStyle;
        private bool _useToolTip;
        private bool _useBar;
        private bool _alwaysHoverAutoShow;
        private int _autoShowInterval;
        private string _textOnFloating;
        private string _textOnFixedPane;
        private string _textOnDocking;
        private string _textOnAutoShow;
        private string _textOnClose;
        private string _textOnCloseRightSide;
        private string _textOnCloseLeftSide;
        private string _textOnCloseAll;

        public QuadaVanBay()
        {
            _panes = new SDockPaneCollection(this);
            InitalizeMainProperties(null);
            // Controls.Add runs OnControlAdded, which puts the main pane in _panes and _docked.
            // Its DockRect is set first so that step keeps it rather than taking Bounds.
            _mainPane = new SDockPane();
            _mainPane.Name = "MainPane";
            _mainPane.IsMainPane = true;
            _mainPane.DockRect = ClientRectangle;
            Controls.Add(_mainPane);
            // The starting area the first resize maps from.
            _lastArea = DockArea;
        }

        protected override Size DefaultSize
        {
            get { return new Size(400, 300); }
        }

        #region panes

        [Browsable(false)]
        public SDockPane MainPane
        {
            get { return _mainPane; }
        }

        [Browsable(false)]
        public SDockPaneCollection Panes
        {
            get { return _panes; }
        }

        [Browsable(false)]
        public List<SDockForm> Forms
        {
            get { return _panes.Forms; }
        }

        /// <summary>
        /// The docked pane in the top left corner of the docking area.
        /// </summary>
        [Browsable(false)]
        public SDockPane TopLeftPane
        {
            get
            {
                // Only a pane whose top left corner is exactly the docking area's top left counts.
                // The first such pane in _docked order wins, and null comes back when none is
                // docked there.
                Rectangle area = DockArea;
                foreach (SDockPane pane in _docked)
                {
                    if (pane.DockRect.Location == area.Location)
                    {
                        return pane;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The first pane hidden on the top edge, or null.
        /// </summary>
        [Browsable(false)]
        public SDockPane HidingPaneTop
        {
            get
            {
                foreach (SDockPane pane in _hiding)
                {
                    if (pane.HideDirection == SDockDirection.Top)
                    {
                        return pane;
                    }
                }
                return null;
            }
        }

        private List<SDockPane> AllPanes
        {
            get
            {
                // A new list each time, so callers may remove panes while looping over it, as
                // ApplyConfig does through RemovePane. Floating panes are not in the collection
                // itself and are added from the forms.
                List<SDockPane> list = new List<SDockPane>(_panes);
                foreach (SDockForm form in _panes.Forms)
                {
                    if (form.Pane != null)
                    {
                        list.Add(form.Pane);
                    }
                }
                return list;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Every SDockPane that becomes a child of the bay is registered here, whether
            // DockPaneToCorner, AfterInsertPane or ApplyConfig adds it. The Contains checks make
            // adding the same pane twice harmless.
            base.OnControlAdded(e);
            SDockPane pane = e.Control as SDockPane;
            if (pane == null)
            {
                return;
            }
            if (pane.InitializedBy != this)
            {
                pane.InitalizeMainProperties(this);
            }
            if (!_panes.Contains(pane))
            {
                _panes.Add(pane);
            }
            // Hidden panes are children of the bay too but stay out of the layout.
            if (!_hiding.Contains(pane) && !_docked.Contains(pane))
            {
                // A pane added with no DockRect takes its current bounds, which RefreshLinks then
                // uses to find its neighbours.
                if (pane.DockRect.IsEmpty)
                {
                    pane.DockRect = pane.Bounds;
                }
                _docked.Add(pane);
                RefreshLinks();
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            // Only forgets the pane. The other panes keep their DockRects, so its area stays empty
            // unless the caller went through DetachPane first, as RemovePane does.
            base.OnControlRemoved(e);
            SDockPane pane = e.Control as SDockPane;
            if (pane != null)
            {
                _panes.Remove(pane);
                _docked.Remove(pane);
                _hiding.Remove(pane);
                RefreshLinks();
            }
        }

        #endregion

        #region layout

        /// <summary>
        /// The client area less the strips of the panes hidden on its edges.
        /// </summary>
        internal Rectangle DockArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                int l = 0, t = 0, rr = 0, b = 0;
                // Each edge loses the widest strip hidden on it, not the sum, because strips on
                // one edge lie end to end along it. A 400×300 client with left strips 24 and 20
                // wide and a top strip 22 high gives (24,22)-(400,300). Any direction other than
                // Left, Right or Top counts as Bottom.
                foreach (SDockPane pane in _hiding)
                {
                    int w = pane.HidingWidth;
                    switch (pane.HideDirection)
                    {
                        case SDockDirection.Left: l = Math.Max(l, w); break;
                        case SDockDirection.Right: rr = Math.Max(rr, w); break;
                        case SDockDirection.Top: t = Math.Max(t, w); break;
                        default: b = Math.Max(b, w); break;
                    }
                }
                return Rectangle.FromLTRB(r.Left + l, r.Top + t, r.Right - rr, r.Bottom - b);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RelayoutArea();
        }

        /// <summary>
        /// Fits the docked panes to a changed docking area and puts the hidden panes' strips on
        /// the edges.
        /// </summary>
        internal void RelayoutArea()
        {
            Rectangle area = DockArea;
            // A collapsed area, such as a 0×0 client, is skipped without touching _lastArea. The
            // next real size then maps from the last good area instead of scaling every pane to
            // nothing.
            if (area.Width <= 0 || area.Height <= 0)
            {
                return;
            }
            // An empty _lastArea, which ApplyConfig leaves when no pane is docked, means there is
            // nothing to map from.
            if (!_lastArea.IsEmpty && _lastArea != area)
            {
                MapLayout(_lastArea, area, null);
            }
            _lastArea = area;
            LayoutHidingPanes();
            ApplyBounds();
        }

        /// <summary>
        /// Moves every edge of the docked panes from the old area to the new one. Edges left of
        /// (above) the main pane move with the area's left (top) edge, those right of (below) it
        /// with the right (bottom) edge, and the main pane takes the change; when that would leave
        /// it too small, all edges are scaled instead. Shared edges stay shared.
        /// </summary>
        private void MapLayout(Rectangle oldArea, Rectangle newArea, SDockPane exclude)
        {
            // Edges are placed relative to the main pane. If it is not docked, the whole old area
            // stands in for it; then only edges on the area's own sides shift, and every inner
            // edge is scaled across the new area.
            Rectangle main = _docked.Contains(_mainPane) ? _mainPane.DockRect : oldArea;
            foreach (SDockPane pane in _docked)
            {
                // DockPaneToCorner passes the pane it is inserting, whose DockRect it replaces
                // right after.
                if (pane == exclude)
                {
                    continue;
                }
                Rectangle r = pane.DockRect;
                pane.DockRect = Rectangle.FromLTRB(
                    MapEdge(r.Left, oldArea.Left, oldArea.Right, newArea.Left, newArea.Right, main.Left, main.Right),
                    MapEdge(r.Top, oldArea.Top, oldArea.Bottom, newArea.Top, newArea.Bottom, main.Top, main.Bottom),
                    MapEdge(r.Right, oldArea.Left, oldArea.Right, newArea.Left, newArea.Right, main.Left, main.Right),
                    MapEdge(r.Bottom, oldArea.Top, oldArea.Bottom, newArea.Top, newArea.Bottom, main.Top, main.Bottom));
            }
        }

        private static int MapEdge(int v, int oA, int oB, int nA, int nB, int fA, int fB)
        {
            // nfA and nfB are where the main pane's edges land if it takes the whole change. With
            // an old area of 0..400, a new one of 0..500 and the main pane at 100..300, nfB is
            // 400. An edge at 50 stays at 50, one at 350 moves to 450, and one at 200 inside the
            // main pane moves to 100 + 100·300/200 = 250.
            int nfA = fA + (nA - oA);
            int nfB = fB + (nB - oB);
            // Fallback when the main pane has no size or would drop below MinPaneSize: every edge
            // is scaled across the area. Shrinking 0..400 to 0..100 with the main pane at 100..300
            // gives nfB 0, so an edge at 300 goes to 75.
            if (fB - fA <= 0 || nfB - nfA < MinPaneSize)
            {
                // An old area with no width would divide by zero, so every edge falls on the new
                // start.
                if (oB == oA)
                {
                    return nA;
                }
                return nA + (int)Math.Round((double)(v - oA) * (nB - nA) / (oB - oA));
            }
            // The result depends only on the coordinate, so panes that share an edge still share
            // it afterwards. An edge on fA maps to nfA, the same as the main pane's own edge.
            if (v <= fA)
            {
                return v + (nA - oA);
            }
            if (v >= fB)
            {
                return v + (nB - oB);
            }
            return nfA + (int)Math.Round((double)(v - fA) * (nfB - nfA) / (fB - fA));
        }

        private void ApplyBounds()
        {
            // DockRect is what the layout code edits, and Bounds only follows it here. Any change
            // to DockRects shows only after this method, or RelayoutArea, runs.
            foreach (SDockPane pane in _docked)
            {
                if (pane.Bounds != pane.DockRect)
                {
                    pane.Bounds = pane.DockRect;
                }
            }
        }

        /// <summary>
        /// Finds each docked pane's neighbours across its right and bottom splitters.
        /// </summary>
        private void RefreshLinks()
        {
            // Compares every pair of docked panes. A right neighbour starts exactly at a's right
            // edge and overlaps a vertically by at least one pixel. Pane a at (0,0)-(100,200) and
            // pane b at (100,50)-(300,300) make b a's right neighbour. When several qualify, the
            // first in _docked order is kept.
            foreach (SDockPane a in _docked)
            {
                SDockPane right = null, bottom = null;
                Rectangle ra = a.DockRect;
                foreach (SDockPane b in _docked)
                {
                    Rectangle rb = b.DockRect;
                    if (b == a)
                    {
                        continue;
                    }
                    if (right == null && rb.Left == ra.Right && rb.Top < ra.Bottom && rb.Bottom > ra.Top)
                    {
                        right = b;
                    }
                    if (bottom == null && rb.Top == ra.Bottom && rb.Left < ra.Right && rb.Right > ra.Left)
                    {
                        bottom = b;
                    }
                }
                a.DockPaneRight = right;
                a.DockPaneBottom = bottom;
            }
        }

        /// <summary>
        /// Called by SDockPane.DockInsertPane once both rectangles are set.
        /// </summary>
        internal void AfterInsertPane(SDockPane root, SDockPane pane, SDockDirection dire)
        {
            // Controls.Add registers the pane in _docked through OnControlAdded, so the Contains
            // check below covers a pane that was already a child.
            if (pane.Parent != this)
            {
                Controls.Add(pane);
            }
            if (!_docked.Contains(pane))
            {
                _docked.Add(pane);
            }
            RefreshLinks();
            // Only these two panes' DockRects are copied to their bounds; other panes are not
            // touched here.
            root.Bounds = root.DockRect;
            pane.Bounds = pane.DockRect;
            root.DoUpdate();
            pane.DoUpdate();
            // Raised after both panes have been updated; the handler field stays null when nobody
            // subscribed.
            if (e_afterDockedPane != null)
            {
                e_afterDockedPane(this, new ChangedPaneCompositionEventArgs(pane, root, dire));
            }
        }

        /// <summary>
        /// Moves the splitter on side dire (Right or Bottom) of pane by delta pixels, with every
        /// pane edge on the same line; no pane gets smaller than MinPaneSize.
        /// </summary>
        internal void MoveSplitter(SDockPane pane, SDockDirection dire, int delta)
        {
            // Right moves a vertical splitter along x; any other direction is handled as Bottom.
            bool h = dire == SDockDirection.Right;
            int line = h ? pane.DockRect.Right : pane.DockRect.Bottom;
            foreach (SDockPane p in _docked)
            {
                Rectangle r = p.DockRect;
                int size = h ? r.Width : r.Height;
                // Delta is clamped over every pane with an edge on the line, not only those
                // touching pane. Panes ending on the line may not shrink below MinPaneSize, and
                // neither may panes starting on it. With the line at 200, a pane at 0..200 and one
                // at 200..240, a delta of +30 becomes min(30, 40−30) = 10, and a delta of −190
                // becomes max(−190, 30−200) = −170.
                if ((h ? r.Right : r.Bottom) == line)
                {
                    delta = Math.Max(delta, MinPaneSize - size);
                }
                if ((h ? r.Left : r.Top) == line)
                {
                    delta = Math.Min(delta, size - MinPaneSize);
                }
            }
            // Nothing moves when clamping leaves no room, for example when a pane is already
            // MinPaneSize wide.
            if (delta == 0)
            {
                return;
            }
            // Every edge on the line moves by the same delta, so panes that were neighbours still
            // are, and RefreshLinks is not needed.
            foreach (SDockPane p in _docked)
            {
                Rectangle r = p.DockRect;
                int l = r.Left, t = r.Top, rr = r.Right, b = r.Bottom;
                if (h)
                {
                    if (rr == line) rr += delta;
                    if (l == line) l += delta;
                }
                else
                {
                    if (b == line) b += delta;
                    if (t == line) t += delta;
                }
                p.DockRect = Rectangle.FromLTRB(l, t, rr, b);
            }
            ApplyBounds();
        }

        /// <summary>
        /// Takes a docked pane out of the layout; the panes beside it on one side, which together
        /// cover that side exactly, grow over its area (first those on its root's side).
        /// </summary>
        private void RemoveFromLayout(SDockPane pane)
        {
            // A pane that is not docked is left alone.
            if (!_docked.Remove(pane))
            {
                return;
            }
            Rectangle r = pane.DockRect;
            // Sides are tried starting opposite DockRootDirection. A pane put in with
            // DockPaneToCorner(Left) has Left there, so the panes to its right grow over it first.
            // A repeat of that side later in the order fails the same way, and if no side fits,
            // the area stays empty.
            SDockDirection first = Opposite(pane.DockRootDirection);
            SDockDirection[] order = new SDockDirection[] { first, SDockDirection.Right, SDockDirection.Bottom, SDockDirection.Left, SDockDirection.Top };
            foreach (SDockDirection side in order)
            {
                if (FillFrom(side, r))
                {
                    break;
                }
            }
            // Panes rooted on the removed pane take its root, so no DockRoot points at a pane
            // outside the layout.
            foreach (SDockPane p in _docked)
            {
                if (p.DockRoot == pane)
                {
                    p.DockRoot = pane.DockRoot;
                }
            }
            RefreshLinks();
            ApplyBounds();
        }

        private static SDockDirection Opposite(SDockDirection dire)
        {
            switch (dire)
            {
                case SDockDirection.Left: return SDockDirection.Right;
                case SDockDirection.Right: return SDockDirection.Left;
                case SDockDirection.Top: return SDockDirection.Bottom;
                default: return SDockDirection.Top;
            }
        }

        private bool FillFrom(SDockDirection side, Rectangle r)
        {
            // h is true for Left and Right, where the neighbours stack vertically along the side.
            bool h = side == SDockDirection.Left || side == SDockDirection.Right;
            List<SDockPane> list = new List<SDockPane>();
            foreach (SDockPane p in _docked)
            {
                Rectangle q = p.DockRect;
                bool touches;
                switch (side)
                {
                    case SDockDirection.Right: touches = q.Left == r.Right; break;
                    case SDockDirection.Left: touches = q.Right == r.Left; break;
                    case SDockDirection.Bottom: touches = q.Top == r.Bottom; break;
                    default: touches = q.Bottom == r.Top; break;
                }
                // Only panes that lie wholly within the removed rectangle's span along that side
                // count.
                if (touches && (h ? (q.Top >= r.Top && q.Bottom <= r.Bottom) : (q.Left >= r.Left && q.Right <= r.Right)))
                {
                    list.Add(p);
                }
            }
            int covered = 0;
            foreach (SDockPane p in list)
            {
                covered += h ? p.DockRect.Height : p.DockRect.Width;
            }
            // Their lengths must add up to the side exactly. Removing a pane 200 high whose right
            // neighbours run 0..120 and 120..200 lets both stretch left. If one of them ran 0..250
            // instead, it is left out, the sum falls short, and the next side is tried.
            if (list.Count == 0 || covered != (h ? r.Height : r.Width))
            {
                return false;
            }
            // Each pane keeps its far edge and moves its near edge to the removed rectangle's far
            // side.
            foreach (SDockPane p in list)
            {
                Rectangle q = p.DockRect;
                switch (side)
                {
                    case SDockDirection.Right: p.DockRect = Rectangle.FromLTRB(r.Left, q.Top, q.Right, q.Bottom); break;
                    case SDockDirection.Left: p.DockRect = Rectangle.FromLTRB(q.Left, q.Top, r.Right, q.Bottom); break;
                    case SDockDirection.Bottom: p.DockRect = Rectangle.FromLTRB(q.Left, r.Top, q.Right, q.Bottom); break;
                    default: p.DockRect = Rectangle.FromLTRB(q.Left, q.Top, q.Right, r.Bottom); break;
                }
            }
            return true;
        }

        /// <summary>
        /// Docks a pane along a whole side of the docking area; the other panes make room.
        /// </summary>
        public void DockPaneToCorner(SDockPane pane, SDockDirection dire)
        {
            // This call and the matching EndUpdate bracket the whole change so the bay repaints
            // once.
            BeginUpdate();
            if (pane.Parent != this)
            {
                Controls.Add(pane);
            }
            // Controls.Add just above puts a new child into _docked with its old bounds. It is
            // taken out here so it is added only once, after its slice is known.
            _docked.Remove(pane);
            Rectangle area = DockArea;
            bool h = dire == SDockDirection.Left || dire == SDockDirection.Right;
            // HideLastSize, set when the pane was hidden, wins over its current size. A size of 0
            // or one above the cap becomes the cap: with a 600-wide area and a rate of 0.33, both
            // 250 and 0 give 198, because the cast truncates.
            Size last = pane.HideLastSize.IsEmpty ? pane.Size : pane.HideLastSize;
            int size = h ? last.Width : last.Height;
            int max = (int)((h ? area.Width : area.Height) * _dockInsertMaxRate);
            if (size <= 0 || size > max)
            {
                size = max;
            }
            Rectangle rest, slice;
            switch (dire)
            {
                case SDockDirection.Left:
                    slice = new Rectangle(area.Left, area.Top, size, area.Height);
                    rest = Rectangle.FromLTRB(area.Left + size, area.Top, area.Right, area.Bottom);
                    break;
                case SDockDirection.Right:
                    slice = Rectangle.FromLTRB(area.Right - size, area.Top, area.Right, area.Bottom);
                    rest = Rectangle.FromLTRB(area.Left, area.Top, area.Right - size, area.Bottom);
                    break;
                case SDockDirection.Top:
                    slice = new Rectangle(area.Left, area.Top, area.Width, size);
                    rest = Rectangle.FromLTRB(area.Left, area.Top + size, area.Right, area.Bottom);
                    break;
                default:
                    slice = Rectangle.FromLTRB(area.Left, area.Bottom - size, area.Right, area.Bottom);
                    rest = Rectangle.FromLTRB(area.Left, area.Top, area.Right, area.Bottom - size);
                    break;
            }
            // The other panes are squeezed into what is left by MapLayout's rule. Docking left
            // with 150 shifts the edges left of the main pane right by 150, and the main pane
            // narrows by 150, unless that would leave it under MinPaneSize.
            MapLayout(area, rest, pane);
            pane.DockRect = slice;
            // A corner pane has no root. Its direction is kept so RemoveFromLayout later fills its
            // area from the opposite side.
            pane.DockRoot = null;
            pane.DockRootDirection = dire;
            // Cleared so a later docking uses the pane's real size.
            pane.HideLastSize = Size.Empty;
            _docked.Add(pane);
            RefreshLinks();
            ApplyBounds();
            EndUpdate(true, Rectangle.Empty);
            // Raised after the update has ended, with no root pane.
            if (e_afterDockedPane != null)
            {
                e_afterDockedPane(this, new ChangedPaneCompositionEventArgs(pane, null, dire));
            }
        }

        #endregion

        #region hide, float, remove

        /// <summary>
        /// Hides a docked pane to the edge of the bay it lies on: its area goes to its neighbours
        /// and its pages become buttons in a strip on that edge.
        /// </summary>
        public void HidePaneToCorner(SDockPane pane)
        {
            // Panes that may not hide, are already in a hide status, or are not docked (floating
            // or outside the layout) are left as they are.
            if (!pane.CanHide || pane.HideStatus != SDockHideStatus.None || !_docked.Contains(pane))
            {
                return;
            }
            BeginUpdate();
            // Worked out before RemoveFromLayout, while the pane's DockRect still lies on the
            // edge.
            SDockDirection dire = SideOf(pane);
            // Kept for auto-show in GetAutoShowBounds and for docking the pane again in
            // DockPaneToCorner.
            pane.HideLastSize = pane.Size;
            RemoveFromLayout(pane);
            _hiding.Add(pane);
            pane.SetHideStatus(SDockHideStatus.Hiding, dire);
            // With the pane in _hiding, DockArea shrinks by its strip. Because _lastArea is still
            // the old area, MapLayout pulls the docked panes in to make room before the strip is
            // placed.
            RelayoutArea();
            EndUpdate(true, Rectangle.Empty);
        }

        /// <summary>
        /// Docks a hidden pane again, along the edge it was hidden on.
        /// </summary>
        public void UnHidePaneFromCorner(SDockPane pane)
        {
            if (!_hiding.Contains(pane))
            {
                return;
            }
            BeginUpdate();
            // DockPaneToCorner's own BeginUpdate/EndUpdate pair only raises and lowers the depth,
            // so the EndUpdate below repaints once.
            pane.StopAutoShow();
            SDockDirection dire = pane.HideDirection;
            _hiding.Remove(pane);
            // Losing the strip widens DockArea. RelayoutArea stretches the docked panes over it,
            // then DockPaneToCorner cuts the pane's slice out of the wider area using
            // HideLastSize.
            pane.SetHideStatus(SDockHideStatus.None);
            RelayoutArea();
            DockPaneToCorner(pane, dire);
            EndUpdate(true, Rectangle.Empty);
        }

        /// <summary>
        /// The edge of the docking area a pane lies on; its root's direction first.
        /// </summary>
        private SDockDirection SideOf(SDockPane pane)
        {
            Rectangle area = DockArea;
            Rectangle r = pane.DockRect;
            // DockRootDirection comes first, so a corner pane that touches three edges goes to the
            // edge it was docked along. A pane touching no edge falls back to that direction as
            // well.
            SDockDirection[] order = new SDockDirection[] { pane.DockRootDirection, SDockDirection.Left, SDockDirection.Right, SDockDirection.Bottom, SDockDirection.Top };
            foreach (SDockDirection d in order)
            {
                if ((d == SDockDirection.Left && r.Left == area.Left) || (d == SDockDirection.Right && r.Right == area.Right)
                    || (d == SDockDirection.Top && r.Top == area.Top) || (d == SDockDirection.Bottom && r.Bottom == area.Bottom))
                {
                    return d;
                }
            }
            return pane.DockRootDirection;
        }

        /// <summary>
        /// Gives each hidden pane its strip: the margins that DockArea leaves on the edges are
        /// shared among the panes hidden there, one after another, the last one taking the rest,
        /// so that the strips and the docked panes together cover the bay (as a saved layout's
        /// check expects). The left and right margins run the whole height.
        /// </summary>
        private void LayoutHidingPanes()
        {
            Rectangle client = ClientRectangle;
            Rectangle area = DockArea;
            Rectangle[] bands = new Rectangle[4];
            // The left and right bands run the full client height; the top and bottom bands sit
            // between them.
            bands[(int)SDockDirection.Left] = Rectangle.FromLTRB(client.Left, client.Top, area.Left, client.Bottom);
            bands[(int)SDockDirection.Right] = Rectangle.FromLTRB(area.Right, client.Top, client.Right, client.Bottom);
            bands[(int)SDockDirection.Top] = Rectangle.FromLTRB(area.Left, client.Top, area.Right, area.Top);
            bands[(int)SDockDirection.Bottom] = Rectangle.FromLTRB(area.Left, area.Bottom, area.Right, client.Bottom);
            for (int i = 0; i < _hiding.Count; i++)
            {
                SDockPane pane = _hiding[i];
                SDockDirection side = pane.HideDirection;
                bool vertical = side == SDockDirection.Left || side == SDockDirection.Right;
                Rectangle band = bands[(int)side];
                // A pane counts as last when no later pane in _hiding shares its side.
                bool last = true;
                for (int j = i + 1; j < _hiding.Count; j++)
                {
                    last &= _hiding[j].HideDirection != side;
                }
                // A strip is as long as its pages' button titles together, capped at the band. A
                // left band of 24×300 with two panes whose titles measure 120 and 90 gives the
                // first pane (0,0,24,120) and the second, being last, 24×180 below it.
                int len = 0;
                using (Graphics g = CreateGraphics())
                {
                    foreach (SDockTabPage page in pane.TabPages)
                    {
                        len += page.Button.GetTitleLength(g);
                    }
                }
                len = Math.Min(len, vertical ? band.Height : band.Width);
                Rectangle strip = band;
                if (vertical)
                {
                    strip.Height = last ? band.Height : len;
                    bands[(int)side] = Rectangle.FromLTRB(band.Left, band.Top + strip.Height, band.Right, band.Bottom);
                }
                else
                {
                    strip.Width = last ? band.Width : len;
                    bands[(int)side] = Rectangle.FromLTRB(band.Left + strip.Width, band.Top, band.Right, band.Bottom);
                }
                // Recorded for every hidden pane, so GetAutoShowBounds sees the current strip.
                // Only panes in Hiding status are moved into it; others keep their bounds.
                pane.LastHidingBound = strip;
                if (pane.HideStatus == SDockHideStatus.Hiding)
                {
                    pane.Bounds = strip;
                    pane.CalcMainRect();
                }
            }
        }

        /// <summary>
        /// The bounds of an auto-showing pane: its strip and, beside it, its last docked width
        /// (height) along the whole edge of the docking area.
        /// </summary>
        internal Rectangle GetAutoShowBounds(SDockPane pane)
        {
            Rectangle area = DockArea;
            Rectangle strip = pane.LastHidingBound;
            bool h = pane.HideDirection == SDockDirection.Left || pane.HideDirection == SDockDirection.Right;
            // Uses the width or height the pane had before hiding. Outside 1 to area−MinPaneSize
            // it falls back to a third of that limit, but at least MinPaneSize. A left strip
            // starting at x 0, an area starting at x 24 and 576 wide, and a HideLastSize.Width of
            // 200 give (0, area.Top)-(224, area.Bottom). With 0 instead, size is max(546/3, 30) =
            // 182.
            int size = h ? pane.HideLastSize.Width : pane.HideLastSize.Height;
            int max = (h ? area.Width : area.Height) - MinPaneSize;
            if (size <= 0 || size > max)
            {
                size = Math.Max(max / 3, MinPaneSize);
            }
            switch (pane.HideDirection)
            {
                case SDockDirection.Left: return Rectangle.FromLTRB(strip.Left, area.Top, area.Left + size, area.Bottom);
                case SDockDirection.Right: return Rectangle.FromLTRB(area.Right - size, area.Top, strip.Right, area.Bottom);
                case SDockDirection.Top: return Rectangle.FromLTRB(area.Left, strip.Top, area.Right, area.Top + size);
                default: return Rectangle.FromLTRB(area.Left, area.Bottom - size, area.Right, strip.Bottom);
            }
        }

        /// <summary>
        /// Takes a pane out of wherever it is (docked, hidden or floating) and leaves it a child
        /// of the bay, outside the layout.
        /// </summary>
        internal void DetachPane(SDockPane pane)
        {
            // The checks go docked, then hidden, then floating; a pane that is none of these is
            // left as it is.
            if (_docked.Contains(pane))
            {
                RemoveFromLayout(pane);
            }
            else if (_hiding.Contains(pane))
            {
                pane.StopAutoShow();
                // Removing the strip gives the room back to DockArea, and RelayoutArea stretches
                // the docked panes over it.
                _hiding.Remove(pane);
                pane.SetHideStatus(SDockHideStatus.None);
                RelayoutArea();
            }
            else if (pane.Parent is SDockForm)
            {
                SDockForm form = (SDockForm)pane.Parent;
                form.ReleasePane();
                Forms.Remove(form);
                // Close is skipped when the form is already closing, so it is not closed twice.
                if (!form.IsClosing)
                {
                    form.Close();
                }
            }
        }

        /// <summary>
        /// Takes a pane out of the bay, as closing it does.
        /// </summary>
        internal void RemovePane(SDockPane pane)
        {
            DetachPane(pane);
            // Controls.Remove runs OnControlRemoved, which drops the pane from Panes. A pane whose
            // parent is no longer the bay stays where it is.
            if (pane.Parent == this)
            {
                Controls.Remove(pane);
            }
        }

        /// <summary>
        /// Floats a pane in a new SDockForm at a screen location.
        /// </summary>
        internal SDockForm FloatPane(SDockPane pane, Point location)
        {
            // The main pane never floats; null comes back.
            if (pane.IsMainPane)
            {
                return null;
            }
            BeginUpdate();
            DetachPane(pane);
            // A docked or hidden pane is still the bay's child after DetachPane. Removing it also
            // drops it from Panes, so from here on only the form in Forms leads to it.
            if (pane.Parent != null)
            {
                pane.Parent.Controls.Remove(pane);
            }
            SDockForm form = new SDockForm(this, pane);
            form.Location = location;
            Forms.Add(form);
            Form owner = FindForm();
            // Shown with the bay's form as owner, the floating window stays above that form and is
            // minimized with it.
            if (_useIWin32Window && owner != null)
            {
                form.Show(owner);
            }
            else
            {
                form.Show();
            }
            pane.DoUpdate();
            EndUpdate(true, Rectangle.Empty);
            return form;
        }

        #endregion

        #region restoring a layout

        /// <summary>
        /// Lays the bay out as a read QuadaVanBayConfig says, with its settings and the pages the
        /// bay has now: each saved page is the instance given with SDockTabPageInfo.SetInstance,
        /// or the page with the saved keyword, or whose first control has the saved type and
        /// name. Every pane but
        /// the main one is made anew; the old ones end in the config's TrashPanes, and the pages
        /// that the layout does not name stay in its TrashAllTabPages. A layout with an error is
        /// not applied.
        /// </summary>
        public bool ApplyConfig(QuadaVanBayConfig config)
        {
            // Nothing changes when the config is missing, has an error, or has no main pane; false
            // comes back.
            if (config == null || config.HasError || config.MainPane == null)
            {
                return false;
            }
            BeginUpdate();
            foreach (SDockPane pane in AllPanes)
            {
                foreach (SDockTabPage page in pane.TabPages)
                {
                    pane.Remove(page);
                    config.TrashAllTabPages.Add(page);
                }
                // Only the main pane survives; the other panes are taken out and kept in
                // TrashPanes.
                if (!pane.IsMainPane)
                {
                    RemovePane(pane);
                    config.TrashPanes.Add(pane);
                }
            }
            // The saved settings are the bay's; they reach its panes from it.
            InitalizeMainProperties(config);
            // Saved rectangles are scaled to the current client size on each axis. If the saved
            // client was 800 wide and the current one is 400, an edge at 300 goes to 150.
            Rectangle saved = config.ClientRectangle;
            Rectangle client = ClientRectangle;
            Dictionary<int, SDockPane> byIndex = new Dictionary<int, SDockPane>();
            Dictionary<SDockPane, SDockPaneConfig> made = new Dictionary<SDockPane, SDockPaneConfig>();
            foreach (SDockPaneConfig pc in config.AllPanes)
            {
                // The saved main pane reuses the bay's main pane, which is already a child; every
                // other pane is new.
                SDockPane pane = pc == config.MainPane ? _mainPane : new SDockPane();
                Rectangle r = pc.DockRect;
                pane.DockRect = Rectangle.FromLTRB(Scale(r.Left, saved.Width, client.Width), Scale(r.Top, saved.Height, client.Height),
                    Scale(r.Right, saved.Width, client.Width), Scale(r.Bottom, saved.Height, client.Height));
                // DockRect is set before Controls.Add so OnControlAdded keeps it. Floating panes
                // are not added here, because FloatPane gives them their form below.
                if (pane != _mainPane && pc.PaneLocation != SDockPaneLocation.InForm)
                {
                    Controls.Add(pane);
                }
                pane.IsFixedPane = pc.IsFixedPane;
                List<SDockTabPageInfo> infos = new List<SDockTabPageInfo>(pc.PageList);
                infos.Sort(new SDockTabPageInfo());
                foreach (SDockTabPageInfo info in infos)
                {
                    // An instance set with SetInstance comes first; otherwise a match is looked
                    // for among the pages stripped above.
                    SDockTabPage page = pc.GetPage(info);
                    if (page == null)
                    {
                        page = FindPage(config.TrashAllTabPages, info);
                    }
                    if (page != null)
                    {
                        // Taken out of the trash so no page is placed twice, and so the trash ends
                        // with only the pages the layout does not name.
                        config.TrashAllTabPages.Remove(page);
                        pane.TabPages.Add(page);
                    }
                }
                // A saved selection beyond the pages found is ignored.
                if (pc.SelectedIndex >= 0 && pc.SelectedIndex < pane.TabCount)
                {
                    pane.SelectedIndex = pc.SelectedIndex;
                }
                if (pc.PaneLocation == SDockPaneLocation.InForm)
                {
                    // The form is built around the scaled size. Floating panes skip the indexing
                    // below, so a pane saved with one of them as its root gets a null DockRoot.
                    pane.Size = pane.DockRect.Size;
                    FloatPane(pane, PointToScreen(pc.FormLocation));
                    continue;
                }
                if (pc.PaneLocation == SDockPaneLocation.Hiding)
                {
                    // OnControlAdded put the pane in _docked; here it moves to _hiding with its
                    // saved direction and size.
                    _docked.Remove(pane);
                    _hiding.Add(pane);
                    pane.HideLastSize = pc.LastHideSize;
                    pane.SetHideStatus(SDockHideStatus.Hiding, pc.HideDirection);
                }
                // Keyed by saved ID; a later pane with the same ID replaces an earlier one.
                byIndex[pc.ID] = pane;
                made[pane] = pc;
            }
            // Roots are resolved in a second pass because a root may come after its child in the
            // saved order. An unknown RootIndex leaves DockRoot null.
            foreach (KeyValuePair<SDockPane, SDockPaneConfig> pair in made)
            {
                SDockPane root;
                byIndex.TryGetValue(pair.Value.RootIndex, out root);
                pair.Key.DockRoot = root;
                pair.Key.DockRootDirection = pair.Value.RootDirection;
                pair.Key.DockPaneLastDirection = pair.Value.LastChildDirection;
            }
            // The saved rectangles are fitted to the docking area the hidden strips leave here.
            Rectangle docked = Rectangle.Empty;
            // _lastArea becomes the union of the docked rectangles, so RelayoutArea maps them into
            // the current DockArea. A layout spanning 0..400 with a 24-wide left strip is fitted
            // to 24..400. With no docked pane the union stays empty and nothing is mapped.
            foreach (SDockPane pane in _docked)
            {
                docked = docked.IsEmpty ? pane.DockRect : Rectangle.Union(docked, pane.DockRect);
            }
            _lastArea = docked;
            RefreshLinks();
            RelayoutArea();
            EndUpdate(true, Rectangle.Empty);
            return true;
        }

        private static int Scale(int v, int from, int to)
        {
            // A saved size of 0 leaves the value unscaled.
            return from == 0 ? v : (int)Math.Round((double)v * to / from);
        }

        private static SDockTabPage FindPage(List<SDockTabPage> pages, SDockTabPageInfo info)
        {
            foreach (SDockTabPage page in pages)
            {
                // Keyword infos match by keyword only. Other infos match on the first control's
                // name and full type name, and unknown ones never match. The first match in list
                // order wins.
                if (info.IsKeyWord)
                {
                    if (info.Keyword == page.Keyword)
                    {
                        return page;
                    }
                }
                else if (!info.IsUnknown && page.Controls.Count > 0 && page.Controls[0].Name == info.ObjectName
                    && page.Controls[0].GetType().FullName == info.TypeFullName)
                {
                    return page;
                }
            }
            return null;
        }

        #endregion

        #region dragging

        [Browsable(false)]
        public bool HasUnDockingItem
        {
            get { return _unDockingItem != null; }
        }

        internal void BeginUnDocking(object item, SDockPane from)
        {
            // Only the item is kept.
            _unDockingItem = item;
        }

        /// <summary>
        /// Forgets the item being dragged and hides the dock help window.
        /// </summary>
        public void ResetUnDockingItems()
        {
            _unDockingItem = null;
            if (_dummyForm != null)
            {
                // The next ShowDockHelp then creates a new help window.
                _dummyForm.Dispose();
                _dummyForm = null;
            }
        }

        internal void ShowDockHelp(Rectangle screenRect, SDockDummyForm.TextType type)
        {
            if (_dummyForm == null)
            {
                // Made once per drag, with its drag events routed to the panes below it, and shown
                // owned by the bay's form at OpacityDockHelpWindow. Later calls only move it and
                // change its text.
                _dummyForm = new SDockDummyForm(this, Name, ForeColor, BackColor);
                _dummyForm.DragOver += new DragEventHandler(DummyForm_DragOver);
                _dummyForm.DragDrop += new DragEventHandler(DummyForm_DragDrop);
                _dummyForm.Show(FindForm(), OpacityDockHelpWindow);
            }
            _dummyForm.SetBoundsAndText(screenRect, type);
        }

        /// <summary>
        /// The help window lies over the pane it points at, so the drag goes on over it: it is
        /// handed to the docked pane under the cursor.
        /// </summary>
        private SDockPane PaneAt(int x, int y)
        {
            foreach (SDockPane pane in _docked)
            {
                // DragEventArgs gives screen coordinates, so each pane's bounds are turned into
                // screen ones. Only docked panes are searched, and the first one containing the
                // point gets the drag.
                if (RectangleToScreen(pane.Bounds).Contains(x, y))
                {
                    return pane;
                }
            }
            return null;
        }

        private void DummyForm_DragOver(object sender, DragEventArgs e)
        {
            SDockPane pane = PaneAt(e.X, e.Y);
            if (pane != null)
            {
                pane.DragOverPane(e);
            }
        }

        private void DummyForm_DragDrop(object sender, DragEventArgs e)
        {
            SDockPane pane = PaneAt(e.X, e.Y);
            if (pane != null)
            {
                pane.DragDropPane(e);
            }
        }

        #endregion

        #region update

        public override void BeginUpdate()
        {
            // Every call must be matched by one EndUpdate. Otherwise the depth never returns to 0,
            // EndUpdate never repaints, and the layout stays suspended.
            _updateDepth++;
            SuspendLayout();
        }

        public override void EndUpdate()
        {
            EndUpdate(true, Rectangle.Empty);
        }

        /// <summary>
        /// Ends one BeginUpdate; the outermost one repaints the whole bay when all is true, else
        /// only rect.
        /// </summary>
        public void EndUpdate(bool all, Rectangle rect)
        {
            // Extra EndUpdate calls at depth 0 do not push the depth negative. ResumeLayout(false)
            // skips an immediate layout pass.
            if (_updateDepth > 0)
            {
                _updateDepth--;
                ResumeLayout(false);
            }
            // Only the outermost call repaints; with all false and an empty rect, nothing is
            // repainted.
            if (_updateDepth == 0)
            {
                if (all)
                {
                    Invalidate(true);
                }
                else if (!rect.IsEmpty)
                {
                    Invalidate(rect, true);
                }
            }
        }

        [Browsable(false)]
        public override int UpdateDepth
        {
            get { return _updateDepth; }
        }

        #endregion

        #region bay settings

        [DefaultValue(.33), Category("SDBehaviorOther"), Description("DockInsertMaxRate")]
        public double DockInsertMaxRate
        {
            get { return _dockInsertMaxRate; }
            // Not range-checked; DockPaneToCorner multiplies the area by it directly.
            set { _dockInsertMaxRate = value; }
        }

        [DefaultValue(3), Category("SDFaceOther"), Description("DockSplitWidth")]
        public int DockSplitWidth
        {
            get { return _dockSplitWidth; }
            set
            {
                // Panes are refreshed with DoUpdate rather than given the value.
                _dockSplitWidth = value;
                foreach (SDockPane pane in AllPanes)
                {
                    pane.DoUpdate();
                }
            }
        }

        [DefaultValue(false), Category("SDBehaviorOther"), Description("AllowRemoveFiller")]
        public bool AllowRemoveFiller
        {
            get { return _allowRemoveFiller; }
            set { _allowRemoveFiller = value; }
        }

        [DefaultValue(MergeCondition.Always), Category("SDBehaviorDock"), Description("CanMergeWithoutHelper")]
        public MergeCondition CanMergeWithoutHelper
        {
            get { return _canMergeWithoutHelper; }
            set { _canMergeWithoutHelper = value; }
        }

        /// <summary>
        /// Whether floating SDockForms are owned by the bay's form.
        /// </summary>
        [DefaultValue(true), Category("SDBehaviorDock"), Description("UseIWin32Window")]
        public bool UseIWin32Window
        {
            // Read by FloatPane each time it shows a form; forms already shown keep their owner.
            get { return _useIWin32Window; }
            set { _useIWin32Window = value; }
        }

        #endregion

        #region shared settings, handed on to every pane

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            // Each shared setting stores the value and hands it to every pane in AllPanes,
            // floating ones included. Panes added later go through InitalizeMainProperties(this)
            // in OnControlAdded instead.
            set
            {
                base.ForeColor = value;
                foreach (SDockPane pane in AllPanes) pane.ForeColor = value;
            }
        }

        public override Color ForeColor2
        {
            // ForeColor2, BarColor and UseGradientBar keep their values in the base's fields, and
            // OpacityDockHelpWindow keeps its value in the base property, rather than in fields of
            // this class.
            get { return b_ForeColor2; }
            set
            {
                b_ForeColor2 = value;
                foreach (SDockPane pane in AllPanes) pane.ForeColor2 = value;
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                foreach (SDockPane pane in AllPanes) pane.BackColor = value;
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                foreach (SDockPane pane in AllPanes) pane.Font = value;
            }
        }

        public override bool UseDockHelpWindow
        {
            get { return _useDockHelpWindow; }
            set
            {
                _useDockHelpWindow = value;
                foreach (SDockPane pane in AllPanes) pane.UseDockHelpWindow = value;
            }
        }

        public override double OpacityDockHelpWindow
        {
            get { return base.OpacityDockHelpWindow; }
            set
            {
                // ShowDockHelp also reads this value for the help window.
                base.OpacityDockHelpWindow = value;
                foreach (SDockPane pane in AllPanes) pane.OpacityDockHelpWindow = value;
            }
        }

        public override bool UseCloseButton
        {
            get { return _useCloseButton; }
            set
            {
                _useCloseButton = value;
                foreach (SDockPane pane in AllPanes) pane.UseCloseButton = value;
            }
        }

        public override Color ButtonColor1
        {
            get { return _buttonColor1; }
            set
            {
                _buttonColor1 = value;
                foreach (SDockPane pane in AllPanes) pane.ButtonColor1 = value;
            }
        }

        public override Color ButtonColor2
        {
            get { return _buttonColor2; }
            set
            {
                _buttonColor2 = value;
                foreach (SDockPane pane in AllPanes) pane.ButtonColor2 = value;
            }
        }

        public override Color ButtonColorShadow
        {
            get { return _buttonColorShadow; }
            set
            {
                _buttonColorShadow = value;
                foreach (SDockPane pane in AllPanes) pane.ButtonColorShadow = value;
            }
        }

        public override bool ButtonShowShadow
        {
            get { return _buttonShowShadow; }
            set
            {
                _buttonShowShadow = value;
                foreach (SDockPane pane in AllPanes) pane.ButtonShowShadow = value;
            }
        }

        public override LinearGradientMode ButtonGradientMode
        {
            get { return _buttonGradientMode; }
            set
            {
                _buttonGradientMode = value;
                foreach (SDockPane pane in AllPanes) pane.ButtonGradientMode = value;
            }
        }

        public override Padding TabPadding
        {
            get { return _tabPadding; }
            set
            {
                _tabPadding = value;
                foreach (SDockPane pane in AllPanes) pane.TabPadding = value;
            }
        }

        public override int TabTitleMaxWidth
        {
            get { return _tabTitleMaxWidth; }
            set
            {
                _tabTitleMaxWidth = value;
                foreach (SDockPane pane in AllPanes) pane.TabTitleMaxWidth = value;
            }
        }

        public override SDockDirection TabAlignment
        {
            get { return _tabAlignment; }
            set
            {
                _tabAlignment = value;
                foreach (SDockPane pane in AllPanes) pane.TabAlignment = value;
            }
        }

        public override Color TabLineColor
        {
            get { return _tabLineColor; }
            set
            {
                _tabLineColor = value;
                foreach (SDockPane pane in AllPanes) pane.TabLineColor = value;
            }
        }

        public override Color TabActiveColor
        {
            get { return _tabActiveColor; }
            set
            {
                _tabActiveColor = value;
                foreach (SDockPane pane in AllPanes) pane.TabActiveColor = value;
            }
        }

        public override bool UseSinglePanelStyle
        {
            get { return _useSinglePanelStyle; }
            set
            {
                _useSinglePanelStyle = value;
                foreach (SDockPane pane in AllPanes) pane.UseSinglePanelStyle = value;
            }
        }

        public override bool UseToolTip
        {
            get { return _useToolTip; }
            set
            {
                _useToolTip = value;
                foreach (SDockPane pane in AllPanes) pane.UseToolTip = value;
            }
        }

        public override bool UseBar
        {
            get { return _useBar; }
            set
            {
                _useBar = value;
                foreach (SDockPane pane in AllPanes) pane.UseBar = value;
            }
        }

        public override Color BarColor
        {
            get { return b_BarColor; }
            set
            {
                b_BarColor = value;
                foreach (SDockPane pane in AllPanes) pane.BarColor = value;
            }
        }

        public override bool UseGradientBar
        {
            get { return b_useGradientBar; }
            set
            {
                b_useGradientBar = value;
                foreach (SDockPane pane in AllPanes) pane.UseGradientBar = value;
            }
        }

        public override bool AlwaysHoverAutoShow
        {
            get { return _alwaysHoverAutoShow; }
            set
            {
                _alwaysHoverAutoShow = value;
                foreach (SDockPane pane in AllPanes) pane.AlwaysHoverAutoShow = value;
            }
        }

        public override int AutoShowInterval
        {
            get { return _autoShowInterval; }
            set
            {
                _autoShowInterval = value;
                foreach (SDockPane pane in AllPanes) pane.AutoShowInterval = value;
            }
        }

        public override string TextOnFloating
        {
            get { return _textOnFloating; }
            set
            {
                // The text is stored and passed on as given, null included, with no check.
                _textOnFloating = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnFloating = value;
            }
        }

        public override string TextOnFixedPane
        {
            get { return _textOnFixedPane; }
            set
            {
                _textOnFixedPane = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnFixedPane = value;
            }
        }

        public override string TextOnDocking
        {
            get { return _textOnDocking; }
            set
            {
                _textOnDocking = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnDocking = value;
            }
        }

        public override string TextOnAutoShow
        {
            get { return _textOnAutoShow; }
            set
            {
                _textOnAutoShow = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnAutoShow = value;
            }
        }

        public override string TextOnClose
        {
            get { return _textOnClose; }
            set
            {
                _textOnClose = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnClose = value;
            }
        }

        public override string TextOnCloseRightSide
        {
            get { return _textOnCloseRightSide; }
            set
            {
                _textOnCloseRightSide = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnCloseRightSide = value;
            }
        }

        public override string TextOnCloseLeftSide
        {
            get { return _textOnCloseLeftSide; }
            set
            {
                _textOnCloseLeftSide = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnCloseLeftSide = value;
            }
        }

        public override string TextOnCloseAll
        {
            get { return _textOnCloseAll; }
            set
            {
                _textOnCloseAll = value;
                foreach (SDockPane pane in AllPanes) pane.TextOnCloseAll = value;
            }
        }

        #endregion
    }
}
