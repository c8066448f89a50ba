/*
 * Int32 converter that fills a property grid drop-down with integers described by a
 * ListInt32Attribute on the property. Fixed mode lists _min to _max in steps of _step. Flexible
 * mode lists a window around the property's current value, clipped to _min.._max. An optional
 * extra value from the five-argument attribute constructor is placed first. Properties without the
 * attribute fall back to the base converter and report no standard values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuadaVan.Serialization
{
    public sealed class ConverterForListInt32 : Int32Converter
    {
        #region ITypeConverter 멤버

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            AttributeCollection attribs = context.PropertyDescriptor.Attributes;
            ListInt32Attribute filterAttrib = null;
            
            foreach (Attribute attrib in attribs)
            {
                if ( attrib is ListInt32Attribute )
                {
                    filterAttrib = attrib as ListInt32Attribute;
                    break;
                }
            }

            if ( filterAttrib != null )
            {
                List<int> buffArray = new List<int>();

                // The extra value goes ahead of the range; if it also lies in the range, it
                // appears twice.
                if ( filterAttrib._hasException == true )
                {
                    buffArray.Add( filterAttrib._valueException );
                }

                if ( filterAttrib._isFlexible == false )
                {
                    // 범위가 일정 / (절대값 범위)
                    int temp = filterAttrib._min;
                    // For min 0, max 10 and step 5 this yields 0, 5 and 10; with the extra value
                    // -1 the list is -1, 0, 5, 10.
                    while ( temp <= filterAttrib._max )
                    {
                        buffArray.Add( temp );
                        temp += filterAttrib._step;
                    }
                }
                else
                {
                    // 유동값일때

                    object instace = context.Instance;
                    // In flexible mode a missing instance returns the base list, which also drops
                    // the extra value.
                    if ( instace == null )
                    {
                        return base.GetStandardValues( context );
                    }

                    // The property value must be a boxed int for this cast.
                    int item = (int)context.PropertyDescriptor.GetValue( instace );
                    // Integer division rounds the window down to whole steps: range 7 and step 2
                    // give 7/2*2 = 6, so item 10 with min 0 and max 20 lists 4, 6, ..., 16.
                    int begin = item - filterAttrib._range / filterAttrib._step * filterAttrib._step;
                    int end = item + filterAttrib._range / filterAttrib._step * filterAttrib._step;

                    int temp = begin;
                    while ( temp <= end )
                    {
                        if ( temp >= filterAttrib._min &&
                            temp <= filterAttrib._max )
                        {
                            buffArray.Add( temp );
                        }

                        temp += filterAttrib._step;
                    }
                }

                StandardValuesCollection collection = new StandardValuesCollection( buffArray.ToArray() );

                return collection;
            }

            return base.GetStandardValues(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            AttributeCollection attribs = context.PropertyDescriptor.Attributes;
            ListInt32Attribute filterAttrib = null;

            foreach (Attribute attrib in attribs)
            {
                if (attrib is ListInt32Attribute)
                {
                    filterAttrib = attrib as ListInt32Attribute;
                    break;
                }
            }

            if ( filterAttrib != null )
            {
                return true;
            }

            return false;
        }

        #endregion
    }

    public sealed class ListInt32Attribute : Attribute
    {
        /// <summary>
        /// Every constructor overwrites these MinValue defaults.
        /// </summary>
        public int _min = Int32.MinValue;
        public int _max = Int32.MinValue;
        public int _step = Int32.MinValue;
        public bool _isFlexible;
        public int _range;
        public int _valueException;
        public bool _hasException;
        /// <summary>
        /// Text paired with _valueException; the five-argument constructor requires it to be
        /// non-empty.
        /// </summary>
        public string _textException;


        public ListInt32Attribute(int min, int max, int step)
        {
            _min = min;
            _max = max;
            _step = step;
            _isFlexible = false;
            _hasException = false;
            _textException = "";
            // A zero step would never advance the list loops, so it is rejected.
            if (step == 0)
            {
                throw new Exception("step");
            }
        }

        public ListInt32Attribute(int min, int max, int step, int range)
        {
            _min = min;
            _max = max;
            _step = step;

            _isFlexible = true;
            _range = range;
            _hasException = false;
            _textException = "";

            if (step == 0)
            {
                throw new Exception( "step" );
            }
            if ( range <= 0 )
            {
                throw new Exception( "range" );
            }
        }

        /// <summary>
        /// This constructor chains to the fixed-mode constructor, so an extra value is only ever
        /// combined with a fixed range.
        /// </summary>
        public ListInt32Attribute( int min, int max, int step, int exvalue, string exception )
            : this( min, max, step )
        {
            _valueException = exvalue;
            _hasException = true;
            _textException = exception;
            if ( _textException.Length == 0 )
            {
                throw new Exception( "ListInt32Attribute" );
            }
        }
    }
}
