using System.Collections.Generic;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The ArgumentList class represents a colection of sub-expressions that
    /// make up the arguments to a function or some similar expression.
    /// </summary>
    public class ArgumentList : Expression
    {
        public ArgumentList() : base()
        {
            // Arguments is separate from Expressions, so filling one does not fill the other.
            Arguments = new List<Expression>();
        }

        /// <summary>
        /// Gets the argument list opening Token.
        /// </summary>
        /// <see cref="TokenType.RoundOpen"/>
        public Token OpenBracket { get; internal set; }
        /// <summary>
        /// Gets the argument list closing Token.
        /// </summary>
        /// <see cref="TokenType.RoundClose"/>
        public Token CloseBracket { get; internal set; }
        /// <summary>
        /// Gets a list of argument expressions.
        /// </summary>
        public List<Expression> Arguments { get; private set; }
    }
}
