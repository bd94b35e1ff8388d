using System;
using System.Linq;
using System.Text;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The Int class is a TokenParser that will parse int constants with
    /// support for std/HLSL style suffix.
    /// </summary>
    public class Int : TokenParser
    {
        /// <summary>
        /// Look for int constants, which turn into integer tokens.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Int token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            // The same stop-character approach as Float, but '.' stops the scan. In "1.5" this
            // parser gives "1" if it runs before Float.
            int i = index;
            int l = source.Length;
            StringBuilder str = new StringBuilder();
            char c = ' ';

            while (i < l)
            {
                c = source[i++];

                if (c < '0' || c > '9')
                    break;

                str.Append(c);
            }

            if (str.Length > 0)
            {
                // Include support for HLSL's int suffixes.
                if (c == 'u' || c == 'l' || c == 'h')
                {
                    str.Append(c);
                }

                Token token = new Token();
                token.Index = index;
                token.Type = TokenType.LiteralInt;
                token.Value = str.ToString();

                return token;
            }

            return null;
        }
    }
}
