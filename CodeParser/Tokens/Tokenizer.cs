using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The tokenizer is the static class that contains the tokenizing logic to
    /// break the sourcecode into a collection of tokens. The tokenizer calls
    /// out to the TokenParser classes to convert the source code into tokens.
    /// </summary>
    public static class Tokenizer
    {
        /// <summary>
        /// Turn a given string of source code into a list of tokens using the
        /// given list of parsers. The parsers will be run in the order they
        /// are putinto the list, so the more expensive and generic calls should
        /// be at the end.
        /// </summary>
        /// <param name="tokenParsers">Support tokens and rules for creating them.</param>
        /// <param name="source">Source code.</param>
        /// <returns></returns>
        public static IList<Token> GetTokens(IList<TokenParser> tokenParsers, string source)
        {
            // Parsers are tried in list order and the first non-null token wins. Specific parsers
            // must come before general ones, such as keywords before Identifier.
            var parsers = tokenParsers.ToArray();

            if (String.IsNullOrWhiteSpace(source))
                return new List<Token>();

            int pLen = parsers.Length;

            // With no parsers, the whole source becomes a single Unsupported token.
            if (pLen == 0)
                return new List<Token>() { new Token() { Index = 0, Type = TokenType.Unsupported, Value = source } };

            int len = source.Length;
            var tokens = new List<Token>();
            int index = 0;
            StringBuilder unsupported = new StringBuilder();

            while (index < len)
            {
                char c = source[index];

                // Only these four whitespace characters are skipped between tokens. Inside a run
                // of unmatched characters they join the Unsupported token, whose Index is worked
                // back from its length.
                if ((c == ' ' || c == '\t' || c == '\r' || c == '\n') && unsupported.Length == 0)
                {
                    index++;
                    continue;
                }

                Token token = null;
                TokenParser parser = null;

                for (int i = 0; i < pLen; i++)
                {
                    parser = parsers[i];
                    token = parser.GetTokenAt(source, index);

                    if (token != null)
                        break;
                }

                if (token != null)
                {
                    // Unmatched characters collect into one Unsupported token, which is written
                    // out before the next real token. Its Index is worked back from the current
                    // position.
                    if (unsupported.Length > 0)
                    {
                        tokens.Add(new Token()
                        {
                            Index = (index - unsupported.Length),
                            Type = TokenType.Unsupported,
                            Value = unsupported.ToString()
                        });

                        unsupported = new StringBuilder();
                    }

                    // Parsers with RemoveTokens set, such as comment parsers, still use up their
                    // text but add no token.
                    if (!parser.RemoveTokens)
                        tokens.Add(token);

                    // A parser returning an empty Value would stop the position from advancing,
                    // and the loop would never end.
                    index += token.Value.Length;
                }
                else
                {
                    unsupported.Append(source[index++]);
                }
            }

            if (unsupported.Length > 0)
                tokens.Add(new Token()
                {
                    Index = index - unsupported.Length,
                    Type = TokenType.Unsupported,
                    Value = unsupported.ToString()
                });

            return tokens;
        }
    }
}
