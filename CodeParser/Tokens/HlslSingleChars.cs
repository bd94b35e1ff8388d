using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The HlslSingleChars TokenParser looks for special HLSL (High Level Shader
    /// Language) characters that are attached to an expression.
    /// </summary>
    public class HlslSingleChars : TokenParser
    {
        /// <summary>
        /// Override the base GetTokenAt functionality to look at any HLSL special
        /// characters and create tokens from them.
        /// </summary>
        /// <param name="source">Source code to parse.</param>
        /// <param name="index">Index into the source to start parsing from.</param>
        /// <returns>HLSL special character token, or null.</returns>
        public override Token GetTokenAt(string source, int index)
        {
            char c = source[index];

            // These characters always become one-character tokens, no matter what follows.
            // Brackets must be tokenised here for the bracket matching in ParseUtils to work.
            switch (c)
            {
                case '(':
                    return new Token() { Index = index, Type = TokenType.RoundOpen, Value = "(" };
                case ')':
                    return new Token() { Index = index, Type = TokenType.RoundClose, Value = ")" };
                case ';':
                    return new Token() { Index = index, Type = TokenType.SemiColon, Value = ";" };
                case ':':
                    return new Token() { Index = index, Type = TokenType.Colon, Value = ":" };
                case ',':
                    return new Token() { Index = index, Type = TokenType.Comma, Value = "," };
                case '[':
                    return new Token() { Index = index, Type = TokenType.SquareOpen, Value = "[" };
                case ']':
                    return new Token() { Index = index, Type = TokenType.SquareClose, Value = "]" };
                case '{':
                    return new Token() { Index = index, Type = TokenType.CurlyOpen, Value = "{" };
                case '}':
                    return new Token() { Index = index, Type = TokenType.CurlyClose, Value = "}" };
                case '?':
                    // '<' and '>' are not handled here, so annotation brackets arrive as other
                    // token types and are matched by text.
                    return new Token() { Index = index, Type = TokenType.QuestionMark, Value = "?" };
            }

            return null;
        }
    }
}
