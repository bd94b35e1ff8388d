using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// Responsible for checking whether or not a string of code can be turned
    /// into a token.
    /// </summary>
    public abstract class TokenParser
    {
        /// <summary>
        /// Constructor for creating a token parser without sepcifying a type.
        /// Must be specified by the sub-class.
        /// </summary>
        protected TokenParser()
        {
        }
        
        /// <summary>
        /// Constructor for creating a new token parser for a given token type.
        /// </summary>
        protected TokenParser(TokenType type)
        {
            // A null Type means the subclass sets the token type itself. Parsers that cast Type
            // must be built with this constructor.
            this.Type = type;
        }

        /// <summary>
        /// Gets the token type this parser repersents.
        /// </summary>
        public TokenType? Type { get; private set; }

        /// <summary>
        /// Gets or sets whether or not to remove the tokens from the returned
        /// token list.
        /// </summary>
        public bool RemoveTokens { get; set; }

        /// <summary>
        /// This method should create a token if the given character is an
        /// instance of the represented token type. Technically any type of
        /// logic should be fine as long as tokens are returned when expected.
        /// If the source is not an instance of the represented token, null
        /// should be returned.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Token repersenting the source, or null.</returns>
        public abstract Token GetTokenAt(string source, int index);
    }
}
