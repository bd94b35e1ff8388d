using System;
using System.Linq;
using System.Text;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The Identifier class is a TokenParser that creates custom identifier
    /// tokens which include variable, class, function, constant names, and more.
    /// </summary>
    public class Identifier : TokenParser
    {
        /// <summary>
        /// Parse a valid identifier name from source code.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Identifier token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            int i = index;
            int l = source.Length;
            StringBuilder str = new StringBuilder();
            bool isFirstChar = true;

            // Continue reading until we have found the end of the identifier.
            while (i < l)
            {
                bool isValid = false;

                char c = source[i];

                if (isFirstChar)
                {
                    // Only lowercase letters and '_' can start an identifier. Uppercase letters
                    // end it, so "myVar" gives "my".
                    isValid = (c >= 'a' && c <= 'z') || c == '_';
                }
                else
                {
                    isValid = (c >= 'a' && c <= 'z') ||
                          (c >= '0' && c <= '9') || c == '_';
                }

                if (isValid)
                {
                    str.Append(c);
                    i++;
                }

                if (!isValid || i == l)
                {
                    if (i <= index)
                        return null;

                    Token token = new Token();
                    token.Index = index;
                    token.Type = TokenType.Identifier;
                    token.Value = str.ToString();

                    return token;
                }

                isFirstChar = false;
            }

            return null;
        }
    }
}
