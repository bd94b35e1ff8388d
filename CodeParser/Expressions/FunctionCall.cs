using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The function call expression repersents a call to a function. A function
    /// call is the name of a previously defined function followed by a colection
    /// of arguments to pass to the function. The expression also includes a
    /// semi-colon is one is found at the end of the call.
    /// </summary>
    public class FunctionCall : Expression
    {
        /// <summary>
        /// Gets the token used for the function name.
        /// </summary>
        /// <see cref="TokenType.Identifier"/>
        public Token Identifier { get; internal set; }
        /// <summary>
        /// Gets the token used for the function argument list.
        /// </summary>
        /// <see cref="Expressions.ArgumentList"/>
        public Expression ArgumentList { get; internal set; }
        /// <summary>
        /// Gets the token used for the end of the function call. This token may
        /// be null if the call as part of an expression or if the code didn't
        /// include the end-of-line character.
        /// </summary>
        /// <see cref="TokenType.SemiColon"/>
        public Token SemiColon { get; internal set; }
    }
}
