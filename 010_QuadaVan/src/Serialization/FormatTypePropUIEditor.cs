/*
 * Supplies a drop-down property-grid editor for FormatTypePair values. EditValue loads the current
 * pair into one reused FormatEditor. It limits the choices by the property's
 * FormatTypeFilterAttribute, or to TextDisplayType.AllInOne when none is present, shows the editor
 * as a drop-down, and builds a new pair from the editor's TextDisplayType and Format once the
 * drop-down closes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuadaVan.Controls;

namespace QuadaVan.Serialization
{
	public sealed class UIEditorFormatTypePair : UITypeEditor
	{
		private FormatEditor _editor;

		public UIEditorFormatTypePair()
		{ 
			_editor = new FormatEditor();
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService =
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without a drop-down service nothing is shown and the value comes back unchanged.
			if (editorService == null)
			{
				return value;
			}
			if (value != null
				&& value is FormatTypePair)
			{
				FormatTypePair ftp = (FormatTypePair)value;
				_editor.Pair = ftp;
			}
			AttributeCollection attrs = context.PropertyDescriptor.Attributes;

			FormatTypeFilterAttribute ft = null;
			bool isFilter = false;
			// Only the first filter attribute found is applied.
			foreach(Attribute attr in attrs)
			{
				if (attr is FormatTypeFilterAttribute)
				{
					ft = attr as FormatTypeFilterAttribute;
					_editor.SetFilter(ft._filter);
					isFilter = true;
					break;
				}
			}
			if (!isFilter)
			{
				_editor.SetFilter(TextDisplayType.AllInOne);
			}
			_editor.SetEditorService(editorService, context);
			editorService.DropDownControl(_editor);
			TextDisplayType t = _editor.TextDisplayType;
			string f = _editor.Format;
			// A new pair is returned even when nothing was changed in the drop-down.
			return new FormatTypePair(t, f);
		}
	}

	public sealed class FormatTypeFilterAttribute : Attribute
	{
		public TextDisplayType _filter;
		public FormatTypeFilterAttribute(TextDisplayType filter)
		{
			_filter = filter;
		}
	}
}
