using System;
using System.Collections.Generic;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// Defines a scope/codeblock, e.g. {<codeblock>}
    /// </summary>
    public class CodeBlockParser : ExpressionParser
    {
        /// <summary>
        /// Parser that are used while parsing the body of the code block.
        /// </summary>
        public List<ExpressionParser> BodyParsers { get; set; }

        /// <summary>
        /// Standard costructor.
        /// </summary>
        public CodeBlockParser()
        {
            BodyParsers = new List<ExpressionParser>();
        }

        /// <summary>
        /// Method that creates the correlating code model subtree
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Expression Parse(Token[] tokens, int index)
        {
            // Returns null unless the token at index is an opening curly bracket, so callers may
            // offer any position.
            if (tokens[index].Type == TokenType.CurlyOpen)
            {
                var block = new CodeBlock
                {
                    OpenBracket = tokens[index]
                };
                block.StringIndex = block.OpenBracket.Index;

                block.Add(new SingleToken()
                {
                    Token = block.OpenBracket
                });

                // An unbalanced block runs to the end of the token array instead of failing, so a
                // partly typed block still yields a tree.
                int? closingIndex = ParseUtils.FindClosingBracket(tokens, index, TokenType.CurlyOpen, TokenType.CurlyClose);
                if (closingIndex.HasValue)
                {
                    block.CloseBracket = tokens[closingIndex.Value];
                    // Counts both brackets, e.g. brackets at 4 and 9 give a length of 6.
                    block.TokenLength = closingIndex.Value - index + 1;
                }
                else
                {
                    block.TokenLength = tokens.Length - index;
                }

                // The body excludes the brackets: two fewer tokens when closed, one fewer when the
                // block runs to the end.
                block.Body = ParseSubExpression(tokens, index + 1, block.TokenLength - (closingIndex.HasValue ? 2 : 1), BodyParsers);
                if (block.Body != null)
                {
                    block.Add(block.Body);
                }

                if (block.CloseBracket != null)
                {
                    block.Add(new SingleToken()
                    {
                        Token = block.CloseBracket
                    });
                }

                // Derives the text span from the last token covered, so trailing text after an
                // unclosed block is not included.
                Token lastToken = tokens[index + block.TokenLength - 1];
                block.StringLength = lastToken.Index + lastToken.Value.Length - block.StringIndex;
                return block;
            }
            return null;
        }
    }

    /// <summary>
    /// Represents a code-block, e.g. { [...] }
    /// </summary>
    public class CodeBlock : Expression
    {
        // The body of the code block is made up from expressions,
        // the expression also include the tokens for brackets
        
        /// <summary>
        /// The opening bracket.
        /// </summary>
        public Token OpenBracket { get; internal set; }

        /// <summary>
        /// The closing bracket.
        /// </summary>
        public Token CloseBracket { get; internal set; }

        /// <summary>
        /// The code block body.
        /// </summary>
        public Expression Body { get; internal set; }
    }
}
