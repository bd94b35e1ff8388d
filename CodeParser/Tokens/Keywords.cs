using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The Keywords TokenParser is a more general use parser that will look
    /// for specific list of words that match a particularly token type.
    /// </summary>
    public class Keywords : TokenParser
    {
        /// <summary>
        /// Setup the parser with the given keywords that match the given type.
        /// </summary>
        public Keywords(TokenType type, params string[] keywords)
            : base(type)
        {
            // Keywords are tried in array order and the first prefix match wins. List "int2"
            // before "int", or "int2" is split into "int" and "2".
            KeywordList = keywords;
        }

        /// <summary>
        /// Look for words contained in the keyword list and return a token with 
        /// the tokentype given in the constructor. Note that this is a 
        /// case-sensitive operation.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Keyword token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            for (int i = 0; i < _keywordCount; i++)
            {
                string keyword = KeywordList[i];

                // This is a prefix match, so the keyword "in" also matches the start of "input".
                if (source.Matches(index, keyword))
                {
                    Token token = new Token();
                    token.Index = index;
                    token.Type = (TokenType)Type;
                    token.Value = source.Substring(index, keyword.Length);

                    return token;
                }
            }

            return null;
        }

        private int _keywordCount;
        private string[] _keywords;

        /// <summary>
        /// Gets an array of keywords to look for.
        /// </summary>
        public string[] KeywordList
        {
            get { return _keywords; }
            private set { _keywords = value; _keywordCount = value.Length; }
        }
    }
}
