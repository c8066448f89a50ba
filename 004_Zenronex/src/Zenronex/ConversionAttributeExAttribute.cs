using System;

namespace Zenronex
{
    /// <summary>
    /// Marks a property for conversion to a DataTable column (see IDataTableConverter):
    /// whether it becomes a column and whether that column allows DBNull.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConversionAttributeExAttribute : Attribute
    {
        public bool DataTableConversion { get; set; }
        public bool AllowDbNull { get; set; }
    }
}
