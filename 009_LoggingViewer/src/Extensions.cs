using System;
using System.Globalization;
using System.Text.RegularExpressions;

using LoggingViewer.Expressions;

namespace LoggingViewer
{
    static class Extensions
    {
        /// <summary>
        /// Turns the \uXXXX escapes that the JSON serializer writes back into their characters.
        /// </summary>
        public static string DecodeEncodedNonAsciiCharacters(string value)
        {
            return Regex.Replace(value, @"\\u(?<Value>[a-fA-F0-9]{4})",
                m => ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString());
        }

        internal static TypeClass GetTypeClass(this Type type)
        {
            // GetTypeCode reports an enum as its underlying integer type, so enums count as
            // numeric here; DBNull and other object types give None.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return TypeClass.Numeric;
                case TypeCode.DateTime:
                    return TypeClass.Date;
                case TypeCode.Boolean:
                    return TypeClass.Boolean;
                case TypeCode.String:
                case TypeCode.Char:
                    return TypeClass.String;
                default:
                    return TypeClass.None;
            }
        }
    }
}
