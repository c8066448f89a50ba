/*
 * Font converter that reports no sub-properties, so a property grid shows a Font as a single value
 * that cannot be expanded.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace QuadaVan.Serialization
{
	public sealed class ConverterForFontEx : FontConverter
	{
		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
		{
			return PropertyDescriptorCollection.Empty;
		}

		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return false;
		}
	}
}
