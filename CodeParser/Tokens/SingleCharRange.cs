using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The SingleCharRange TokenParser class is used for parsing tokens based
    /// on a unique opening character. The SingleCharRange will read continue
    /// reading until a character is given point which is not within the given
    /// range.
    /// </summary>
    public class SingleCharRange : TokenParser
    {
        /// <summary>
        /// The char which must open a new tokens in this class.
        /// </summary>
        public char Min;

        /// <summary>
        /// The char which ends the series of allowed characters.
        /// </summary>
        public char Max;

        /// <summary>
        /// Constructor a new instance of this class.
        /// </summary>
        public SingleCharRange(TokenType type, char min, char max) : base(type)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Look ahead to see if the source in the given index is the open
        /// character. If so, read ahead to find the closing character.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Single character range token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            // The loop runs to i == l so a run reaching the end of the source still produces a
            // token. At i == l the range check is skipped.
            for (int i = index, l = source.Length; i <= l; i++)
            {
                if (i < l)
                {
                    char c = source[i];

                    if (c >= Min && c <= Max)
                        continue;
                }

                // The first character must be in range, otherwise there is no token. "abc1" with
                // the range a to z gives "abc".
                if (i <= index)
                    return null;

                Token token = new Token();
                token.Index = index;
                token.Type = (TokenType)Type;
                token.Value = source.Substring(index, i - index);
                return token;
            }

            return null;
        }
    }
}
