using System;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	/// <summary>
	/// Data of IUndoAndRedo.ChangeUndoRedoState: how undo and redo availability changed.
	/// </summary>
	public class ChangeUndoRedoStateEventArgs : EventArgs
	{
		private UndoRedoState _undo;
		private UndoRedoState _redo;

		public ChangeUndoRedoStateEventArgs(UndoRedoState undo, UndoRedoState redo)
		{
			_undo = undo;
			_redo = redo;
		}

		public UndoRedoState Undo { get { return _undo; } }

		public UndoRedoState Redo { get { return _redo; } }
	}

	/// <summary>
	/// Argument of HistoryMethod.
	/// </summary>
	public class HistoryArgs
	{
	}

	/// <summary>
	/// The panel that IHasAutoScroll hands out: a Panel that scrolls its content.
	/// </summary>
	public class AutoScrollPanel : Panel
	{
		public AutoScrollPanel()
		{
			this.AutoScroll = true;
		}
	}
}
