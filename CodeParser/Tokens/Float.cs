using System;
using System.Linq;
using System.Text;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The Float class is a TokenParser that will parse float constants with
    /// support for std/HLSL style suffix.
    /// </summary>
    public class Float : TokenParser
    {
        /// <summary>
        /// Look for float constants, which turn into floating point tokens.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Float token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            // Accepts digits with at most one '.', so "1.5", ".5" and "12" all match. Plain "12"
            // is also claimed here, which matters if this parser comes before Int.
            int dotCount = 0;
            int i = index;
            int l = source.Length;
            StringBuilder str = new StringBuilder();
            bool hasDigit = false;
            char c = ' ';

            // Look at all characters from the given index.
            while (i < l)
            {
                // c keeps the character that stopped the loop, so the suffix check below can look
                // at it. If the loop reaches the end of the source, c is the last digit.
                c = source[i++];

                // Only accept a single '.' in the float constant.
                if (c == '.')
                {
                    dotCount++;

                    if (dotCount != 1)
                        break;

                    str.Append('.');

                    continue;
                }

                // Only continue parsing while we see digits.
                if (c < '0' || c > '9')
                    break;

                // Remeber if we found a digit after the '.'.
                if (dotCount > 0)
                    hasDigit = true;

                str.Append(c);
            }

            // Create a token if we found some kind of float constant.
            if (hasDigit || dotCount == 0 && str.Length > 0)
            {
                // A trailing 'f', 'l' or 'h' is included in the value, so "1.0f" becomes a single
                // token of length 4.
                switch (c)
                {
                    // Append support for HLSL's float suffixes.
                    case 'f':
                    case 'l':
                    case 'h':
                        str.Append(c);
                        break;
                }

                Token token = new Token();
                token.Index = index;
                token.Type = TokenType.LiteralFloat;
                token.Value = str.ToString();

                return token;
            }

            return null;
        }
    }
}
