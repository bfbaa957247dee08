/*
 * One enumeration classifies values by broad type, with None first.
 */
namespace LoggingViewer.Expressions
{
    internal enum TypeClass { None, Numeric, Date, Boolean, String };
}
