/*
 * Parses a parenthesized list that begins at a '(' token into an ArgumentList. It finds the
 * matching ')', or runs to the end of the tokens if there is none, and splits the inner tokens on
 * commas with ParseUtils.SplitTokenChain. Each non-comma chain is then parsed on its own with
 * ArgumentParsers. Each argument goes into list.Arguments and also into the child sequence, along
 * with the commas and brackets as SingleTokens, in source order. It returns null when the token at
 * index is not '('.
 */
using System.Collections.Generic;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// Represents an argument list
    /// </summary>
    public class ArgumentListParser : ExpressionParser
    {
        /// <summary>
        /// Parser that are used while parsing args.
        /// </summary>
        public List<ExpressionParser> ArgumentParsers { get; set; }

        /// <summary>
        /// Standard costructor.
        /// </summary>
        public ArgumentListParser()
        {
            ArgumentParsers = new List<ExpressionParser>();
        }

        /// <summary>
        /// Method that creates the correlating code model subtree
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Expression Parse(Token[] tokens, int index)
        {
            if (tokens[index].Type == TokenType.RoundOpen)
            {
                var list = new ArgumentList()
                {
                    OpenBracket = tokens[index],
                };
                
                list.StringIndex = list.OpenBracket.Index;

                list.Add(new SingleToken()
                {
                    Token = list.OpenBracket,
                });

                int? closingIndex = ParseUtils.FindClosingBracket(tokens, index, TokenType.RoundOpen, TokenType.RoundClose);
                // endIndex is the token count including both brackets; for example, '(' at 4 and
                // ')' at 6 gives 3.
                int endIndex = closingIndex.HasValue ? (int)closingIndex - index + 1 : tokens.Length - index;
                if(closingIndex.HasValue)
                {
                    list.CloseBracket = tokens[(int)closingIndex];
                }
                
                list.TokenLength = endIndex;

                // With a closing bracket both brackets are dropped from the count, so 'f(a)'
                // passes a count of 1 starting just after '('.
                var chains = ParseUtils.SplitTokenChain(tokens, index + 1, endIndex - (closingIndex.HasValue ? 2 : 1), TokenType.Comma);
                if(chains.Count != 1 || chains[0].Count != 0)// to make sure that the list doesnt consist of 1 empty element
                {
                    foreach (var chain in chains)
                    {
                        // Empty chains are skipped and add no argument and no child.
                        if (chain.Count > 0)
                        {
                            // A chain that starts with a comma is kept only as a separator token,
                            // so the children still cover every token between the brackets.
                            if (chain[0].Type != TokenType.Comma)
                            {
                                // The chain is copied to a new array and parsed from position 0,
                                // so each argument is parsed separately from the surrounding
                                // tokens, with no length passed.
                                var argument = ParseSubExpression(chain.ToArray(), 0, null, ArgumentParsers);
                                list.Arguments.Add(argument);
                                list.Add(argument);
                            }
                            else
                            {
                                list.Add(new SingleToken()
                                {
                                    Token = chain[0],
                                });
                            }
                        }
                    }
                }
                
                if (list.CloseBracket != null)
                {
                    list.Add(new SingleToken()
                    {
                        Token = list.CloseBracket,
                    });
                }
                
                Token lastToken = tokens[index + list.TokenLength - 1];
                list.StringLength = lastToken.Index + lastToken.Value.Length - list.StringIndex;
                return list;
            }
            return null;
        }
    }
}
