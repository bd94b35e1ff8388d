using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The SingleKeyword class is a single keyword parser that looks for a single
    /// keyword and when found repersents it as the token type given in the
    /// constructor. This is case-sensitive.
    /// </summary>
    public class SingleKeyword : TokenParser
    {
        /// <summary>
        /// The keyword to look for and turn into a token.
        /// </summary>
        public string Keyword;

        /// <summary>
        /// Constructor for creating a new instance for the given keyword.
        /// </summary>
        public SingleKeyword(TokenType type, string keyword) : base(type)
        {
            Keyword = keyword;
        }

        /// <summary>
        /// Look for the specificed token.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Single keyword token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            // Case-sensitive prefix match. It does not check what follows, so "if" also matches
            // the start of "iffy".
            if (source.Matches(index, Keyword))
            {
                Token result = new Token();
                result.Index = index;
                result.Type = (TokenType)Type;
                result.Value = source.Substring(index, Keyword.Length);

                return result;
            }

            return null;
        }
    }
}
