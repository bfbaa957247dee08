/*
 * Leaf node for a fixed value from the expression. Eval and ToPredicateTreeNode both return the
 * value unchanged, and there is no column to bind. The node reports itself constant, which lets
 * BinaryNode accept it on the right of a predicate comparison.
 */
using System.Collections.Generic;
using System.Data;

namespace LoggingViewer.Expressions.Parser {
    /// <summary>
    /// Leaf node for a string, number or date constant.
    /// </summary>
    internal sealed class ConstNode : ExpressionNode {
        /// <summary>
        /// A boxed long, double, string or DateTime, as the scanner produced it.
        /// </summary>
        internal readonly object val;

        internal ConstNode(DataTable table, object val) : base(table) {
            this.val = val;
        }

        internal override void Bind(DataTable table, List<DataColumn> list) {
        }

        internal override object Eval(DataRow row) {
            return val;
        }

        internal override bool IsConstant() {
            return true;
        }

        internal override bool IsTableConstant() {
            return true;
        }

        internal override ExpressionNode Optimize() {
            return this;
        }

        internal override object ToPredicateTreeNode() {
            return val;
        }
    }
}
