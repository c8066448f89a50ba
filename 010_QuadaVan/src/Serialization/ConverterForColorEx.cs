/*
 * Type converter for Color that maps colors whose ARGB value ColorEditorEx recognizes as named
 * onto the matching known color, in both directions. Other unknown colors are written as the base
 * text followed by a name in parentheses. Reading cuts off that parenthesized part before the base
 * converter parses the rest.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using QuadaVan.Controls;
using QuadaVan.Drawing;

namespace QuadaVan.Serialization
{
	public sealed class ConverterForColorEx : ColorConverter
	{
		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			if ( sourceType == typeof( string ) )
			{
				return true;
			}

			return false;
		}

		public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if ( value is string )
			{
				// Splitting on both parentheses keeps only the text before the first '(', so "10,
				// 20, 30 (name)" is parsed as "10, 20, 30 "; Split always returns at least one
				// element.
				string[] split = (value as string).Split( "()".ToCharArray() );
				
				if ( split != null && split.Length > 0 )
				{
					Color result = (Color)base.ConvertFrom( context, culture, split[0] );
					int temp = result.ToArgb();
					if ( result.IsKnownColor == false &&
						ColorEditorEx.IsNamedColor( temp ) == true )
					{
						return Color.FromKnownColor( ColorEditorEx.GetNamedColor( temp ) );
					}
					else
					{
						return result;
					}
				}
			}

			return base.ConvertFrom( context, culture, value );
		}

		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			if ( destinationType == typeof( string ) ||
				destinationType == typeof( Color ) )
			{
				return true;
			}

			return base.CanConvertTo( context, destinationType );
		}

		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if ( destinationType == typeof( string ) &&
				value is Color )
			{
				Color convert		= (Color)value;
				// Known colors skip the mapping and go straight to the base converter.
				if ( convert.IsKnownColor == false )
				{
					int		temp = convert.ToArgb();
					if ( ColorEditorEx.IsNamedColor( temp ) == true )
					{
						convert = Color.FromKnownColor( ColorEditorEx.GetNamedColor( temp ) );
						return base.ConvertTo( context, culture, convert, destinationType );
					}
					else
					{
						// The appended name is only descriptive; ConvertFrom discards it.
						string buffer = (string)base.ConvertTo( context, culture, value, destinationType );
						return buffer + " (" + QuadaVan.Drawing.DrawingUtility.ColorToName( convert ) + ")";
					}
				}
			}

			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
}
