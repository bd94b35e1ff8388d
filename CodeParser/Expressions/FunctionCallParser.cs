using System;
using System.Collections.Generic;
using System.Linq;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The FunctionCallParser repersents a call the a function. A function call
    /// is generally identified by an indentifier token followed by an argument
    /// list (group of ExpressionParsers).
    /// </summary>
    public class FunctionCallParser : ExpressionParser
    {
        public FunctionCallParser()
        {
            ArgumentListParsers = new List<ExpressionParser>();
        }

        /// <summary>
        /// Parse a function call.
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index into the tokens to start parsing from (always 0).</param>
        /// <returns>FunctionCall expression instance.</returns>
        public override Expression Parse(Token[] tokens, int index)
        {
            // Requires at least two tokens after the index: the identifier, the '(' and something
            // after it.
            if (index >= tokens.Length - 2)
                return null;

            Token type = tokens[index];
            Token openBracket = tokens[index + 1];

            if (type.Type == TokenType.Identifier && openBracket.Type == TokenType.RoundOpen)
            {
                FunctionCall functionCall = new FunctionCall();

                functionCall.Identifier = tokens[index];
                // maxLength 1 restricts parsing to the '(' token itself, so ArgumentListParsers
                // must return an expression covering the whole bracketed list. If none does, the
                // '(' comes back as a one-token chain.
                functionCall.ArgumentList = ParseSubExpression(
                    tokens, index + 1, 1, ArgumentListParsers);
                functionCall.StringIndex = tokens[index].Index;
                functionCall.Add(new SingleToken() { Token = functionCall.Identifier });

                if (functionCall.ArgumentList != null)
                    functionCall.Add(functionCall.ArgumentList);

                // This line reads ArgumentList.TokenLength without a null check, so ArgumentList
                // is expected to be non-null here.
                functionCall.TokenLength = 1 + functionCall.ArgumentList.TokenLength;

                // This is the first token after the argument list.
                int semiColonIndex = index + 1 + functionCall.ArgumentList.TokenLength;
                if (semiColonIndex < tokens.Length)
                {
                    Token semiColon = tokens[semiColonIndex];

                    // Include the semi-colon in the statement to support
                    // more HLSL usages such as intrinsics.
                    if (semiColon.Type == TokenType.SemiColon)
                    {
                        functionCall.SemiColon = semiColon;
                        functionCall.TokenLength += 1;
                        functionCall.Add(new SingleToken() { Token = semiColon });
                    }
                }

                Token lastToken = tokens[index + functionCall.TokenLength - 1];
                functionCall.StringLength = lastToken.Index + lastToken.Value.Length - functionCall.StringIndex;

                return functionCall;
            }

            return null;
        }

        public List<ExpressionParser> ArgumentListParsers { get; set; }
    }
}
