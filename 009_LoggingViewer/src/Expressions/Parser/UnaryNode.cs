/*
 * Negates its operand. Eval returns true whenever the operand is anything other than boolean true,
 * so a null or DBNull operand gives true. ToPredicateTreeNode wraps the operand's predicate in a
 * NotPredicate. Binding and constancy pass straight through to the operand.
 */
using System.Collections.Generic;
using System.Data;

namespace LoggingViewer.Expressions.Parser {
    /// <summary>
    /// NOT of its operand: true where the operand is not true.
    /// </summary>
    internal class UnaryNode : ExpressionNode {
        internal readonly Operators.OpCode op;
        internal readonly ExpressionNode right;

        internal UnaryNode(DataTable table, Operators.OpCode op, ExpressionNode right) : base(table) {
            this.op = op;
            this.right = right;
        }

        internal override void Bind(DataTable table, List<DataColumn> list) {
            right.Bind(table, list);
        }

        internal override object Eval(DataRow row) {
            return !true.Equals(right.Eval(row));
        }

        internal override bool IsConstant() {
            return right.IsConstant();
        }

        internal override bool IsTableConstant() {
            return right.IsTableConstant();
        }

        internal override ExpressionNode Optimize() {
            return this;
        }

        internal override object ToPredicateTreeNode() {
            // The operand must produce a PredicateTreeNode; NOT over a bare column or constant
            // fails this cast.
            return new NotPredicate((PredicateTreeNode)right.ToPredicateTreeNode());
        }
    }
}
