using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The Keychars TokenParser class is used for parsing tokens based
    /// on specific, unique, single characters.
    /// Every character given in the constructor will translate the given token
    /// type.
    /// </summary>
    public class Keychars : TokenParser
    {
        /// <summary>
        /// Setup a new instance of this parser with the given unique characters.
        /// </summary>
        /// <param name="type">The token type to return for these chars.</param>
        /// <param name="allowedChars">List of unique character to parse.</param>
        public Keychars(TokenType type, params char[] allowedChars)
            : base(type)
        {
            Chars = allowedChars;
        }

        /// <summary>
        /// If the character in the source matches a key character, return a
        /// token representing it. If no character matches, return null.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Unqiue char token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            char c = source[index];

            // If the next character is also in the set, no token is made, so "==" or "<=" fall
            // through to later parsers.
            if (index < source.Length - 1)
            {
                char nextChar = source[index + 1];

                for (int i = 0; i < _charCount; i++)
                {
                    if (nextChar == _chars[i])
                        return null;
                }
            }

            for (int i = 0; i < _charCount; i++)
            {
                if (c == _chars[i])
                {
                    Token token = new Token();
                    token.Index = index;
                    token.Type = (TokenType)Type;
                    token.Value = String.Empty + c;

                    return token;
                }
            }

            return null;
        }

        /// <summary>
        /// Class core logic is based around this array of single characters.
        /// </summary>
        public char[] Chars
        {
            get { return _chars; }
            private set { _chars = value; _charCount = value.Length; }
        }

        private int _charCount;
        private char[] _chars;
    }
}
