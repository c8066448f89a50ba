using System.Drawing;

namespace QuadaVan.Controls
{
    /// <summary>
    /// バインドすべき p の一覧を保持する。
    /// </summary>
    internal sealed class SDockNeighbors
    {
        SDockPane[] _inners;//内側の p の集合
        SDockPane[] _outers;//外側の p の集合
        SDockDirection _align;//p の向き

        Rectangle _bounds;//外枠

        int _innerMaxRange;//内側の p の最大サイズ
        int _outerMaxRange;//外側の p の最大サイズ

        /// <summary>
        /// Holds the panes on both sides of one edge so they can be resized together. The
        /// constructor keeps the arrays it is given, so later changes to them are seen here. Bounds
        /// and the two maximum ranges stay zero until set.
        /// </summary>
        public SDockNeighbors(SDockPane[] inners, SDockPane[] outers, SDockDirection align)
        {
            _inners = inners;
            _outers = outers;
            _align = align;
        }

        //内側の p の集合
        public SDockPane[] Inners
        {
            get { return _inners; }
        }

        //外側の p の集合
        public SDockPane[] Outers
        {
            get { return _outers; }
        }

        //p の向き
        public SDockDirection Align
        {
            get { return _align; }
        }

        //外枠
        public Rectangle Bounds
        {
            get { return _bounds; }
            internal set { _bounds = value; }
        }

        //内側の p の最大サイズ
        public int InnerMaxRage
        {
            get { return _innerMaxRange; }
            internal set { _innerMaxRange = value; }
        }

        //外側の p の最大サイズ
        public int OuterMaxRange
        {
            get { return _outerMaxRange; }
            internal set { _outerMaxRange = value; }
        }

        /// <summary>
        /// Sum of the two maximum sizes. For example, an inner maximum of 120 and an outer maximum
        /// of 80 give 200. Integer addition is unchecked here, so two very large values wrap
        /// instead of failing.
        /// </summary>
        public int AllMaxRange
        {
            get { return _innerMaxRange + _outerMaxRange; }
        }

        /// <summary>
        /// Sets both maximum sizes in one call, so the inner and outer maximums are never updated
        /// separately.
        /// </summary>
        public void SetRange(int innerMax, int outerMax)
        {
            _innerMaxRange = innerMax;
            _outerMaxRange = outerMax;
        }
    }
}
