using System;
using System.Collections.Generic;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    public class FunctionDefinitionParser
        : ExpressionParser
    {
        /// <summary>
        /// Parsers that are used while parsing the parameters of the function, 
        /// this means that the Argument-List of the functiondefinition is parsed 
        /// by the ArgumentListParser that contains the added ArgumentParsers.
        /// </summary>
        public List<ExpressionParser> ArgumentListParsers { get; set; }

        /// <summary>
        /// Parsers that are used while parsing the body of the function.
        /// </summary>
        public List<ExpressionParser> CodeBlockParsers { get; set; }

        /// <summary>
        /// Standard costructor.
        /// </summary>
        public FunctionDefinitionParser()
        {
            ArgumentListParsers = new List<ExpressionParser>();
            CodeBlockParsers = new List<ExpressionParser>();
        }
        
        public override Expression Parse(Token[] tokens, int index)
        {
            // Requires at least six tokens from index, so a definition near the end of the array
            // is not recognised.
            if (index < tokens.Length - 5
                && tokens[index].Type == TokenType.Identifier
                && tokens[index + 1].Type == TokenType.Identifier
                && tokens[index + 2].Type == TokenType.RoundOpen)
            {
                // Takes the first opening curly after index as the function body, unless a
                // semicolon before it ends a prototype.
                int? startIndex = ParseUtils.FindTokenIndex(tokens, index, TokenType.CurlyOpen);
                int? semiColonIndex = ParseUtils.FindTokenIndex(tokens, index, TokenType.SemiColon);
                if (startIndex != null && (semiColonIndex == null || semiColonIndex > startIndex))
                {
                    var function = new FunctionDefinition()
                    {
                        ReturnType = tokens[index],
                        Identifier = tokens[index + 1],
                        ArgumentList = ParseSubExpression(tokens, index + 2, 1, ArgumentListParsers),
                        CodeBlock = ParseSubExpression(tokens, (int)startIndex, 1, CodeBlockParsers),
                    };
                    function.StringIndex = function.ReturnType.Index;

                    function.Add(new SingleToken()
                    {
                        Token = function.ReturnType
                    });
                    function.Add(new SingleToken()
                    {
                        Token = function.Identifier
                    });

                    if(function.ArgumentList != null)
                    {
                        function.Add(function.ArgumentList);
                    }

                    if(function.CodeBlock != null)
                    {
                        function.Add(function.CodeBlock);
                    }

                    // CodeBlock is not null here: over its one token, ParseSubExpression gives the
                    // '{' back as a SingleToken when no block parser matches it.
                    function.TokenLength = (int)startIndex - index + function.CodeBlock.TokenLength;

                    Token lastToken = tokens[index + function.TokenLength - 1];
                    function.StringLength = lastToken.Index + lastToken.Value.Length - function.StringIndex;
                    return function;
                }
            }
            return null;
        }
    }
}
