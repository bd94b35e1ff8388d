using System;
using System.Collections.Generic;
using System.Linq;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The ExpressionParser base class is the container for the class logic to
    /// convert Tokens (lexical analysis) into Expressions.
    /// </summary>
    public abstract class ExpressionParser
    {
        /// <summary>
        /// Handle the logic for parsing an expression out of the given tokens.
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index into the tokens to start parsing from.</param>
        /// <returns>An instance of an Expression or null.</returns>
        public abstract Expression Parse(Token[] tokens, int index);

        /// <summary>
        /// Sub-class parsers call this method to build sequences of expression
        /// parsers against group of tokens. This method will return a sequnce
        /// for the given tokens that are passed to the method.
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index into the tokens to start parsing from.</param>
        /// <param name="maxLength">Limits the sub-expression from going past a given length.</param>
        /// <param name="parsers">List of ExpressionParsers to use in handling the sub-expression.</param>
        /// <returns>Expression containing the tokens, OR the Expression class that was returned by a sub-parser.</returns>
        public Expression ParseSubExpression(Token[] tokens, int index, int? maxLength, IEnumerable<ExpressionParser> parsers)
        {
            if (parsers == null)
                parsers = new List<ExpressionParser>();

            ExpressionParser[] parserArray = parsers.ToArray();
            Sequence sequence = new Sequence();
            TokenChain tokenChain = null;
            
            // The limit is inclusive. With no maxLength it is the last token. Otherwise it is
            // index + maxLength - 1, so index 5 with length 3 gives 7.
            int? endLimit = maxLength == null ? 
                tokens.Length - 1 : (index + maxLength) - 1;

            // A sub-parser may use up tokens past endLimit. The loop just stops and TokenLength
            // includes those extra tokens.
            while (index <= endLimit)
            {
                Expression expression = null;

                for (int i = 0; i < parserArray.Length; i++)
                {
                    expression = parserArray[i].Parse(tokens, index);

                    if (expression != null)
                    {
                        // Any pending unmatched tokens are written out before the matched
                        // expression, so the children stay in source order.
                        if (tokenChain != null)
                        {
                            // A single leftover token becomes a SingleToken instead of a one-item
                            // chain.
                            if (tokenChain.Tokens.Count == 1)
                            {
                                sequence.Add(
                                    new SingleToken()
                                    {
                                        Token = tokenChain.Tokens[0],
                                        TokenLength = 1
                                    }
                                );
                            }
                            else
                            {
                                sequence.Add(tokenChain);
                                tokenChain.StringLength = tokenChain.Tokens[tokenChain.Tokens.Count - 1].Index +
                                    tokenChain.Tokens[tokenChain.Tokens.Count - 1].Value.Length -
                                    tokenChain.StringIndex;
                            }

                            sequence.TokenLength += tokenChain.TokenLength;
                            tokenChain = null;
                        }

                        sequence.Add(expression);
                        sequence.TokenLength += expression.TokenLength;
                        index += expression.TokenLength;
                        break;
                    }
                }

                if (expression == null)
                {
                    // Tokens that no parser matched are collected into one chain. Its StringLength
                    // is set when the chain is written out.
                    if (tokenChain == null)
                        tokenChain = new TokenChain() { StringIndex = tokens[index].Index };

                    tokenChain.Tokens.Add(tokens[index]);
                    tokenChain.TokenLength += 1;
                    index++;
                }
            }

            if (tokenChain != null)
            {
                if (tokenChain.Tokens.Count == 1)
                {
                    // Unlike the write-out above, TokenLength is not set here: the SingleToken
                    // constructor makes it 1.
                    sequence.Add(
                            new SingleToken()
                            {
                                Token = tokenChain.Tokens[0]
                            }
                        );
                }
                else
                {
                    sequence.Add(tokenChain);
                    tokenChain.StringLength = tokenChain.Tokens[tokenChain.Tokens.Count - 1].Index +
                        tokenChain.Tokens[tokenChain.Tokens.Count - 1].Value.Length -
                        tokenChain.StringIndex;
                }

                sequence.TokenLength += tokenChain.TokenLength;
            }

            // An empty range returns null. A single child is returned as-is, not wrapped, and its
            // Parent is still the discarded Sequence.
            switch (sequence.Expressions.Count)
            {
                case 0:
                    return null;
                case 1:
                    return sequence.Expressions[0];
                default:
                    sequence.StringIndex = sequence.Expressions[0].StringIndex;
                    var lastExpression = sequence.Expressions[sequence.Expressions.Count - 1];
                    sequence.StringLength = lastExpression.StringIndex +
                        lastExpression.StringLength - sequence.StringIndex;
                    break;
            }

            return sequence;
        }
    }
}
