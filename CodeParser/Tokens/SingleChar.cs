using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The SingleChar TokenParser class is used for parsing tokens based
    /// on unique closing or opening characters. If the given character in the
    /// constructor is found in the source code, the given TokenType will be set
    /// for the token.
    /// </summary>
    public class SingleChar : TokenParser
    {
        /// <summary>
        /// The character to use to define this token.
        /// </summary>
        public char Char;

        /// <summary>
        /// Constructor for creating a new instance of this class.
        /// </summary>
        public SingleChar(TokenType type, char @char)
            : base(type)
        {
            Char = @char;
        }

        /// <summary>
        /// Handles the logic for creating the token when source matches.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Single char token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            // Throws if index is past the end. The tokenizer only calls it with index < length.
            if (source[index] != Char)
                return null;

            Token result = new Token();
            result.Index = index;
            result.Type = (TokenType)Type;
            // String.Empty + Char turns the char into a one-character string.
            result.Value = String.Empty + Char;

            return result;
        }
    }
}
