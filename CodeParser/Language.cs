using System.Collections.Generic;
using CodeParser.Tokens;
using CodeParser.Expressions;

namespace CodeParser
{
    /// <summary>
    /// The Language class is the main entry-point for external programs to 
    /// convert source code into Tokens and Expressions. Create an instance of
    /// the Language class with the appropriate TokenParsers and ExpressionParsers,
    /// then call GetTokens to convert code into tokens and the DocumentParser's
    /// Parse method to convert the tokens into expressions.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Gets a list of TokenParsers used for tokenizing this languages code.
        /// </summary>
        public List<TokenParser> TokenParsers { get; set; }

        /// <summary>
        /// Gets the DocumentParser loaded with expression parsing logic.
        /// </summary>
        public DocumentParser DocumentParser { get; set; }
    }
}
