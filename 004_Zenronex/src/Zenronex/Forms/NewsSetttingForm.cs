/*
 * Defines a Windows Forms dialog that only code inside this assembly can create, because its class
 * and constructor are internal.
 */
namespace Zenronex.Forms
{
	using System;

	internal partial class NewsSetttingForm : System.Windows.Forms.Form
	{
		#region Constructor

		internal NewsSetttingForm()
		{
			InitializeComponent();
		}

		#endregion

		#region on screen elements

		private void btnOK_Click(object sender, EventArgs e)
		{
		}

		#endregion
	}
}
