using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	// Event data named by the delegates in DummyForm.cs and SDockFormKeyEventHandler.cs, with the
	// members that SDockPane and QuadaVanBay fill when they raise the events.

	/// <summary>
	/// Raised before a pane is closed. Cancel keeps the pane; Dispose says whether the pane and its
	/// pages are disposed once they are taken out of the bay.
	/// </summary>
	public class CancelAndDisposeEventArgs : CancelEventArgs
	{
		private SDockPane _pane;
		private bool _dispose;

		public CancelAndDisposeEventArgs(SDockPane pane, bool dispose)
		{
			_pane = pane;
			_dispose = dispose;
		}

		public SDockPane Pane
		{
			get { return _pane; }
		}

		public bool Dispose
		{
			get { return _dispose; }
			set { _dispose = value; }
		}
	}

	/// <summary>
	/// Raised before a tab page is closed; Cancel keeps it in its pane.
	/// </summary>
	public class BeforeCloseTabPageEventArgs : CancelEventArgs
	{
		private SDockPane _pane;
		private SDockTabPage _page;

		public BeforeCloseTabPageEventArgs(SDockPane pane, SDockTabPage page)
		{
			_pane = pane;
			_page = page;
		}

		public SDockPane Pane
		{
			get { return _pane; }
		}

		public SDockTabPage TabPage
		{
			get { return _page; }
		}
	}

	/// <summary>
	/// Raised once a tab page has been taken out of its pane.
	/// </summary>
	public class AfterCloseTabPageEventArgs : EventArgs
	{
		private SDockPane _pane;
		private SDockTabPage _page;

		public AfterCloseTabPageEventArgs(SDockPane pane, SDockTabPage page)
		{
			_pane = pane;
			_page = page;
		}

		public SDockPane Pane
		{
			get { return _pane; }
		}

		public SDockTabPage TabPage
		{
			get { return _page; }
		}
	}

	/// <summary>
	/// Before closing several tab pages at once.
	/// </summary>
	public class BeforeCloseMTabPageEventArgs : CancelEventArgs
	{
		private SDockTabPage[] _pages;

		public BeforeCloseMTabPageEventArgs(SDockTabPage[] pages)
		{
			_pages = pages;
		}

		public SDockTabPage[] TabPages
		{
			get { return _pages; }
		}
	}

	/// <summary>
	/// A pane was created, merged into Target or docked beside Target on side Direction.
	/// </summary>
	public class ChangedPaneCompositionEventArgs : EventArgs
	{
		private SDockPane _pane;
		private SDockPane _target;
		private SDockDirection _dire;

		public ChangedPaneCompositionEventArgs(SDockPane pane, SDockPane target, SDockDirection dire)
		{
			_pane = pane;
			_target = target;
			_dire = dire;
		}

		public SDockPane Pane
		{
			get { return _pane; }
		}

		public SDockPane Target
		{
			get { return _target; }
		}

		public SDockDirection Direction
		{
			get { return _dire; }
		}
	}

	public class SDockFormKeyEventArgs : KeyEventArgs
	{
		public SDockFormKeyEventArgs(Keys keyData)
			: base(keyData)
		{
		}
	}

	public class SDockFormKeyPressEventArgs : KeyPressEventArgs
	{
		public SDockFormKeyPressEventArgs(char keyChar)
			: base(keyChar)
		{
		}
	}

	public class SDockFormPreviewKeyDownEventArgs : PreviewKeyDownEventArgs
	{
		public SDockFormPreviewKeyDownEventArgs(Keys keyData)
			: base(keyData)
		{
		}
	}
}
