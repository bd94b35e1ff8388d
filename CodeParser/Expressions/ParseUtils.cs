using System;
using System.Collections.Generic;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// Bracket matching, splitting and searching helpers shared by the expression parsers. All
    /// indexes here are token indexes, not character positions in the source.
    /// </summary>
    public static class ParseUtils
    {
        /// <summary>
        /// Given an array of tokens, take the index of an opening bracket and
        /// find the closing bracket index.
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index of the opening bracket.</param>
        /// <param name="open">Token type for the opening bracket.</param>
        /// <param name="close">Token type for the closing bracket.</param>
        /// <returns>
        /// Index of the related closing bracket, or null if the closing bracket
        /// could not be found before reaching the end of the token array.
        /// </returns>
        public static int? FindClosingBracket(Token[] tokens, int index, TokenType open, TokenType close)
        {
            // The start index must point at the opener, because the depth count below starts at
            // one for it.
            if (tokens[index].Type != open)
                throw new Exception("Index should point to a opening bracket for which the closing bracket must be found.");

            int bracketLevel = 1;
            int tokenLength = tokens.Length;

            // Scanning begins just after the opener. A nested opener raises the depth and each
            // closer lowers it, so the closer that brings the depth to zero is the match.
            for (int i = index + 1; i < tokenLength; i++)
            {
                Token token = tokens[i];

                if (token.Type == open)
                    bracketLevel++;

                if (token.Type == close)
                    bracketLevel--;

                if (bracketLevel == 0)
                {
                    return i;
                }
            }

            // Returns null when the token array ends while the depth is still above zero.
            return null;
        }

        /// <summary>
        /// Given an array of tokens, take the index of an opening bracket and
        /// find the closing bracket index.
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index of the opening bracket.</param>
        /// <param name="open">Token value for the opening bracket.</param>
        /// <param name="close">Token value for the closing bracket.</param>
        /// <returns>
        /// Index of the related closing bracket, or null if the closing bracket
        /// could not be found before reaching the end of the token array.
        /// </returns>
        public static int? FindClosingBracket(Token[] tokens, int index, string open, string close)
        {
            // This overload matches on token text, not token type. It is used for brackets such as
            // '<' and '>' that share a type with other operators.
            if (tokens[index].Value != open)
                throw new Exception("Index should point to a opening bracket for which the closing bracket must be found.");

            int bracketLevel = 1;
            int tokenLength = tokens.Length;

            for (int i = index + 1; i < tokenLength; i++)
            {
                Token token = tokens[i];

                if (token.Value == open)
                    bracketLevel++;

                if (token.Value == close)
                    bracketLevel--;

                if (bracketLevel == 0)
                {
                    return i;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null unless the token at the index is a CurlyOpen. This holds whatever open and
        /// close types are passed in.
        /// </summary>
        public static Token[] GetCodeBlockTokens(Token[] tokens, int index, TokenType open, TokenType close)
        {
            Token[] codeTokens = null;
            Token token = tokens[index];

            if (token.Type == TokenType.CurlyOpen)
            {
                int? closeIndex = FindClosingBracket(tokens, index, open, close);

                if (closeIndex == null)
                {
                    // An unclosed block takes every token up to the end of the array.
                    codeTokens = tokens.SubSet(index);
                }
                else
                {
                    // The length counts both braces. An opener at 3 with its closer at 7 gives 5
                    // tokens.
                    codeTokens = tokens.SubSet(index, (int)closeIndex - index + 1);
                }
            }

            return codeTokens;
        }

        /// <summary>
        /// The groups alternate as [splitter], group and so on, ending with a trailing group that
        /// may be empty. Splitters nested inside any bracket stay inside their group.
        /// </summary>
        public static List<List<Token>> SplitTokenChain(Token[] tokens, int index, int length, TokenType splitter)
        {
            int curlyLevel = 0;
            int roundLevel = 0;
            int squareLevel = 0;
            var returnTokens = new List<List<Token>>();
            var currentTokenGroup = new List<Token>();

            for (int i = index; i < index + length; i++)
            {
                Token token = tokens[i];

                if (token.Type == TokenType.RoundOpen)
                    roundLevel++;

                if (token.Type == TokenType.SquareOpen)
                    squareLevel++;

                if (token.Type == TokenType.CurlyOpen)
                    curlyLevel++;

                if (token.Type == TokenType.RoundClose)
                    roundLevel--;

                if (token.Type == TokenType.SquareClose)
                    squareLevel--;

                if (token.Type == TokenType.CurlyClose)
                    curlyLevel--;

                // The "<= 0" test lets extra closers, which drive a level negative, still count as
                // top level.
                if (roundLevel <= 0 && squareLevel <= 0 && curlyLevel <= 0 && token.Type == splitter)
                {
                    returnTokens.Add(new List<Token>() { token });
                    returnTokens.Add(currentTokenGroup);
                    currentTokenGroup = new List<Token>();
                }
                else
                {
                    currentTokenGroup.Add(token);
                }
            }

            returnTokens.Add(currentTokenGroup);

            return returnTokens;
        }

        /// <summary>
        /// The search includes the start index itself and returns null when nothing matches.
        /// </summary>
        public static int? FindTokenIndex(Token[] tokens, int index, TokenType tokenType)
        {
            for (int i = index; i < tokens.Length; i++)
            {
                if (tokens[i].Type == tokenType)
                    return i;
            }

            return null;
        }

        public static int? FindTokenIndex(Token[] tokens, int index, string tokenValue)
        {
            for (int i = index; i < tokens.Length; i++)
            {
                if (tokens[i].Value == tokenValue)
                    return i;
            }

            return null;
        }
    }
}
