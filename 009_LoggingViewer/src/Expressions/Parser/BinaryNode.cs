/*
 * Evaluates and converts the two-operand nodes of a filter tree. Eval short-circuits AND and OR
 * and passes every other operator to CompareValueElements through ValueComparator, with the right
 * operand as the constant or pattern and the left as the row value. ToPredicateTreeNode turns the
 * same tree into predicate objects, and it accepts a comparison only with a column on the left and
 * a constant on the right. Bind must run on the tree before Eval, because the NameNode leaves read
 * the columns that Bind finds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace LoggingViewer.Expressions.Parser {
    /// <summary>
    /// AND, OR, a comparison or LIKE. A comparison tests a column's value against a constant
    /// through ValueComparator: an array value matches when one of its elements does, and
    /// "= NULL" matches an empty (null) value. Strings compare without regard to case, as a
    /// DataTable's do.
    /// </summary>
    internal class BinaryNode : ExpressionNode {
        internal readonly Operators.OpCode op;
        internal readonly ExpressionNode left;
        internal readonly ExpressionNode right;

        internal BinaryNode(DataTable table, Operators.OpCode op, ExpressionNode left, ExpressionNode right) : base(table) {
            this.op = op;
            this.left = left;
            this.right = right;
        }

        internal override void Bind(DataTable table, List<DataColumn> list) {
            left.Bind(table, list);
            right.Bind(table, list);
        }

        internal override object Eval(DataRow row) {
            switch (op) {
                case Operators.OpCode.And:
                    // A null or non-boolean operand counts as false, and the right side is
                    // evaluated only when the left side leaves the result open.
                    return true.Equals(left.Eval(row)) && true.Equals(right.Eval(row));
                case Operators.OpCode.Or:
                    return true.Equals(left.Eval(row)) || true.Equals(right.Eval(row));
            }
            object data = right.Eval(row);
            // DBNull on the right is turned into null first, so CompareValueElements sees a single
            // form of missing constant.
            return new ValueComparator(CompareValueElements).EvaluateElement(data == DBNull.Value ? null : data, left.Eval(row));
        }

        private bool CompareValueElements(object data, object rowVal) {
            if (data == null) {
                // A null constant never matches through this path, whatever the operator.
                return false;
            }
            if (op == Operators.OpCode.Like) {
                // * and % stand for any text.
                string pattern = "^" + Regex.Escape(data.ToString()).Replace(@"\*", ".*").Replace("%", ".*") + "$";
                // Singleline lets .* run across line breaks in multi-line values.
                return Regex.IsMatch(rowVal.ToString(), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }

            int result;
            // The type of the row value chooses the comparison, and the constant is converted to
            // that type. For example, a numeric row value of 5 against the string constant '10'
            // compares 5.0 with 10.0 and gives -1, while a text comparison would put '5' after
            // '10'.
            if (rowVal is DateTime) {
                result = ((DateTime)rowVal).CompareTo(Convert.ToDateTime(data));
            }
            else if (rowVal is bool) {
                result = ((bool)rowVal).CompareTo(Convert.ToBoolean(data));
            }
            else if (rowVal.GetType().GetTypeClass() == TypeClass.Numeric) {
                result = Convert.ToDouble(rowVal).CompareTo(Convert.ToDouble(data));
            }
            else {
                // Everything else, strings included, compares as text in the current culture,
                // ignoring case.
                result = string.Compare(rowVal.ToString(), data.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }

            switch (op) {
                case Operators.OpCode.EqualTo: return result == 0;
                case Operators.OpCode.NotEqual: return result != 0;
                case Operators.OpCode.LessThen: return result < 0;
                case Operators.OpCode.GreaterThen: return result > 0;
                case Operators.OpCode.LessOrEqual: return result <= 0;
                // The default case serves GreaterOrEqual, the one comparison not listed; Like has
                // already returned above.
                default: return result >= 0;
            }
        }

        internal override bool IsConstant() {
            return left.IsConstant() && right.IsConstant();
        }

        internal override bool IsTableConstant() {
            return left.IsTableConstant() && right.IsTableConstant();
        }

        internal override ExpressionNode Optimize() {
            return this;
        }

        /// <summary>
        /// A comparison becomes a predicate of its column and constant; the predicates have no
        /// "&lt;&gt;", "&lt;" and "&gt;", which become NOT "=", NOT "&gt;=" and NOT "&lt;=".
        /// </summary>
        internal override object ToPredicateTreeNode() {
            switch (op) {
                case Operators.OpCode.And:
                    return new AndPredicate((PredicateTreeNode)left.ToPredicateTreeNode(), (PredicateTreeNode)right.ToPredicateTreeNode());
                case Operators.OpCode.Or:
                    return new OrPredicate((PredicateTreeNode)left.ToPredicateTreeNode(), (PredicateTreeNode)right.ToPredicateTreeNode());
            }
            // A constant on the left, two columns, or a column on the right throws here instead of
            // producing a predicate.
            if (!(left is NameNode) || !right.IsConstant()) {
                throw new EvaluateException("A comparison needs a column on its left and a constant on its right.");
            }

            // NameNode yields its name wrapped in brackets, and a constant subtree yields its raw
            // value.
            string field = (string)left.ToPredicateTreeNode();
            object data = right.ToPredicateTreeNode();
            switch (op) {
                case Operators.OpCode.EqualTo: return new EqualsPredicate(field, data);
                case Operators.OpCode.NotEqual: return new NotPredicate(new EqualsPredicate(field, data));
                // A LIKE against a number or date constant fails this cast.
                case Operators.OpCode.Like: return new LikePredicate(field, (string)data);
                case Operators.OpCode.GreaterOrEqual: return new GreaterEqualsPredicate(field, data);
                case Operators.OpCode.LessOrEqual: return new LessEqualsPredicate(field, data);
                case Operators.OpCode.LessThen: return new NotPredicate(new GreaterEqualsPredicate(field, data));
                default: return new NotPredicate(new LessEqualsPredicate(field, data));
            }
        }
    }
}
