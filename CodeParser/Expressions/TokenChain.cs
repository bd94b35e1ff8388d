using System.Collections.Generic;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The TokenChain class represents a chain of Tokens that do not create a
    /// pre-defined pattern. The parser will dump tokens that don't match any
    /// other pattern in a TokenChain when parsing a sequence of expressions.
    /// </summary>
    public class TokenChain : Expression
    {
        /// <summary>
        /// Gets a list of tokens not defining any known structure.
        /// </summary>
        public List<Token> Tokens { get; set; }

        /// <summary>
        /// Tokens stays empty until ExpressionParser adds to it. TokenLength must be kept equal to
        /// Tokens.Count.
        /// </summary>
        public TokenChain()
        {
            Tokens = new List<Token>();
        }
    }
}
