using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
	// Event data named by the delegates in DummyForm.cs and SDockFormKeyEventHandler.cs. No code
	// of the first commit builds them yet; the docking classes give them the members they raise.

	public class CancelAndDisposeEventArgs : CancelEventArgs
	{
	}

	public class BeforeCloseTabPageEventArgs : CancelEventArgs
	{
	}

	public class BeforeCloseMTabPageEventArgs : CancelEventArgs
	{
	}

	public class AfterCloseTabPageEventArgs : EventArgs
	{
	}

	public class ChangedPaneCompositionEventArgs : EventArgs
	{
	}

	public class SDockFormKeyEventArgs : KeyEventArgs
	{
		public SDockFormKeyEventArgs(Keys keyData) : base(keyData) { }
	}

	public class SDockFormKeyPressEventArgs : KeyPressEventArgs
	{
		public SDockFormKeyPressEventArgs(char keyChar) : base(keyChar) { }
	}

	public class SDockFormPreviewKeyDownEventArgs : PreviewKeyDownEventArgs
	{
		public SDockFormPreviewKeyDownEventArgs(Keys keyData) : base(keyData) { }
	}
}
