using System.Collections.Generic;
using System.Data;

namespace LoggingViewer.Expressions.Parser {
    /// <summary>
    /// A node of a parsed filter expression. Bind resolves its column names against a table; Eval
    /// gives its value for a row; ToPredicateTreeNode gives a PredicateTreeNode for a condition, or
    /// the plain value for a constant, or the bracketed name for a column.
    /// </summary>
    internal abstract class ExpressionNode {
        protected ExpressionNode(DataTable table) {
        }

        internal abstract void Bind(DataTable table, List<DataColumn> list);

        internal abstract object Eval(DataRow row);

        internal abstract bool IsConstant();

        internal abstract bool IsTableConstant();

        internal abstract ExpressionNode Optimize();

        internal abstract object ToPredicateTreeNode();
    }

    internal sealed class Operators {
        internal enum OpCode {
            Null, True, False, And, Or, Not, EqualTo, NotEqual, LessThen, GreaterThen, LessOrEqual, GreaterOrEqual, Like
        }
    }
}
