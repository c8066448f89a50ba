/*
 * Type converter for FormatTypePair that gives a property grid a list of choices and text
 * conversion. The property's FormatTypeFilterAttribute, found by GetFilter, picks which
 * TextDisplayType groups appear. String contributes one entry with an empty format, while Number
 * and Date contribute one entry per stored format. Parsing from text accepts only pairs whose type
 * fits the same filter, and ConvertTo produces either the pair's text or an InstanceDescriptor
 * that rebuilds it through its (TextDisplayType, string) constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using QuadaVan.Controls;

namespace QuadaVan.Serialization
{
	public sealed class ConverterForFormatTypePair : TypeConverter
	{
		public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		private TextDisplayType GetFilter( ITypeDescriptorContext context )
		{
			// With no context or no property descriptor, every type is allowed; otherwise the
			// first FormatTypeFilterAttribute on the property decides.
			if ( context == null || context.PropertyDescriptor == null )
			{
				return TextDisplayType.All;
			}

			AttributeCollection attribs = context.PropertyDescriptor.Attributes;
			FormatTypeFilterAttribute filterAttrib = null;

			foreach ( Attribute attrib in attribs )
			{
				if ( attrib is FormatTypeFilterAttribute )
				{
					filterAttrib = attrib as FormatTypeFilterAttribute;
					return filterAttrib._filter;
				}
			}

			return TextDisplayType.All;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
		{
			TextDisplayType filter = this.GetFilter( context );

			List<FormatTypePair> values = new List<FormatTypePair>();

			// Flags are tested one by one, so a filter of String and Date gives the empty-format
			// string entry followed by every date format, with no number formats.
			if ( ( filter & TextDisplayType.String ) == TextDisplayType.String )
			{
				values.Add( new FormatTypePair( TextDisplayType.String, "" ) );
			}

			if ( ( filter & TextDisplayType.Number ) == TextDisplayType.Number )
			{
				QuadaVan.Text.FormatHolderNumber[] n = FormatHolderSingleton.GetListN();
				foreach ( QuadaVan.Text.FormatHolderNumber temp in n )
				{
					values.Add( new FormatTypePair( TextDisplayType.Number, temp.Format ) );
				}
			}

			if ( ( filter & TextDisplayType.Date ) == TextDisplayType.Date )
			{
				QuadaVan.Text.FormatHolderDate[] d = FormatHolderSingleton.GetListD();
				foreach ( QuadaVan.Text.FormatHolderDate temp in d )
				{
					values.Add( new FormatTypePair( TextDisplayType.Date, temp.Format ) );
				}
			}

			StandardValuesCollection collection = new StandardValuesCollection( values );

			return collection;
		}

		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			if ( sourceType == typeof( string ) )
			{
				return true;
			}

			return base.CanConvertFrom( context, sourceType );
		}

		public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if ( value is string )
			{
				string buffStr = value as string;
				try
				{
					FormatTypePair buffInst = FormatTypePair.ToFormatTypePair( buffStr );
					TextDisplayType filter = this.GetFilter( context );

					// The parsed type must lie wholly inside the filter; a Number pair read under
					// a Date-only filter goes to the base converter instead.
					if ( ( buffInst.Type & filter ) == buffInst.Type )
					{
						return buffInst;
					}
					else
					{
						return base.ConvertFrom( context, culture, value );
					}
				}
				catch ( Exception )
				{
					// Parse failures from ToFormatTypePair are also handed to the base converter
					// rather than rethrown.
					return base.ConvertFrom( context, culture, value );
				}
			}
			else
			{
				return base.ConvertFrom( context, culture, value );
			}
		}

		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			if ( destinationType == typeof( string ) ||
				destinationType == typeof( InstanceDescriptor ) )
			{
				return true;
			}

			return base.CanConvertTo( context, destinationType );
		}

		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if ( value is FormatTypePair )
			{
				if ( destinationType == typeof( string ) )
				{
					FormatTypePair buffValue = value as FormatTypePair;
					return buffValue.ToString();
				}
				else if ( destinationType == typeof( InstanceDescriptor ) )
				{
					FormatTypePair buffValue = value as FormatTypePair;

					// GetConstructor returns null unless FormatTypePair has a public constructor
					// taking exactly these two parameter types, so this list must follow that
					// signature.
					ConstructorInfo info = typeof( FormatTypePair ).GetConstructor
						( new Type[]
						{
							typeof( TextDisplayType ),
							typeof( string )
						}
						);

					object[] param = new object[2];
					param[0] = buffValue.Type;
					param[1] = buffValue.Format;

					return new InstanceDescriptor( info, param );
				}
			}

			return base.ConvertTo( context, culture, value, destinationType );
		}

		public override bool IsValid( ITypeDescriptorContext context, object value )
		{
			if ( value is FormatTypePair )
			{
				return base.IsValid( context, value );
			}
			else
			{
				// Values of other types show their runtime type name in a message box before the
				// base check runs.
				System.Windows.Forms.MessageBox.Show( value.GetType().ToString() );
				return base.IsValid( context, value );
			}
		}
	}
}
