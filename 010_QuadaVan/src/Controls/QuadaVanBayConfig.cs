/*
 * Captures and restores the layout of a QuadaVanBay. QuadaVanBayConfig holds the bay's settings,
 * its client rectangle, the main pane and the other panes. SDockPaneConfig holds one pane's
 * placement (in the bay, hidden or in a floating form), its links to neighbour panes as indexes,
 * and its tab pages by keyword or by control type and name. The binary and SOAP writers first copy
 * the live bay into these objects through ApplyProperties. The sdx Serialize methods read the live
 * bay directly instead. Readers check that the panes in the bay exactly tile the client rectangle,
 * and set HasError when they do not.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
    /// <summary>
    /// [Serializable] lets the binary and SOAP formatters save every field of this class that is
    /// not marked NonSerialized.
    /// </summary>
    [QuadaVan.Serialization.QuadaVanSerialize("sdockbays")]
    [Serializable]
    public sealed class QuadaVanBayConfig : SDockBaseConfig, QuadaVan.Serialization.IZDockSerializable, IDisposable
    {
        /// <summary>
        /// This is the live bay. Only the public constructor assigns it, so an instance read back
        /// from a file has no owner and its ApplyProperties copies nothing.
        /// </summary>
        [NonSerialized]
        QuadaVanBay _owner;
        
        #region Values
        /// <summary>
        /// These are the keys in an sdx node. DeSerialize reads each of these five with a default,
        /// so a file that lacks one still loads.
        /// </summary>
        internal const string sDockInsertMaxRate = "dockinsertmaxrate";
        internal const string sDockSplitWidth = "docksplitwidth";
        internal const string sAllowRemoveFiller = "allowremovefiller";
        internal const string sCanMergeWithoutHelper = "canmergewithouthelper";
        internal const string sUseIWin32Window = "useiwin32window";
        /// <summary>
        /// This key is used like the constants above, except that a node without it makes
        /// DeSerialize set HasError and stop.
        /// </summary>
        string sTopLeftIndex = "topleft";
        const string sClientRect = "clientrect";
        const string sMainPane = "mainpane";

        double b_DockInsertMaxRate;
        int b_DockSplitWidth;
        bool b_AllowRemoveFiller;
        QuadaVanBay.MergeCondition b_canMergeWithoutHelper;
        bool b_useIWin32Window;
        /// <summary>
        /// Any serializable object a caller attaches. It is written under "tag" only when non-null
        /// and read back with null as the default.
        /// </summary>
        QuadaVan.Serialization.IZDockSerializable mTag;
        /// <summary>
        /// This is the index of the bay's top-left pane in owner.Panes. ApplyProperties sets -1
        /// when there is no such pane or the bay has no panes.
        /// </summary>
        int b_TopLeftIndex;

        /// <summary>
        /// This is the area that every pane docked in the bay or hidden must tile exactly, with no
        /// gap and no overlap.
        /// </summary>
        Rectangle _clientRectangle;
        /// <summary>
        /// This list holds every pane except the main pane, which is kept on its own in _mainPane.
        /// </summary>
        SDockPaneConfigList _panes = null;
        SDockPaneConfig _mainPane = null;

        /// <summary>
        /// This is a cache that AllPanes builds on its first read.
        /// </summary>
        [NonSerialized]
        SDockPaneConfigList _allpanes = null;
        [NonSerialized]
        List<SDockPane> _trashPanes = null;
        [NonSerialized]
        List<SDockTabPage> _trashAllTabPages = null;
        /// <summary>
        /// Once set true this flag is never cleared on this instance: CheckStatus and DeSerialize
        /// only ever set it true.
        /// </summary>
        [NonSerialized]
        bool _hasError = false;
        #endregion
        #region Constructor
        /// <summary>
        /// This constructor takes no bay, so _owner stays null and only stored values are held.
        /// </summary>
        QuadaVanBayConfig()
        {
            _panes = new SDockPaneConfigList();
        }
        /// <summary>
        /// Only the bay settings are copied here. Panes are captured later by ApplyProperties.
        /// </summary>
        public QuadaVanBayConfig(QuadaVanBay owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner is null");
            }
            _owner = owner;
            _panes = new SDockPaneConfigList();
            this.InitializeProperties(_owner);

        }
        /// <summary>
        /// The five bay settings can be seeded from a live bay or from another config. Any other
        /// root gets only the base class's properties.
        /// </summary>
        protected override void InitializeProperties(ISDockConfigBase root)
        {
            base.InitializeProperties(root);
            if (root is QuadaVanBay)
            {
                QuadaVanBay owner = ((QuadaVanBay)root);
                this.DockInsertMaxRate = owner.DockInsertMaxRate;
                this.DockSplitWidth = owner.DockSplitWidth;
                this.AllowRemoveFiller = owner.AllowRemoveFiller;
                this.CanMergeWithoutHelper = owner.CanMergeWithoutHelper;
                this.UseIWin32Window = owner.UseIWin32Window;
            }
            else if (root is QuadaVanBayConfig)
            {
                QuadaVanBayConfig owner = ((QuadaVanBayConfig)root);
                this.DockInsertMaxRate = owner.DockInsertMaxRate;
                this.DockSplitWidth = owner.DockSplitWidth;
                this.AllowRemoveFiller = owner.AllowRemoveFiller;
                this.CanMergeWithoutHelper = owner.CanMergeWithoutHelper;
                this.UseIWin32Window = owner.UseIWin32Window;
            }
        }
        #region Attributes
        /// <summary>
        /// DefaultValue only informs the property grid and designer. The field itself gets its
        /// value from InitializeProperties or DeSerialize.
        /// </summary>
        [System.ComponentModel.DefaultValue(.33)]
        [System.ComponentModel.Category("SDBehaviorOther")]
        [System.ComponentModel.Description("DockInsertMaxRateは.33")]
        public double DockInsertMaxRate
        {
            get
            {
                return b_DockInsertMaxRate;
            }
            set
            {
                b_DockInsertMaxRate = value;
            }

        }
        [System.ComponentModel.Description("DockSplitWidth")]
        [System.ComponentModel.Category("SDFaceOther")]
        [System.ComponentModel.DefaultValue(3)]
        public int DockSplitWidth
        {
            get
            {
                return b_DockSplitWidth;
            }
            set
            {
                b_DockSplitWidth = value;
            }
        }
        [System.ComponentModel.Category("SDBehaviorOther")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("AllowRemoveFiller")]
        public bool AllowRemoveFiller
        {
            get
            {
                return b_AllowRemoveFiller;
            }
            set
            {
                b_AllowRemoveFiller = value;
            }
        }
        [System.ComponentModel.Category("SDBehaviorDock")]
        [System.ComponentModel.Description("QuadaVanBayは")]
        [System.ComponentModel.DefaultValue(QuadaVanBay.MergeCondition.Always)]
        public QuadaVanBay.MergeCondition CanMergeWithoutHelper
        {
            get
            {
                return b_canMergeWithoutHelper;
            }
            set
            {
                b_canMergeWithoutHelper = value;
            }
        }
        [System.ComponentModel.Category("SDBehaviorDock")]
        [System.ComponentModel.Description("SDockFormは")]
        [System.ComponentModel.DefaultValue(true)]
        public bool UseIWin32Window
        {
            get
            {
                return b_useIWin32Window;
            }
            set
            {
                b_useIWin32Window = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public QuadaVan.Serialization.IZDockSerializable Tag
        {
            get
            {
                return mTag;
            }
            set
            {
                mTag = value;
            }
        }
        internal int TopLeftIndex
        {
            get
            {
                return b_TopLeftIndex;
            }
            set
            {
                b_TopLeftIndex = value;
            }
        }
        #endregion
        #endregion
        #region Dispose
        ~QuadaVanBayConfig()
        {
            Dispose();
        }
        /// <summary>
        /// Every step checks for null and then nulls its field, so a second call, whether from a
        /// caller or from the finalizer, does nothing.
        /// </summary>
        public void Dispose()
        {
            // Only the main pane config is disposed here. The pane configs in _panes are just
            // removed from the list.
            if (_mainPane != null)
            {
                _mainPane.Dispose();
            }
            _mainPane = null;

            if (_panes != null)
            {
                _panes.Clear();
            }
            _panes = null;

            if (_trashPanes != null)
            {
                _trashPanes.Clear();
            }
            _trashPanes = null;

            _owner = null;
        }
        #endregion
        #region Method
        /// <summary>
        /// This is set only by ApplyProperties and DeSerialize.
        /// </summary>
        public Rectangle ClientRectangle
        {
            get
            {
                return _clientRectangle;
            }
        }
        /// <summary>
        /// List of Panes.Inside the QuadaVanBay.It doesn't include MainPane.
        /// </summary>
        public SDockPaneConfigList Panes
        {
            get
            {
                return _panes;
            }
        }
        /// <summary>
        /// MainPane.
        /// </summary>
        public SDockPaneConfig MainPane
        {
            get
            {
                return _mainPane;
            }
        }
        /// <summary>
        /// It includes all panes.
        /// </summary>
        public SDockPaneConfigList AllPanes
        {
            // The main pane sits at index 0, followed by _panes in order. The list is built once:
            // a later ApplyProperties or DeSerialize does not rebuild it.
            get
            {
                if (_allpanes == null)
                {
                    _allpanes = new SDockPaneConfigList();
                    _allpanes.Add(_mainPane);
                    _allpanes.AddRange(_panes);
                }
                return _allpanes;
            }
        }
        /// <summary>
        /// This list is created on first use. Nothing in this class adds to it.
        /// </summary>
        public List<SDockPane> TrashPanes
        {
            get
            {
                if (_trashPanes == null)
                {
                    _trashPanes = new List<SDockPane>();
                }
                return _trashPanes;
            }
        }
        public List<SDockTabPage> TrashAllTabPages
        {
            get
            {
                if (_trashAllTabPages == null)
                {
                    _trashAllTabPages = new List<SDockTabPage>();
                }
                return _trashAllTabPages;
            }
        }
        /// <summary>
        ///  If some of the panes doesn't fit in the window area.
        /// </summary>
        public bool HasError
        {
            get
            {
                return _hasError;
            }
        }

        /// <summary>
        /// Takes a snapshot of the live bay into the fields that the binary and SOAP formatters
        /// save. With no owner it leaves everything unchanged.
        /// </summary>
        internal void ApplyProperties()
        {
            if (_owner != null)
            {
                _clientRectangle = _owner.ClientRectangle;
                this._panes.Clear();
                // Floating forms are counted too, so a bay whose only panes float still records
                // them.
                int paneCount = _owner.Panes.Count + _owner.Panes.Forms.Count;
                if (paneCount > 0)
                {
                    if (_owner.TopLeftPane != null)
                    {
                        this.TopLeftIndex = _owner.Panes.IndexOf(_owner.TopLeftPane);
                    }
                    else
                    {
                        // This line and the -1 in the else branch below give "no top-left pane".
                        this.TopLeftIndex = -1;
                    }

                    // The main pane is captured first and kept out of _panes, so the loops below
                    // skip it to avoid listing it twice.
                    SDockPane pane = _owner.MainPane;
                    {
                        int id = _owner.Panes.IndexOf(pane);
                        SDockPaneConfig sdrpn = new SDockPaneConfig(pane, _owner, id);
                        sdrpn.ApplyProperties();
                        _mainPane = sdrpn;
                    }
                    for (int i = 0; i < _owner.Panes.Count; i++)
                    {
                        SDockPane bayPane = _owner.Panes[i];
                        if (!bayPane.Equals(_owner.MainPane))
                        {
                            SDockPaneConfig sdrpn = new SDockPaneConfig(bayPane, _owner, i);
                            sdrpn.ApplyProperties();
                            this._panes.Add(sdrpn);
                        }
                    }
                    // Here the id is the form's index in owner.Forms, not a Panes index. A
                    // floating pane and a bay pane can therefore carry the same id, for example
                    // pane 0 and form 0.
                    int count = _owner.Forms.Count;
                    for (int i = 0; i < count; i++)
                    {
                        SDockForm form = _owner.Forms[i];
                        SDockPane pn = form.Pane;
                        if (!pn.Equals(_owner.MainPane))
                        {
                            SDockPaneConfig sdrpn = new SDockPaneConfig(pn, _owner, i);
                            sdrpn.ApplyProperties();
                            this._panes.Add(sdrpn);
                        }
                    }
                }
                else
                {
                    this.TopLeftIndex = -1;
                }
            }
        }
        #region binary formatter
        public void WriteToBinary(string fname)
        {
            // The snapshot is refreshed first, so the file reflects the bay as it is now.
            // FileMode.Create overwrites an existing file.
            this.ApplyProperties();
            using (FileStream fs = new FileStream(fname, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = 
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                serializer.Serialize(fs, this);
            }
        }
        public static QuadaVanBayConfig ReadFromBinary(string fname)
        {
            object obj;
            using (FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder is set before Deserialize, so it is consulted for every type named in
                // the stream.
                serializer.Binder = new LayoutBinder();
                obj = serializer.Deserialize(fs);
            }

            // A stream whose root object is of any other type gives null. A layout that loads but
            // does not fit still returns a config, with HasError set.
            if (obj is QuadaVanBayConfig)
            {
                QuadaVanBayConfig config = obj as QuadaVanBayConfig;
                config.CheckStatus();
                return config;
            }
            else
            {
                return null;
            }
        }
        #endregion // binary serializer formatter
        #region soap formatter
        /// <summary>
        /// Same flow as the binary pair, with the data in SOAP XML.
        /// </summary>
        public void WriteToSoap(string fname)
        {
            this.ApplyProperties();
            using (FileStream fs = new FileStream(fname, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                System.Runtime.Serialization.Formatters.Soap.SoapFormatter serializer =
                    new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                serializer.Serialize(fs, this);
            }
        }
        public static QuadaVanBayConfig ReadFromSoap(string fname)
        {
            object obj;
            using (FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                System.Runtime.Serialization.Formatters.Soap.SoapFormatter serializer =
                    new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                // This reader applies the same type restrictions and fit check as ReadFromBinary.
                serializer.Binder = new LayoutBinder();
                obj = serializer.Deserialize(fs);
            }

            if (obj is QuadaVanBayConfig)
            {
                QuadaVanBayConfig config = obj as QuadaVanBayConfig;
                config.CheckStatus();
                return config;
            }
            else
            {
                return null;
            }
        }
        #endregion // soap serializer formatter
        /// <summary>
        /// The binary and SOAP readers build only the types that a saved layout holds: the layout
        /// classes and tags, enums, primitives and strings, fonts, and the colours, points, sizes,
        /// rectangles and paddings of System.Drawing and System.Windows.Forms. Any other type in
        /// the file stops the read before an object of it is made.
        /// </summary>
        sealed class LayoutBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a type that cannot be loaded, and the check below
                // rejects that too.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                // For example, Rectangle is a value type in the same assembly as Color, so it is
                // accepted. A Bitmap from that assembly is a class and not Font, so it is
                // rejected.
                if (type == null || !(type.Assembly == typeof(QuadaVanBayConfig).Assembly
                    || typeof(QuadaVan.Serialization.IZDockSerializable).IsAssignableFrom(type)
                    || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Font)
                    || (type.IsValueType && (type.Assembly == typeof(Color).Assembly || type.Assembly == typeof(Padding).Assembly))))
                {
                    throw new System.Runtime.Serialization.SerializationException("not a layout type: " + typeName);
                }
                return type;
            }
        }
        /// <summary>
        /// Checks that the saved panes tile the client rectangle. Each rectangle is XOR-ed into an
        /// initially empty region, so parts covered twice cancel out. The client rectangle is then
        /// XOR-ed in, and the result is empty only if the panes covered it exactly once.
        /// </summary>
        void CheckStatus()
        {
            using (Region r = new Region(new Rectangle(0,0,0,0)))
            {
                if (_mainPane != null)
                {
                    // A pane that reaches outside the client area marks an error and is left out
                    // of the region.
                    if (_clientRectangle.Contains(_mainPane.DockRect))
                    {
                        r.Xor(_mainPane.DockRect);
                    }
                    else
                    {
                        _hasError = true;
                    }

                }

                foreach (SDockPaneConfig sdp in _panes)
                {
                    // Floating panes and panes with no location are not part of the tiling, so
                    // they are skipped.
                    if (sdp.PaneLocation == SDockPaneLocation.InBay || sdp.PaneLocation == SDockPaneLocation.Hiding)
                    {
                        if (_clientRectangle.Contains(sdp.DockRect))
                        {
                            r.Xor(sdp.DockRect);
                        }
                        else
                        {
                            _hasError = true;
                        }
                    }
                }

                // check fitting.
                if (!_hasError)
                {
                    // The bitmap exists only to supply a Graphics, which Region.IsEmpty needs.
                    using (Bitmap bmp = new Bitmap(_clientRectangle.Width, _clientRectangle.Height))
                    {
                        using (Graphics grp = Graphics.FromImage(bmp))
                        {
                            using (Region panearea = new Region(_clientRectangle))
                            {
                                // Mono's libgdiplus mis-xors a region passed as the argument (an
                                // L-shaped tiling came out non-empty); xor-ing the rectangle into r
                                // gives the same area there and on Windows.
                                r.Xor(_clientRectangle);
                                // Example: client (0,0,100,100) with panes (0,0,60,100) and
                                // (60,0,40,100) leaves an empty region. If the second pane were
                                // (50,0,50,100), the strip from 50 to 60 would be XOR-ed twice and
                                // remain after the client XOR, so an error is set.
                                if (!r.IsEmpty(grp))
                                {
                                    _hasError = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serialize reads the live bay, so no ApplyProperties call is needed before this write.
        /// </summary>
        public void Write(string fname, string keytext)
        {
            QuadaVan.Serialization.QuadaVanSerializer serializer = new QuadaVan.Serialization.QuadaVanSerializer("sdockbay");
            serializer.Serialize(this, fname);
        }
        public static QuadaVanBayConfig Read(string fname, string keytext)
        {
            QuadaVan.Serialization.QuadaVanSerializer serializer = new QuadaVan.Serialization.QuadaVanSerializer("sdockbay");
            QuadaVan.Serialization.IZDockSerializable obj = serializer.DeSerialize(fname);
            // If the file's root object is not a QuadaVanBayConfig, the result is null.
            return obj as QuadaVanBayConfig;
        }
        #region sdx serializer formatter
        /// <summary>
        /// The settings fall back to defaults when absent. A missing top-left index, client
        /// rectangle or main pane entry sets HasError and returns before the panes are read.
        /// </summary>
        public override void DeSerialize(ref QuadaVan.Serialization.QuadaVanSerializeNode node)
        {
            node.Instance = this;

            base.DeSerialize(ref node);

            this.AllowRemoveFiller = node.GetBool(sAllowRemoveFiller, false);
            this.DockInsertMaxRate = node.GetDouble(sDockInsertMaxRate, 0.33);
            this.DockSplitWidth = node.GetInt(sDockSplitWidth, 2);
            this.UseIWin32Window = node.GetBool(sUseIWin32Window, true);
            // Enum.ToObject does not check the value, so an unknown number gives an undefined
            // MergeCondition instead of an exception.
            this.CanMergeWithoutHelper = (QuadaVanBay.MergeCondition)Enum.ToObject(typeof(QuadaVanBay.MergeCondition), node.GetInt(sCanMergeWithoutHelper, (int)0));

            this.mTag = node.GetObject("tag", null);


            if (node.Contains(sTopLeftIndex))
            {
                this.TopLeftIndex = node.GetInt(sTopLeftIndex);
            }
            else
            {
                this._hasError = true;
                return;
            }

            if (node.Contains(sClientRect))
            {
                this._clientRectangle = node.GetRectangle(sClientRect);
            }
            else
            {
                this._hasError = true;
                return;
            }
            // This region runs the same XOR tiling check as CheckStatus, while the panes are read.
            using (Region r = new Region(new Rectangle(0, 0, 0, 0)))
            {
                #region main pane
                if (node.Contains(sMainPane))
                {
                    QuadaVan.Serialization.IZDockSerializable tmp = node.GetObject(sMainPane, null);
                    // A main pane entry of another type is ignored, and no error is set.
                    if (tmp is SDockPaneConfig)
                    {
                        this._mainPane = tmp as SDockPaneConfig;
                        if (_clientRectangle.Contains(_mainPane.DockRect))
                        {
                            r.Xor(_mainPane.DockRect);
                        }
                        else
                        {
                            _hasError = true;
                        }
                    }
                }
                else
                {
                    _hasError = true;
                    return;
                }
                #endregion
                #region other panes
                // _panes is replaced, so panes from an earlier read are never mixed in.
                this._panes = new SDockPaneConfigList();
                if (node.Contains("panes"))
                {
                    QuadaVan.Serialization.ZebraDictionary pl = null;
                    QuadaVan.Serialization.IZDockSerializable tmp = node.GetObject("panes", null);
                    if (tmp is QuadaVan.Serialization.ZebraDictionary)
                    {
                        pl = tmp as QuadaVan.Serialization.ZebraDictionary;
                        // The keys ("pane2", "panef0" and so on) are not parsed. The panes are
                        // added in the dictionary's enumeration order.
                        foreach (string ky in pl.Keys)
                        {
                            if (pl[ky] is SDockPaneConfig)
                            {
                                SDockPaneConfig paneconfig = pl[ky] as SDockPaneConfig;
                                // A pane whose own node was incomplete is not added. The bay error
                                // it sets also skips the final fit check.
                                if (paneconfig.HasError)
                                {
                                    _hasError = true;
                                }
                                else
                                {
                                    // Floating panes are added without any area check.
                                    if (paneconfig.PaneLocation == SDockPaneLocation.InBay || paneconfig.PaneLocation == SDockPaneLocation.Hiding)
                                    {
                                        if (_clientRectangle.Contains(paneconfig.DockRect))
                                        {
                                            r.Xor(paneconfig.DockRect);
                                        }
                                        else
                                        {
                                            _hasError = true;
                                        }
                                    }
                                    this._panes.Add(paneconfig);
                                }
                            }
                        }
                    }
                }
                #endregion
                // check fitting.
                if (!_hasError)
                {
                    using (Bitmap bmp = new Bitmap(_clientRectangle.Width, _clientRectangle.Height))
                    {
                        using (Graphics grp = Graphics.FromImage(bmp))
                        {
                            using (Region panearea = new Region(_clientRectangle))
                            {
                                // Mono's libgdiplus mis-xors a region passed as the argument (an
                                // L-shaped tiling came out non-empty); xor-ing the rectangle into r
                                // gives the same area there and on Windows.
                                r.Xor(_clientRectangle);
                                if (!r.IsEmpty(grp))
                                {
                                    _hasError = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the live bay, not the ApplyProperties snapshot, so _owner must be set for this
        /// path.
        /// </summary>
        public override void Serialize(ref QuadaVan.Serialization.QuadaVanSerializeNode node)
        {
            base.Serialize(ref node);
            node.Set(this.AllowRemoveFiller, sAllowRemoveFiller);
            node.Set(this.DockInsertMaxRate, sDockInsertMaxRate);
            node.Set(this.DockSplitWidth, sDockSplitWidth);
            node.Set((int)(this.CanMergeWithoutHelper), sCanMergeWithoutHelper);
            node.Set(this.UseIWin32Window, sUseIWin32Window);
            // The client rectangle comes from the bay as it is now, not from _clientRectangle.
            node.Set(this._owner.ClientRectangle, sClientRect);

            if (mTag != null)
            {
                node.Set((QuadaVan.Serialization.IZDockSerializable)mTag, "tag");
            }

            // A bay with no panes and no forms writes no top-left index, main pane or panes entry.
            int paneCount = _owner.Panes.Count + _owner.Panes.Forms.Count;
            if (paneCount > 0)
            {
                if (_owner.Panes.TopLeftPane != null)
                {
                    node.Set(_owner.Panes.IndexOf(_owner.Panes.TopLeftPane), sTopLeftIndex);
                }
                if (_owner.MainPane != null)
                {
                    {
                        SDockPane pane = _owner.MainPane;
                        int id = _owner.Panes.IndexOf(pane);
                        SDockPaneConfig sdr = new SDockPaneConfig(pane, _owner, id);
                        sdr.ID = id;
                        node.Set(sdr, sMainPane);
                    }
                }
                {
                    // Bay panes use keys "pane" plus their Panes index and forms use "panef" plus
                    // their Forms index, for example "pane2" and "panef0". The distinct prefixes
                    // keep entries from the two loops apart in one dictionary.
                    QuadaVan.Serialization.ZebraDictionary paneslist = new QuadaVan.Serialization.ZebraDictionary();
                    for (int i = 0; i < _owner.Panes.Count; i++)
                    {
                        SDockPane pane = _owner.Panes[i];
                        if (!pane.Equals(_owner.MainPane))
                        {
                            SDockPaneConfig sdrpn = new SDockPaneConfig(pane);
                            sdrpn.Owner = _owner;
                            sdrpn.ID = i;
                            paneslist.Add("pane" + i.ToString(), sdrpn);
                        }
                    }
                    int count = _owner.Forms.Count;
                    for (int i = 0; i < count; i++)
                    {
                        SDockForm pane = _owner.Forms[i];
                        SDockPane pn = pane.Pane;
                        if (!pn.Equals(_owner.MainPane))
                        {
                            SDockPaneConfig sdrpn = new SDockPaneConfig(pn);
                            sdrpn.Owner = _owner;
                            sdrpn.ID = i;
                            paneslist.Add("panef" + i.ToString(), sdrpn);
                        }
                    }
                    node.Set(paneslist, "panes");
                    // The temporary pane configs are disposed once they have been passed to
                    // node.Set. They are not kept on this object.
                    foreach (SDockPaneConfig it in paneslist.Values)
                    {
                        it.Dispose();
                    }
                    paneslist.Clear();
                }
            }
        }
        #endregion // sdx serializer.
        #endregion
    }
    
    /// <summary>
    /// One pane's saved state: where it sits (InBay, Hiding, InForm, or None when there is no
    /// owner), its neighbours as indexes into the bay's Panes with -1 for none, and its tab pages.
    /// </summary>
    [QuadaVan.Serialization.QuadaVanSerialize("sdockpanes")]
    [Serializable]
    public sealed class SDockPaneConfig : SDockBaseConfig, QuadaVan.Serialization.IZDockSerializable, IDisposable
    {
        #region Value
        const string sIndex = "index";
        /// <summary>
        /// On reading, only the presence of this key matters; its stored value is not read.
        /// </summary>
        const string sIsFixedPane = "isfixedpane";

        /// <summary>
        /// On reading, the presence of this key alone marks the pane as hidden and is checked
        /// before sFormLocation.
        /// </summary>
        const string sHideDirection = "hiding";

        const string sDockRect = "dockrect";
        
        const string sLastHideSize = "lsize";
        /// <summary>
        /// The presence of this key marks a floating pane, unless sHideDirection is also present.
        /// </summary>
        const string sFormLocation = "formloc";

        const string sRootIndex = "root";
        const string sRootDirection = "rootdire";
        const string sBottomIndex = "bind";
        const string sRightIndex = "rind";
        const string sLastChildDirection = "ldire";
        const string sPageList = "pages";
        /// <summary>
        /// "pagek" keys are tested before "page" keys, because "pagek3" also starts with "page".
        /// </summary>
        const string sPageKey = "pagek";
        const string sPage = "page";

        [NonSerialized] 
        SDockPane _pane;

        [NonSerialized]
        QuadaVanBay _owner;


        int p_Id;
        bool p_IsFixedPane = false;
        int p_RootIndex;
        int p_RightPaneIndex;
        int p_BottomPaneIndex;
        SDockDirection p_RootDirection;
        Rectangle p_DockRect;
        SDockDirection p_LastChildDirection;
        SDockDirection p_HideDirection;
        SDockPaneLocation p_PaneLocation;
        Size p_LastHideSize;
        /// <summary>
        /// This point is in the bay's client coordinates, not in screen coordinates.
        /// </summary>
        Point p_FormLoccation;

        [NonSerialized]
        bool p_HasError = false;

        SDockTabPageInfoList p_PageList = null;
        [NonSerialized]
        List<SDockTabPage> _trashPages = null;

        /// <summary>
        /// -1 means no tab is selected.
        /// </summary>
        int mSelectedIndex = -1;
        #endregion
        /// <summary>
        /// Neighbour and root indexes start at -1, meaning no link, until a node or ApplyProperties
        /// fills them.
        /// </summary>
        public SDockPaneConfig()
        {
            this.RootIndex = -1;
            this.RightPaneIndex = -1;
            this.BottomPaneIndex = -1;
            this.SelectedIndex =-1;
        }
        internal SDockPaneConfig(SDockPane pane, QuadaVanBay owner, int id)
        {
            _pane = pane;
            _owner = owner;
            p_Id = id;
            this.RootIndex = -1;
            this.RightPaneIndex = -1;
            this.BottomPaneIndex = -1;
            // The selected tab is read from the live pane, so pane must not be null.
            this.SelectedIndex = pane.SelectedIndex;
        }
        public SDockPaneConfig(SDockPane pane)
        {
            _pane = pane;
            this.SelectedIndex = pane.SelectedIndex;
        }
        ~SDockPaneConfig()
        {
            Dispose();
        }
        /// <summary>
        /// Only references are dropped. The method can run more than once, since the second pass
        /// finds everything null.
        /// </summary>
        public void Dispose()
        {
            _pane = null;
            _owner = null;
            if (_trashPages != null)
            {
                _trashPages.Clear();
            }
            _trashPages = null;
        }

        internal QuadaVanBay Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
            }
        }

        public int ID
        {
            get
            {
                return this.p_Id;
            }
            set
            {
                p_Id = value;
            }
        }
        internal bool IsFixedPane
        {
            get
            {
                return p_IsFixedPane;
            }
            set
            {
                p_IsFixedPane = value;
            }
        }
        internal int RootIndex
        {
            get
            {
                return this.p_RootIndex;
            }
            set
            {
                p_RootIndex = value;
            }
        }
        internal int RightPaneIndex
        {
            get
            {
                return this.p_RightPaneIndex;
            }
            set
            {
                p_RightPaneIndex = value;
            }
        }
        internal int BottomPaneIndex
        {
            get
            {
                return this.p_BottomPaneIndex;
            }
            set
            {
                p_BottomPaneIndex = value;
            }
        }
        internal SDockDirection RootDirection
        {
            get
            {
                return this.p_RootDirection;
            }
            set
            {
                p_RootDirection = value;
            }
        }
        internal Rectangle DockRect
        {
            get
            {
                return this.p_DockRect;
            }
            set
            {
                p_DockRect = value;
            }
        }
        internal SDockDirection LastChildDirection
        {
            get
            {
                return p_LastChildDirection;
            }
            set
            {
                p_LastChildDirection = value;
            }
        }
        internal SDockDirection HideDirection
        {
            get
            {
                return this.p_HideDirection;
            }
            set
            {
                p_HideDirection = value;
            }
        }
        internal SDockPaneLocation PaneLocation
        {
            get
            {
                return this.p_PaneLocation;
            }
            set
            {
                p_PaneLocation = value;
            }
        }
        internal Size LastHideSize
        {
            get
            {
                return this.p_LastHideSize;
            }
            set
            {
                p_LastHideSize = value;
            }
        }
        internal Point FormLocation
        {
            get
            {
                return this.p_FormLoccation;
            }
            set
            {
                p_FormLoccation = value;
            }
        }
        /// <summary>
        /// DeSerialize sets this when a docked or hidden pane has no rectangle, or a root index has
        /// no direction.
        /// </summary>
        internal bool HasError
        {
            get
            {
                return p_HasError;
            }
            set
            {
                p_HasError = value;
            }
        }
        public SDockTabPageInfoList PageList
        {
            get
            {
                return this.p_PageList;
            }
        }

        public List<SDockTabPage> TrashPages
        {
            get
            {
                if (_trashPages == null)
                {
                    _trashPages = new List<SDockTabPage>();
                }
                return _trashPages;
            }
        }

        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set { mSelectedIndex = value; }
        }

        /// <summary>
        /// Returns the page held by the info. If that page is in TrashPages, it is removed from
        /// there. The result is null when the info holds no page.
        /// </summary>
        internal SDockTabPage GetPage(SDockTabPageInfo tpi)
        {
            SDockTabPage retVal = tpi.Page;
            if (retVal != null)
            {
                // remove this page from the trash.
                if (this.TrashPages.Contains(retVal))
                {
                    TrashPages.Remove(retVal);
                }
                return retVal;
            }
            return null;

        }
        /// <summary>
        /// Copies the live pane into these fields. _pane must be set, and the location fields are
        /// filled only when the config has an owner.
        /// </summary>
        internal void ApplyProperties()
        {
            base.InitializeProperties(_pane);
            this.SelectedIndex = _pane.SelectedIndex;
            if (_owner != null)
            {
                this.IsFixedPane = _pane.IsFixedPane;

                // A pane parented directly by the bay is either visible (InBay, with its links) or
                // hidden (Hiding, with its hide direction and last size).
                if (_pane.Parent is QuadaVanBay)
                {
                    this.DockRect = _pane.Bounds;
                    if (_pane.HideStatus == SDockHideStatus.None)
                    {
                        this.PaneLocation = SDockPaneLocation.InBay;
                        if (_pane.DockRoot != null)
                        {
                            // A neighbour is stored as its index in owner.Panes, with -1 when the
                            // pane has none.
                            this.RootIndex = _owner.Panes.IndexOf(_pane.DockRoot);
                        }
                        else
                        {
                            this.RootIndex = -1;
                        }

                        if (_pane.DockPaneRight != null)
                        {
                            this.RightPaneIndex = _owner.Panes.IndexOf(_pane.DockPaneRight);
                        }
                        else
                        {
                            this.RightPaneIndex = -1;
                        }
                        if (_pane.DockPaneBottom != null)
                        {
                            this.BottomPaneIndex = _owner.Panes.IndexOf(_pane.DockPaneBottom);
                        }
                        else
                        {
                            this.BottomPaneIndex = -1;
                        }

                        this.RootDirection = _pane.DockRootDirection;
                        this.LastChildDirection = _pane.DockPaneLastDirection;
                    }
                    else
                    {
                        this.PaneLocation = SDockPaneLocation.Hiding;
                        this.HideDirection = _pane.HideDirection;
                        this.LastHideSize = _pane.HideLastSize;
                    }
                }
                else if (_pane.Parent is SDockForm)
                {
                    this.PaneLocation = SDockPaneLocation.InForm;
                    this.DockRect = _pane.Bounds;
                    SDockForm form = _pane.Parent as SDockForm;
                    Point myscreenpos = form.Location;
                    // 親のフォームから見た座標.
                    Point myparentpos = _owner.PointToClient(myscreenpos);
                    FormLocation = myparentpos;
                }
            }
            else
            {
                this.PaneLocation = SDockPaneLocation.None;
            }

            // キーの保存
            p_PageList = new SDockTabPageInfoList();
            // A page with a keyword is stored by that keyword alone. A page without one is stored
            // by the type and name of its first control. A page with neither is not recorded.
            for (int i = 0; i < _pane.TabCount; i++)
            {
                if (_pane[i].Keyword == null || _pane[i].Keyword.Length == 0)
                {
                    if (_pane[i].Controls.Count > 0)
                    {
                        string nm = _pane[i].Controls[0].Name;
                        Type t = _pane[i].Controls[0].GetType();
                        p_PageList.Add(new SDockTabPageInfo("", nm, t.FullName, i));
                    }
                }
                else
                {
                    p_PageList.Add(new SDockTabPageInfo(_pane[i].Keyword, "", "", i));
                }
            }

        }
        #region sdx serializer
        /// <summary>
        /// A node with an index key is in the bay format, and its location is inferred from which
        /// keys it holds. Any other node goes to the base class.
        /// </summary>
        public override void DeSerialize(ref QuadaVan.Serialization.QuadaVanSerializeNode node)
        {
            node.Instance = this;
            if (node.Contains(sIndex))
            {
                ID = node.GetInt(sIndex);
                if (node.Contains(sIsFixedPane))
                {
                    IsFixedPane = true;
                }
                else
                {
                    IsFixedPane = false;
                }
                if (node.Contains(sHideDirection))
                {
                    PaneLocation = SDockPaneLocation.Hiding;
                    HideDirection = (SDockDirection)Enum.ToObject(typeof(SDockDirection), node.GetInt(sHideDirection, 1));
                    if (node.Contains(sDockRect))
                    {
                        DockRect = node.GetRectangle(sDockRect);
                    }
                    else
                    {
                        // A hidden pane must have a rectangle. A floating pane without one is
                        // accepted.
                        HasError = true;
                    }
                    if (node.Contains(sLastHideSize))
                    {
                        LastHideSize = node.GetSize(sLastHideSize);
                    }

                }
                else if (node.Contains(sFormLocation))
                {
                    this.PaneLocation = SDockPaneLocation.InForm;
                    FormLocation = node.GetPoint(sFormLocation);
                    if (node.Contains(sDockRect))
                    {
                        DockRect = node.GetRectangle(sDockRect);
                    }
                }
                else
                {
                    PaneLocation = SDockPaneLocation.InBay;
                    if (node.Contains(sDockRect))
                    {
                        DockRect = node.GetRectangle(sDockRect);
                    }
                    else
                    {
                        HasError = true;
                    }
                    if (node.Contains(sRootIndex))
                    {
                        RootIndex = node.GetInt(sRootIndex);

                        if (node.Contains(sRootDirection))
                        {
                            RootDirection = (SDockDirection)Enum.ToObject(typeof(SDockDirection), node.GetInt(sRootDirection));
                        }
                        else
                        {
                            // A root index without its direction is an error. A missing last-child
                            // direction is not.
                            HasError = true;
                        }
                    }
                    else
                    {
                        RootIndex = -1;
                    }
                    if (node.Contains(sBottomIndex))
                    {
                        BottomPaneIndex = node.GetInt(sBottomIndex);
                    }
                    else
                    {
                        BottomPaneIndex = -1;
                    }
                    if (node.Contains(sRightIndex))
                    {
                        RightPaneIndex = node.GetInt(sRightIndex);
                    }
                    else
                    {
                        RightPaneIndex = -1;
                    }
                    if (node.Contains(sLastChildDirection))
                    {
                        LastChildDirection = (SDockDirection)Enum.ToObject(typeof(SDockDirection), node.GetInt(sLastChildDirection));
                    }
                }
            }
            else
            {
                base.DeSerialize(ref node);
            }
            // This entry and the page list are read in both branches above.
            SelectedIndex = node.GetInt("selectedindex", -1);
            QuadaVan.Serialization.StringDictionary sl = null;
            this.p_PageList = new SDockTabPageInfoList();
            if (node.Contains(sPageList))
            {
                QuadaVan.Serialization.IZDockSerializable tmp = node.GetObject(sPageList);
                if (tmp is QuadaVan.Serialization.StringDictionary)
                {
                    sl = tmp as QuadaVan.Serialization.StringDictionary;

                        foreach(string ky in sl.Keys )
                        {
                            if (ky.StartsWith(sPageKey))
                            {
                                int index = 0;
                                // Example: "pagek3" gives Substring(5) = "3", a keyword page at
                                // index 3. "page2" gives Substring(4) = "2", a type-and-name page
                                // at index 2. Keys whose remainder is not a number are skipped.
                                if (int.TryParse(ky.Substring(5), out index))
                                {
                                    SDockTabPageInfo tbi = new SDockTabPageInfo(sl[ky], true, index);
                                    p_PageList.Add(tbi);
                                }
                            }
                            else if (ky.StartsWith(sPage))
                            {
                                int index = 0;
                                if (int.TryParse(ky.Substring(4), out index))
                                {
                                    SDockTabPageInfo tbi = new SDockTabPageInfo(sl[ky], false, index);
                                    p_PageList.Add(tbi);
                                }
                            }
                        }
                }
            }
           

        }
        /// <summary>
        /// Writes from the live pane, not from the fields ApplyProperties sets. Each key is written
        /// only when it applies, because DeSerialize infers the location from which keys are
        /// present.
        /// </summary>
        public override void Serialize(ref QuadaVan.Serialization.QuadaVanSerializeNode node)
        {
            if (_owner != null)
            {
                SDockPane pane = _pane;
                if (pane.IsFixedPane)
                {
                    node.Set(pane.IsFixedPane, sIsFixedPane);
                }
                node.Set(this.ID, sIndex);
                if (_pane.Parent is QuadaVanBay)
                {
                    if (pane.HideStatus == SDockHideStatus.None)
                    {
                        node.Set(pane.Bounds, sDockRect);
                        int rootid = _owner.Panes.IndexOf(pane.DockRoot);
                        int bottomid = _owner.Panes.IndexOf(pane.DockPaneBottom);
                        int rightid = _owner.Panes.IndexOf(pane.DockPaneRight);

                        // An index of -1 leaves the key out, and DeSerialize reads a missing key
                        // back as -1.
                        if (rootid > -1)
                        {
                            node.Set(rootid, sRootIndex);
                            node.Set((int)(pane.DockRootDirection), sRootDirection);
                        }
                        if (bottomid > -1)
                        {
                            node.Set(bottomid, sBottomIndex);
                        }
                        if (rightid > -1)
                        {
                            node.Set(rightid, sRightIndex);
                        }
                        // The last-child direction is written only when the pane has a bottom or
                        // right child.
                        if (bottomid > -1 || rightid > -1)
                        {
                            node.Set((int)(pane.DockPaneLastDirection), sLastChildDirection);
                        }
                    }
                    else
                    {
                        node.Set(pane.Bounds, sDockRect);
                        // Writing this key is what marks the pane as hidden when it is read back.
                        node.Set((int)(pane.HideDirection), sHideDirection);
                        node.Set(pane.HideLastSize, sLastHideSize);
                    }
                }
                else if (_pane.Parent is SDockForm)
                {
                    SDockForm form = _pane.Parent as SDockForm;
                    node.Set(pane.Bounds, sDockRect);
                    Point myscreenpos = form.Location;
                    // 親のフォームから見た座標.
                    Point myparentpos = _owner.PointToClient(myscreenpos);
                    node.Set(myparentpos, sFormLocation);
                }
            }
            else
            {
                base.Serialize(ref node);
            }
            node.Set(SelectedIndex, "selectedindex");
            // Page entries are written even without an owner, so _pane must always be set.
            if (_pane.TabCount > 0)
            {
                QuadaVan.Serialization.StringDictionary sl = new QuadaVan.Serialization.StringDictionary();
                for (int i = 0; i < _pane.TabCount; i++)
                {
                    if (_pane[i].Keyword == null || _pane[i].Keyword.Length == 0)
                    {
                        if (_pane[i].Controls.Count > 0)
                        {
                            string nm = _pane[i].Controls[0].Name;
                            Type t = _pane[i].Controls[0].GetType();
                            // Example: a TextBox named "textBox1" on tab 0 is stored as "page0" =
                            // "(System.Windows.Forms.TextBox)textBox1". A keyword "log" on tab 1
                            // is stored as "pagek1" = "log".
                            nm = "(" + t.FullName + ")" + nm;
                            sl.Add(sPage + i.ToString(), nm);
                        }
                    }
                    else
                    {
                        sl.Add(sPageKey + i.ToString(), _pane[i].Keyword);
                    }
                }
                node.Set(sl, sPageList);
            }
        }
        #endregion
    }
}
