/*
 * Pairs a TextDisplayType with a format string and converts the pair to and from the text form
 * "EnumName,format". Designer attributes attach a type converter and an editor to the class.
 * Equality and hashing both use both parts of the pair.
 */
using System;
using QuadaVan.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;

namespace QuadaVan.Controls
{
    /// <summary>
    /// This class has formatname of number or date format.
    /// </summary>
    [TypeConverter(typeof(ConverterForFormatTypePair))]
    [DisplayName("x3")]
    [Editor(typeof(UIEditorFormatTypePair) , typeof(UITypeEditor))]
    public class FormatTypePair
    {
        TextDisplayType _type;
        string _format;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        /// <param name="format"></param>
        public FormatTypePair(TextDisplayType type, string format)
        {
            _type = type;
            _format = format;
        }

        /// <summary>
        /// Format type Date or Number.
        /// </summary>
        [Description("x44")]
        [DisplayName("x4")]
        public TextDisplayType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Format
        /// </summary>
        [DisplayName("x5")]
        [Description("x55")]
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public override string ToString()
        {
            // Enum.GetName returns null for a value that has no named member, and concatenation
            // turns that null into an empty string, giving just "," followed by the format.
            string typevalue = Enum.GetName(typeof(TextDisplayType), _type);
            return typevalue + "," + _format;
        }

        public static string ToString(FormatTypePair value)
        {
            return value.ToString();
        }

        public static FormatTypePair ToFormatTypePair(string value)
        {
            // The split happens at the first comma, so the format may itself contain commas:
            // "A,x,y" gives type "A" and format "x,y". Input without a comma makes IndexOf return
            // -1, and Substring then throws ArgumentOutOfRangeException.
            int cidx = value.IndexOf(',');

            string typeStr = value.Substring(0, cidx);
            string formatStr = value.Substring(cidx + 1, value.Length - cidx - 1);

            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a member.
            TextDisplayType enumtype = (TextDisplayType)Enum.Parse(typeof(TextDisplayType), typeStr);
            
            return new FormatTypePair(enumtype, formatStr);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is FormatTypePair))
            {
                return false;
            }
            FormatTypePair other = obj as FormatTypePair;
            // The format comparison is ordinal and case-sensitive; a null Format on this instance
            // throws NullReferenceException.
            return this.Type == other.Type && this.Format.Equals(other.Format);
        }

        public override int GetHashCode()
        {
            // XORing the enum value with the format's hash keeps equal pairs hashing equal,
            // because Equals compares the same two parts.
            return (int)Type ^ Format.GetHashCode();
        }
    }
}
