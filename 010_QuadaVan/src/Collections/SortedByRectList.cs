/*
 * Keeps rectangle-like items in five parallel lists, one in insertion order and one for each edge,
 * and reports their overall bounding box. Add and Remove change all five lists and mark every
 * cached edge stale. Each edge getter or GetBy method re-sorts only its own list on first use and
 * caches the outermost edge value. Rect builds the bounding Rectangle from those four getters, and
 * Sort refreshes everything in one pass. An empty list reports int.MinValue for every edge and
 * Rectangle.Empty for Rect.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace QuadaVan.Collections
{
	/// <summary>
	/// 矩形のリスト
	/// </summary>
	public sealed class SortedByRectList<T> where T : IRect
	{
		/// <summary>
		/// Insertion-order list, read by Contains and Count. The four lists below hold the same
		/// items, each sorted by one edge when it is needed.
		/// </summary>
		List<T> _items			= new List<T>();
		List<T> _itemsL		= new List<T>();
		List<T> _itemsR		= new List<T>();
		List<T> _itemsT		= new List<T>();
		List<T> _itemsB		= new List<T>();

		/// <summary>_rect FromLTRB(_l,_t,_r,_b)</summary>
		Rectangle _rect;

		/// <summary>
		/// Left and Top compare ascending, Right and Bottom descending, so index 0 of every sorted
		/// list holds the outermost edge.
		/// </summary>
		Comparison<T> _cmpT,_cmpL,_cmpB,_cmpR;
		

		/// <summary>
		/// One flag per edge list, plus _isSorted for the cached _rect. False means the cached
		/// value must be recomputed before it is returned.
		/// </summary>
		bool	_isSorted = true  ;
		bool	_isSortedL= true  ;
		bool	_isSortedR= true  ;
		bool	_isSortedT= true  ;
		bool	_isSortedB= true  ;

		/// <summary>_rect.Left</summary>
		int _l = int.MinValue ;
		/// <summary>_rect.Right</summary>
		int _r = int.MinValue ;
		/// <summary>_rect.Top</summary>
		int _t = int.MinValue ;
		/// <summary>_rect.Bottom</summary>
		int _b = int.MinValue ;

		#region Constructor/Destructor/Dispose		
		public SortedByRectList()
		{
			_items			= new List<T>(); 
			_itemsL	= new List<T>();
			_itemsT	= new List<T>();
			_itemsR	= new List<T>();
			_itemsB	= new List<T>();

			_cmpB = new Comparison<T>(SortBottom) ;
			_cmpL = new Comparison<T>(SortLeft) ;
			_cmpR = new Comparison<T>(SortRight) ;
			_cmpT = new Comparison<T>(SortTop) ;
			SetFlg( true ) ;
			_l = _t = _b = _r = int.MinValue ;
			_rect = Rectangle.Empty ;
		}
		#endregion Constructor/Destructor/Dispose

		public bool Contains( T item )
		{
			return _items.Contains( item ) ;
		}

		public void Clear()
		{
			_items.Clear() ;
			_itemsB.Clear() ;
			_itemsL.Clear() ;
			_itemsR.Clear() ;
			_itemsT.Clear() ;
			SetFlg( true );
			_l = _t = _b = _r = int.MinValue ;
			_rect = Rectangle.Empty ;
		}

		/// <summary>
		/// Duplicates are allowed: each list gains another copy and Count rises by one.
		/// </summary>
		public void Add( T item)
		{
			_items.Add( item ) ;
			_itemsL.Add( item ) ;
			_itemsT.Add( item ) ;
			_itemsR.Add( item ) ;
			_itemsB.Add( item ) ;
			SetFlg( false ) ;
		}

		/// <summary>
		/// Each list drops its first element equal to item, by the default equality. If the item is
		/// absent, the lists stay the same.
		/// </summary>
		public void Remove( T item )
		{
			_items.Remove( item ) ;
			_itemsL.Remove( item ) ;
			_itemsT.Remove( item ) ;
			_itemsR.Remove( item ) ;
			_itemsB.Remove( item ) ;
			// Resetting to the empty state here keeps the getters from reading index 0 of an empty
			// list.
			if ( _items.Count == 0 )
			{
				SetFlg( true ) ;
				_l = _t = _b = _r = int.MinValue ;
				_rect = Rectangle.Empty ;
			}
			else
			{
				SetFlg( false ) ;
			}
		}
		
		/// <summary>矩形の個数</summary>
		public int Count
		{
			get 
			{
				return _items.Count;
			}
		}

		/// <summary>全体の左</summary>
		public int Left 
		{
			get
			{
				if ( !_isSortedL ) 
				{
					_itemsL.Sort( _cmpL ) ;
					// Index 0 is the smallest Left after the ascending sort. The list is not empty
					// here, because Remove sets the flags to true when it empties the list.
					_l = _itemsL[ 0 ].Left ;
					_isSortedL = true ;
				}
				
				return _l;
			}
		}
		


		/// <summary>全体の上</summary>
		public int Top 
		{
			get
			{
				if ( !_isSortedT ) 
				{
					_itemsT.Sort( _cmpT ) ;
					_t = _itemsT[ 0 ].Top ;
					_isSortedT = true ;
				}

				return _t;
			}
		}
		
		/// <summary>全体の右</summary>
		public int Right
		{
			get 
			{
				if ( !_isSortedR ) 
				{
					// Descending order puts the largest Right first, so _r is the rightmost edge
					// of all items.
					_itemsR.Sort( _cmpR ) ;
					_r = _itemsR[ 0 ].Right ;
					_isSortedR = true ;
				}

				return _r;
			}
		}

		/// <summary>全体の下</summary>
		public int Bottom
		{
			get
			{
				if ( !_isSortedB ) 
				{
					_itemsB.Sort( _cmpB ) ;
					_b = _itemsB[ 0 ].Bottom ;
					_isSortedB = true ;
				}

				return _b;
			}
		}
		
		/// <summary>矩形の包含するRectangle</summary>
		public Rectangle Rect
		{
			get
			{
				// Reading Left, Top, Right and Bottom sorts whichever edge lists are stale.
				// Example: items (L,T,R,B) of (10,5,40,30) and (0,20,25,50) give
				// FromLTRB(0,5,40,50), a Rectangle 40 wide and 45 high.
				if( !_isSorted )
				{
					_rect = Rectangle.FromLTRB( 
						Left, Top, Right, Bottom );
					_isSorted = true;
				}

				return _rect;
			}
		}

		/// <summary>
		/// Sorts all four edge lists, refreshes every cached value and leaves all five flags true.
		/// </summary>
		public void Sort() 
		{
			// With no items nothing is sorted and the flags stay as they are, so a list emptied by
			// Remove keeps the sorted state that Remove set.
			if ( _items.Count > 0 ) 
			{
				_itemsB.Sort( _cmpB ) ;
				_itemsL.Sort( _cmpL ) ;
				_itemsT.Sort( _cmpT ) ;
				_itemsR.Sort( _cmpR ) ;
				_l = _itemsL[ 0 ].Left ;
				_r = _itemsR[ 0 ].Right ;
				_t = _itemsT[ 0 ].Top ;
				_b = _itemsB[ 0 ].Bottom ;
				_rect = Rectangle.FromLTRB( _l, _t, _r, _b ) ;
				SetFlg( true ) ;
			}
		}

		private void SetFlg( bool value ) 
		{
			_isSorted = value ;
			_isSortedL = value ;
			_isSortedR = value ;
			_isSortedT = value ;
			_isSortedB = value ;
		}

		/// <summary>
		/// Returns the item with the i-th smallest Left. An i outside 0..Count-1 makes the List
		/// indexer throw.
		/// </summary>
		public T GetByLeft( int i ) 
		{
			// Sorting here sets only _isSortedL, so the cached _l is refreshed along with it.
			if ( !_isSortedL ) 
			{
				_itemsL.Sort( _cmpL ) ;
				_l = _itemsL[ 0 ].Left ;
				_isSortedL = true ;
			}
			return _itemsL[i] ;
		}

		public T GetByTop( int i ) 
		{
			if ( !_isSortedT ) 
			{
				_itemsT.Sort( _cmpT ) ;
				_t = _itemsT[ 0 ].Top ;
				_isSortedT = true ;
			}
			return _itemsT[i];
		}
		
		/// <summary>
		/// Index 0 is the item with the largest Right, because SortRight orders descending.
		/// </summary>
		public T GetByRight( int i ) 
		{
			if ( !_isSortedR ) 
			{
				_itemsR.Sort( _cmpR ) ;
				_r = _itemsR[ 0 ].Right ;
				_isSortedR = true ;
			}
			return _itemsR[i];
		}
	
		public T GetByBottom( int i ) 
		{
			if ( !_isSortedB ) 
			{
				_itemsB.Sort( _cmpB ) ;
				_b = _itemsB[ 0 ].Bottom ;
				_isSortedB = true ;
			}
			return _itemsB[i];
		}

		private int SortTop( T o1 , T o2 ) 
		{
			return o1.Top - o2.Top  ;
		}

		private int SortLeft( T o1 , T o2 ) 
		{
			return o1.Left - o2.Left  ;
		}

		/// <summary>
		/// Computing o2 minus o1 gives descending order. Rights of 40 and 25 yield 25 - 40 = -15,
		/// so the 40 item sorts first.
		/// </summary>
		private int SortRight( T o1 , T o2 ) 
		{
			return o2.Right - o1.Right  ;
		}

		private int SortBottom( T o1 , T o2 ) 
		{
			return o2.Bottom - o1.Bottom ;
		}
	}
}
