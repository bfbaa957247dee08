/*
 * Leaf node for the constants null, true and false. It has no columns to bind, evaluates without
 * looking at a row, and counts as constant both in general and across a table, so optimizing
 * returns the node unchanged.
 */
using System.Data;
using System;
using System.Collections.Generic;

namespace LoggingViewer.Expressions.Parser {
    internal sealed class ZeroOpNode : ExpressionNode {
        internal readonly Operators.OpCode op;

        internal ZeroOpNode(Operators.OpCode op) : base(null) {
            this.op = op;
        }

        internal override void Bind(DataTable table, List<DataColumn> list) {
            // no DataColumnReferences to bind
        }


        internal override object Eval(DataRow row) {
            switch(op) {
                case Operators.OpCode.Null: return DBNull.Value;
                case Operators.OpCode.True: return true;
                case Operators.OpCode.False: return false;
            }
            // Any other opcode also evaluates to DBNull.
            return DBNull.Value;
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

        /// <summary>
        /// Returns the raw value (true, false or DBNull.Value), not a tree node, evaluated with no
        /// row.
        /// </summary>
        internal override object ToPredicateTreeNode() {
            return Eval(null);
        }
    }
}
