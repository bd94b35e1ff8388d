using System;
using System.Linq;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The StructParser class parses structure definitions in code namely C#, VB,
    /// and HLSL.
    /// </summary>
    public class StructParser : ExpressionParser
    {
        /// <summary>
        /// Parse a structure definition
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index into the tokens to start parsing from (always 0).</param>
        /// <returns>An instance of a Struct expression.</returns>
        public override Expression Parse(Token[] tokens, int index)
        {
            Token token = tokens[index];

            // StartsWith accepts any identifier beginning with "struct", for example "structure".
            if (token.Type != TokenType.Identifier || !token.Value.StartsWith("struct"))
                return null;

            Struct @struct = new Struct();
            @struct.StructToken = token;
            @struct.StringIndex = token.Index;
            @struct.Add(new SingleToken() { Token = token });

            // The child SingleToken is added before this check. A rejected struct is simply thrown
            // away.
            if (index + 1 >= tokens.Length || tokens[index + 1].Type != TokenType.Identifier)
                return null;

            @struct.Identifier = tokens[index + 1];
            @struct.Add(new SingleToken() { Token = @struct.Identifier });
            @struct.TokenLength = 2;

            // see if there is annotations
            if (index + 2 < tokens.Length && tokens[index + 2].Value == "<")
            {
                @struct.Annotation = AnnotationParser.Parse(tokens, index + 2);

                if (@struct.Annotation != null)
                {
                    @struct.TokenLength = 2 + @struct.Annotation.TokenLength;
                    @struct.Add(@struct.Annotation);
                }
            }

            // look for the code block that follows, in case we are the last item in a sequence
            int? codeIndex = ParseUtils.FindTokenIndex(tokens, index + 2, TokenType.CurlyOpen);
            if (codeIndex.HasValue)
            {
                @struct.CodeBlock = CodeBlockParser.Parse(tokens, codeIndex.Value);

                if (@struct.CodeBlock != null)
                {
                    // The length runs from the struct keyword to the end of the block. For
                    // example, struct at 4, '{' at 7 and a 5-token block give 8.
                    @struct.TokenLength = codeIndex.Value - index + @struct.CodeBlock.TokenLength;
                    @struct.Add(@struct.CodeBlock);
                }
            }

            Token lastToken = tokens[index + @struct.TokenLength - 1];
            @struct.StringLength = lastToken.Index + lastToken.Value.Length - @struct.StringIndex;

            return @struct;
        }

        public ExpressionParser CodeBlockParser { get; set; }
        public ExpressionParser AnnotationParser { get; set; }
    }
}
