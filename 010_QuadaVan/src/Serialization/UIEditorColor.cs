/*
 * Edits and previews Color properties in a property grid. EditValue shows one reused ColorEditorEx
 * as a drop-down and returns the colour it holds afterwards, and PaintValue fills the preview box
 * with the property's current colour.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuadaVan.Controls;

namespace QuadaVan.Serialization
{
	/// <summary>
	/// 用于Color 属性的编辑
	/// </summary>
	public sealed class UIEditorColor : UITypeEditor
	{
		private ColorEditorEx _colEditor;

		public UIEditorColor()
		{  
			_colEditor = new ColorEditorEx();
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService =
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			if (editorService == null)
			{
				return value;
			}
			_colEditor.SetEditorService(editorService, context);
			editorService.DropDownControl(_colEditor);
			Color c = _colEditor.Color;
			// An empty colour from the editor keeps the old value, so the property is never set to
			// Color.Empty here.
			if (c.IsEmpty)
			{
				return value;
			}
			else
			{
				return c;
			}
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			Rectangle r = e.Bounds;
			Graphics g = e.Graphics;
			ITypeDescriptorContext context = e.Context;
			if (context != null && context.PropertyDescriptor != null)
			{
				//仅对Color类型有效
				object o = context.Instance;
				// The colour is read from the instance through the property descriptor rather than
				// from e.Value; a null context or descriptor leaves the preview box unpainted.
				Color col = (Color)context.PropertyDescriptor.GetValue(o);
				g.FillRectangle(new SolidBrush(col), r);
			}
		}
	}
}
