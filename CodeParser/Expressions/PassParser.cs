using System;
using System.Linq;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The PassParser class parses effect DirectX Effect definitions and their
    /// CodeBlocks.
    /// </summary>
    public class PassParser : ExpressionParser
    {
        /// <summary>
        /// Parse an Effect Pass definition
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index into the tokens to start parsing from (always 0).</param>
        /// <returns>An instance of a Pass expression.</returns>
        public override Expression Parse(Token[] tokens, int index)
        {
            Token token = tokens[index];

            // The keyword is recognised only as an Identifier token with the text "pass". The name
            // after it is optional.
            if (token.Type != TokenType.Identifier || token.Value != "pass")
                return null;

            int passIndex = index + 1;

            Pass pass = new Pass();
            pass.PassToken = token;
            pass.StringIndex = token.Index;
            pass.Add(new SingleToken() { Token = token });

            if (passIndex < tokens.Length && tokens[passIndex].Type == TokenType.Identifier)
            {
                pass.Identifier = tokens[passIndex++];
                pass.Add(new SingleToken() { Token = pass.Identifier });
            }

            // Returns null, rejecting the pass, unless a code block starts right after the keyword
            // or the name.
            if (passIndex == tokens.Length)
                return null;
            pass.CodeBlock = CodeBlockParser.Parse(tokens, passIndex);

            if (pass.CodeBlock == null)
                return null;

            pass.Add(pass.CodeBlock);
            // passIndex is just past the header, so the length runs from the keyword to the end of
            // the block. For example, keyword at 10, name at 11, a 6-token block gives 8.
            pass.TokenLength = (passIndex + pass.CodeBlock.TokenLength) - index;
            Token lastToken = tokens[index + pass.TokenLength - 1];
            pass.StringLength = lastToken.Index + lastToken.Value.Length - pass.StringIndex;

            return pass;
        }

        public ExpressionParser CodeBlockParser { get; set; }
    }
}
