/*
 * Resolves a column name against the table in Bind, adds the column found to the caller's list,
 * and reads that column from each row in Eval, so Bind must come first. ToPredicateTreeNode gives
 * the name in brackets, the form that BinaryNode passes to its predicates.
 */
using System.Collections.Generic;
using System.Data;

namespace LoggingViewer.Expressions.Parser {
    /// <summary>
    /// Leaf node for a column name; Bind finds the column, Eval reads the row's value of it.
    /// </summary>
    internal sealed class NameNode : ExpressionNode {
        internal readonly string name;
        private DataColumn column;

        internal NameNode(DataTable table, string name) : base(table) {
            this.name = name;
        }

        internal override void Bind(DataTable table, List<DataColumn> list) {
            // Looking up a name the table lacks gives null, and that becomes an EvaluateException
            // naming the column.
            column = table.Columns[name];
            if (column == null) {
                throw new EvaluateException(string.Format("Cannot find column [{0}].", name));
            }
            list.Add(column);
        }

        internal override object Eval(DataRow row) {
            // An empty cell comes back as DBNull.Value, not null.
            return row[column];
        }

        internal override bool IsConstant() {
            return false;
        }

        internal override bool IsTableConstant() {
            return false;
        }

        internal override ExpressionNode Optimize() {
            return this;
        }

        internal override object ToPredicateTreeNode() {
            return "[" + name + "]";
        }
    }
}
