using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The StringBlock class is a TokenParser that creates string block tokens
    /// when it finds an opening string that matching a specific type of
    /// closing string.
    /// </summary>
    public class StringBlock : TokenParser
    {
        /// <summary>
        /// The beginning string which will trigger this parser.
        /// </summary>
        public string Begin;

        /// <summary>
        /// The string that must be found to end the string block.
        /// </summary>
        public string End;

        /// <summary>
        /// Setup a new string block with the given opening and closing strings.
        /// </summary>
        public StringBlock(TokenType type, string begin, string end) : base(type)
        {
            Begin = begin;
            End = end;
        }

        /// <summary>
        /// If the source matches the opening string, read ahead until the closing
        /// string is found. If the closing string is found, return the string
        /// block token, otherwise return null.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>String block token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            if (source.Matches(index, Begin))
            {
                string end = End;
                int l = source.Length;

                // The search for End begins after Begin, so "/*/" does not close a block comment.
                for (int i = index + Begin.Length; i < l; i++)
                {
                    if (source.Matches(i, end))
                    {
                        Token result = new Token();
                        result.Index = index;
                        result.Type = (TokenType)Type;
                        result.Value = source.Substring(index, i - index + end.Length);

                        return result;
                    }
                }
            }

            return null;
        }
    }
}
