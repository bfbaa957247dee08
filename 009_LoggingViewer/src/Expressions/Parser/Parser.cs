/*
 * Three enumerations classify lexical tokens, value kinds and tree node kinds; ValueType fixes
 * explicit numbers, with Unknown at -1 and a gap after Str.
 */
namespace LoggingViewer.Expressions.Parser
{
    internal enum Tokens
    {
        None, Name, Numeric, BinaryConst, StringConst, Date, LeftParen, RightParen, ZeroOp, UnaryOp, BinaryOp, Unknown, EOS
    }

    internal enum ValueType
    {
        Unknown = -1, Null = 0, Bool = 1, Numeric = 2, Str = 3, Object = 6, Date = 7
    }

    internal enum Nodes
    {
        Noop, Unop, UnopSpec, Binop, BinopSpec, Zop, Const, Name, Paren, Conv
    }
}
