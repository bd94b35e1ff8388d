namespace CodeParser.Tokens
{
    public enum TokenType
    {
        CommentBlock,
        CommentLine,
        Operator,
        Identifier,

        LiteralString,
        LiteralInt, 
        LiteralFloat,
        
        Unsupported, 

        RoundOpen, RoundClose,
        SquareOpen, SquareClose,
        CurlyOpen, CurlyClose,
        SemiColon, QuestionMark, 
        Colon, Comma, Point,
        /// <summary>
        /// Token types for single characters, the dot and precompiler directives.
        /// </summary>
        PrecompilerDirective,
    }
}
