/*
 * Single converter that fills a property grid drop-down with float values described by a
 * ListFloatAttribute on the property. In fixed mode the list runs from _min to _max in steps of
 * _step. In flexible mode it is a window of _range on each side of the property's current value,
 * stepped by _step and clipped to _min.._max. Properties without the attribute get the base
 * converter's list and report no standard values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuadaVan.Serialization
{
    public sealed class ConverterForListFloat : SingleConverter
    {
        #region ITypeConverter 멤버

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Expects a context with a property descriptor; the first ListFloatAttribute found is
            // used.
            AttributeCollection attribs = context.PropertyDescriptor.Attributes;
            ListFloatAttribute filterAttrib = null;
            
            foreach (Attribute attrib in attribs)
            {
                if ( attrib is ListFloatAttribute )
                {
                    filterAttrib = attrib as ListFloatAttribute;
                    break;
                }
            }

            if ( filterAttrib != null )
            {
                List<float> buffArray = new List<float>();

                if ( filterAttrib._isFlexible == false )
                {
                    // 범위가 일정
                    float temp = filterAttrib._min;
                    // For min 0, max 1 and step 0.25 this yields 0, 0.25, 0.5, 0.75 and 1.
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
                    // Without an instance there is no current value to centre on, so the base list
                    // is used.
                    if ( instace == null )
                    {
                        return base.GetStandardValues( context );
                    }

                    float item = (float)context.PropertyDescriptor.GetValue( instace );
                    // In float arithmetic range / step * step stays about equal to range: item 5,
                    // range 1 and step 0.5 give 4, 4.5, 5, 5.5 and 6 before clipping.
                    float begin = item - filterAttrib._range / filterAttrib._step * filterAttrib._step;
                    float end = item + filterAttrib._range / filterAttrib._step * filterAttrib._step;

                    float temp = begin;
                    while ( temp <= end )
                    {
                        // Values outside _min.._max are skipped, but stepping continues through
                        // the whole window.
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
            ListFloatAttribute filterAttrib = null;

            foreach (Attribute attrib in attribs)
            {
                if (attrib is ListFloatAttribute)
                {
                    filterAttrib = attrib as ListFloatAttribute;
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

    public sealed class ListFloatAttribute : Attribute
    {
        /// <summary>
        /// Both constructors overwrite these NaN defaults.
        /// </summary>
        public float _min = Single.NaN;
        public float _max = Single.NaN;
        public float _step = Single.NaN;
        public bool _isFlexible;
        public float _range;

        public ListFloatAttribute(float min, float max, float step)
        {
            _min = min;
            _max = max;
            _step = step;
            // A zero step would never advance the list loops, so it is rejected.
            if ( step == 0.0f )
            {
                throw new Exception( "step" );
            }
        }

        public ListFloatAttribute( float min, float max, float step, float range )
        {
            _min = min;
            _max = max;
            _step = step;

            _isFlexible = true;
            _range = range;

            if ( step == 0.0f )
            {
                throw new Exception( "step" );
            }
            // Flexible mode needs a positive window width.
            if ( range <= 0.0f )
            {
                throw new Exception( "range" );
            }
        }
    }	
}
