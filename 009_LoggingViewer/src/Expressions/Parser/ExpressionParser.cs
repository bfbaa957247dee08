/*
 * Turns filter text into an ExpressionNode tree by recursive descent, looking one token ahead.
 * Scan fills the shared current-token fields and advances pos. Each parse method reads those
 * fields, consumes the tokens it uses, and leaves the next token loaded for its caller.
 * LoadExpression resets the text and position before Parse. OR chains of AND chains of
 * NOT-or-comparison terms give the precedence, and each chain builds left-nested nodes.
 */
using System;
using System.Data;
using System.Globalization;

namespace LoggingViewer.Expressions.Parser {
    /// <summary>
    /// Parses a filter in the DataColumn expression syntax: OR, AND, NOT (in rising order of
    /// binding), the comparisons = &lt;&gt; &lt; &gt; &lt;= &gt;= and LIKE, 'strings' ('' for a
    /// quote), numbers, #dates#, TRUE, FALSE, NULL, column names plain or in [brackets], and
    /// parentheses. Parse throws a SyntaxErrorException for a malformed expression.
    /// </summary>
    internal sealed class ExpressionParser {
        private readonly DataTable table;
        /// <summary>
        /// Starting empty means that Parse without LoadExpression sees the end at once and returns
        /// null.
        /// </summary>
        private string text = string.Empty;
        private int pos;

        private Tokens token;
        private string tokenText;
        private object tokenValue;
        /// <summary>
        /// Scan does not clear this field, so it carries meaning only when token is BinaryOp,
        /// UnaryOp or ZeroOp.
        /// </summary>
        private Operators.OpCode op;
        private int tokenPos;

        internal ExpressionParser(DataTable table) {
            this.table = table;
        }

        internal void LoadExpression(string data) {
            text = data ?? string.Empty;
            pos = 0;
        }

        /// <summary>
        /// Null for an empty expression.
        /// </summary>
        internal ExpressionNode Parse() {
            Scan();
            if (token == Tokens.EOS) {
                return null;
            }
            ExpressionNode node = ParseOr();
            // Tokens left over after a complete expression, such as a stray ')' or two operands in
            // a row, are rejected instead of being ignored.
            if (token != Tokens.EOS) {
                throw Unexpected();
            }
            return node;
        }

        private ExpressionNode ParseOr() {
            // The inner lambda makes AND bind tighter: 'a = 1 OR b = 2 AND c = 3' parses as a = 1
            // OR (b = 2 AND c = 3).
            return ParseConnective(Operators.OpCode.Or, () => ParseConnective(Operators.OpCode.And, ParseNot));
        }

        private ExpressionNode ParseConnective(Operators.OpCode connective, Func<ExpressionNode> parseOperand) {
            ExpressionNode node = parseOperand();
            // The loop makes the chain left-associative: 'x AND y AND z' becomes (x AND y) AND z.
            while (token == Tokens.BinaryOp && op == connective) {
                Scan();
                node = new BinaryNode(table, connective, node, parseOperand());
            }
            return node;
        }

        private ExpressionNode ParseNot() {
            if (token == Tokens.UnaryOp) {
                Scan();
                // NOT recurses, so it can repeat, and it covers the whole comparison that follows:
                // NOT a = 1 means NOT (a = 1).
                return new UnaryNode(table, Operators.OpCode.Not, ParseNot());
            }
            ExpressionNode node = ParseOperand();
            // Each term takes at most one comparison. In 'a = 1 = 2' the second '=' is left
            // unconsumed, and Parse then reports it as unexpected.
            if (token == Tokens.BinaryOp && op != Operators.OpCode.And && op != Operators.OpCode.Or) {
                // op is copied here because the following Scan overwrites it.
                Operators.OpCode comparison = op;
                Scan();
                node = new BinaryNode(table, comparison, node, ParseOperand());
            }
            return node;
        }

        private ExpressionNode ParseOperand() {
            ExpressionNode node;
            switch (token) {
                case Tokens.LeftParen:
                    Scan();
                    // A parenthesis restarts at the lowest precedence, and the Scan after the
                    // switch consumes the ')'.
                    node = ParseOr();
                    if (token != Tokens.RightParen) {
                        throw new SyntaxErrorException(string.Format("The closing parenthesis is missing at position {0}.", tokenPos));
                    }
                    break;
                case Tokens.Name:
                    node = new NameNode(table, tokenText);
                    break;
                case Tokens.Numeric:
                case Tokens.StringConst:
                case Tokens.Date:
                    node = new ConstNode(table, tokenValue);
                    break;
                case Tokens.ZeroOp:
                    // TRUE, FALSE and NULL become a ZeroOpNode keyed by the op code of the
                    // keyword.
                    node = new ZeroOpNode(op);
                    break;
                case Tokens.EOS:
                    throw new SyntaxErrorException("Syntax error: an operand is missing at the end of the expression.");
                default:
                    throw Unexpected();
            }
            // Every case that does not throw consumes its token here, which leaves the following
            // token loaded.
            Scan();
            return node;
        }

        private SyntaxErrorException Unexpected() {
            return new SyntaxErrorException(string.Format("Syntax error: unexpected '{0}' at position {1}.", tokenText, tokenPos));
        }

        /// <summary>
        /// Reads the next token into token, tokenText, tokenValue and op.
        /// </summary>
        private void Scan() {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) {
                pos++;
            }
            // Recorded after skipping whitespace, so error messages point at the token itself.
            tokenPos = pos;
            tokenValue = null;
            if (pos >= text.Length) {
                token = Tokens.EOS;
                tokenText = string.Empty;
                return;
            }

            char c = text[pos];
            if (c == '[') {
                token = Tokens.Name;
                // A bracketed name runs to the first ']' with no escape, so a name cannot contain
                // ']'.
                tokenText = ReadUntil(']', "column name");
            }
            else if (c == '\'') {
                token = Tokens.StringConst;
                tokenText = ReadUntil('\'', "string");
                // A doubled quote stands for one quote inside the string.
                while (pos < text.Length && text[pos] == '\'') {
                    tokenText += "'" + ReadUntil('\'', "string");
                }
                tokenValue = tokenText;
            }
            else if (c == '#') {
                token = Tokens.Date;
                tokenText = ReadUntil('#', "date");
                // The date is read in the current culture's format, and text it cannot read throws
                // a FormatException, not a SyntaxErrorException.
                tokenValue = DateTime.Parse(tokenText, CultureInfo.CurrentCulture);
            }
            else if (char.IsDigit(c) || (c == '-' && pos + 1 < text.Length && char.IsDigit(text[pos + 1]))) {
                token = Tokens.Numeric;
                pos++;
                // Digits and dots are taken greedily: '12' gives a long and '1.5' gives a double,
                // while '1.2.3' throws a FormatException and an integer too large for long throws
                // an OverflowException.
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) {
                    pos++;
                }
                tokenText = text.Substring(tokenPos, pos - tokenPos);
                tokenValue = tokenText.Contains(".") ? (object)double.Parse(tokenText, CultureInfo.InvariantCulture) : long.Parse(tokenText, CultureInfo.InvariantCulture);
            }
            else if (char.IsLetter(c) || c == '_') {
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_')) {
                    pos++;
                }
                tokenText = text.Substring(tokenPos, pos - tokenPos);
                // Keywords are matched in upper case, so 'and' and 'And' are operators too; any
                // other word becomes a column name.
                ScanKeyword(tokenText.ToUpperInvariant());
            }
            else {
                // The first character is consumed before ScanSecond looks at the one after it.
                pos++;
                token = Tokens.BinaryOp;
                switch (c) {
                    case '(': token = Tokens.LeftParen; break;
                    case ')': token = Tokens.RightParen; break;
                    case '=': op = Operators.OpCode.EqualTo; break;
                    case '<':
                        // '<>' is tried before '<=', and a lone '<' takes neither second
                        // character.
                        op = ScanSecond('>') ? Operators.OpCode.NotEqual : ScanSecond('=') ? Operators.OpCode.LessOrEqual : Operators.OpCode.LessThen;
                        break;
                    case '>':
                        op = ScanSecond('=') ? Operators.OpCode.GreaterOrEqual : Operators.OpCode.GreaterThen;
                        break;
                    // Any other character becomes an Unknown token, which ParseOperand or Parse
                    // then rejects as unexpected.
                    default: token = Tokens.Unknown; break;
                }
                // This covers one or two characters, kept for error messages.
                tokenText = text.Substring(tokenPos, pos - tokenPos);
            }
        }

        private void ScanKeyword(string word) {
            switch (word) {
                case "AND": token = Tokens.BinaryOp; op = Operators.OpCode.And; break;
                case "OR": token = Tokens.BinaryOp; op = Operators.OpCode.Or; break;
                case "LIKE": token = Tokens.BinaryOp; op = Operators.OpCode.Like; break;
                case "NOT": token = Tokens.UnaryOp; op = Operators.OpCode.Not; break;
                case "TRUE": token = Tokens.ZeroOp; op = Operators.OpCode.True; break;
                case "FALSE": token = Tokens.ZeroOp; op = Operators.OpCode.False; break;
                case "NULL": token = Tokens.ZeroOp; op = Operators.OpCode.Null; break;
                default: token = Tokens.Name; break;
            }
        }

        private bool ScanSecond(char second) {
            if (pos < text.Length && text[pos] == second) {
                pos++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads from after the opening character to the closing one and returns the text between.
        /// </summary>
        private string ReadUntil(char end, string what) {
            // pos is on the opening character, and the ++ steps past it; the search finds the
            // first closing character after that point, with no escaping.
            int start = ++pos;
            int close = text.IndexOf(end, start);
            if (close < 0) {
                // start - 1 is the position of the opening character.
                throw new SyntaxErrorException(string.Format("The {0} starting at position {1} is not closed.", what, start - 1));
            }
            pos = close + 1;
            return text.Substring(start, close - start);
        }
    }
}
