using System;
using System.Linq;
using System.Text;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The Precompiler class handles the logic of finding 'precompiler directives'
    /// which is just another name for preprocessor directives in C based or
    /// similar languages. A precompiler directive starts with the pound (#)
    /// character and ends with any valid identifier name. Pounds in the middle
    /// of the word are not considered precompiler directives and are left alone.
    /// </summary>
    public class Precompiler : TokenParser
    {
        /// <summary>
        /// Implement the core logic for finding precompiler directive tokens.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>Precompiler directive tokens.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            int i = index;
            int l = source.Length;
            StringBuilder str = new StringBuilder();
            bool isFirstChar = true;

            // Continue to read through the end of the directive, which is any
            // valid identifier's end.
            while (i < l)
            {
                bool isValid = false;

                char c = source[i];

                if (isFirstChar)
                {
                    // The first character must be '#'. After that, only lowercase letters, digits
                    // and '_' continue the directive.
                    isValid = c == '#';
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

                // The token ends at the first invalid character or at the end of the source. A
                // lone "#" still produces a token.
                if (!isValid || i == l)
                {
                    if (i <= index)
                        return null;

                    Token token = new Token();
                    token.Index = index;
                    token.Type = TokenType.PrecompilerDirective;
                    token.Value = str.ToString();

                    return token;
                }

                isFirstChar = false;
            }

            return null;
        }
    }
}
