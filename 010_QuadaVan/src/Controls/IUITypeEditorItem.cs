/*
 * Gives an item the editor service and context a UI type editor supplies.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace QuadaVan.Controls
{
	public interface IUITypeEditorItem
	{
		void SetEditorService(IWindowsFormsEditorService svc,ITypeDescriptorContext context);
	}
}
