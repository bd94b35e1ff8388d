/*
 * Parses a technique into a Technique expression. A technique is an identifier whose text begins
 * with 'technique', then a name identifier, an optional '<' annotation and a curly-brace block.
 * The annotation and the block are handed to the AnnotationParser and CodeBlockParser properties,
 * which need to be set before Parse is called. SingleToken wraps one token as an expression that
 * is one token long and spans that token's text.
 */
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    public class TechniqueParser
        : ExpressionParser
    {
        public ExpressionParser CodeBlockParser { get; set; }
        public ExpressionParser AnnotationParser { get; set; }

        public override Expression Parse(Token[] tokens, int index)
        {
            Token token = tokens[index];
            // Any identifier with this prefix matches, for example 'technique11'.
            if(token.Type == TokenType.Identifier
                && token.Value.StartsWith("technique"))
            {
                var technique = new Technique
                {
                    TechniqueToken = token,
                    StringIndex = token.Index,
                };
                technique.Add(new SingleToken()
                {
                    Token = token,
                });

                // If no name identifier follows the keyword, nothing is built and the method
                // returns null.
                if(index < tokens.Length-1 && tokens[index + 1].Type == TokenType.Identifier)
                {
                    technique.Identifier = tokens[index+1];
                    technique.Add(new SingleToken()
                    {
                        Token = technique.Identifier,
                    });
                    technique.TokenLength = 2; // technique keyword & technique name

                    if(index < tokens.Length-2 && tokens[index + 2].Value == "<")
                    {
                        technique.Annotation = AnnotationParser.Parse(tokens, index + 2);
                        if (technique.Annotation != null)
                        {
                            technique.TokenLength += technique.Annotation.TokenLength;
                            technique.Add(technique.Annotation);
                        }
                    }

                    // The search starts after the name. When a block is found, TokenLength is
                    // recomputed from the keyword through the block: keyword at 10, '{' at 13 and
                    // a 5-token block gives 8, which replaces the earlier sum.
                    var startIndex = ParseUtils.FindTokenIndex(tokens, index + 2, TokenType.CurlyOpen);
                    if (startIndex != null)
                    {
                        technique.CodeBlock = CodeBlockParser.Parse(tokens, (int)startIndex);
                        if (technique.CodeBlock != null)
                        {
                            technique.TokenLength = (int)startIndex - index + technique.CodeBlock.TokenLength;
                            technique.Add(technique.CodeBlock);
                        }
                    }
                    
                    // Without a block, TokenLength stays at 2 plus the annotation length, if there
                    // is one.
                    Token lastToken = tokens[index + technique.TokenLength - 1];
                    technique.StringLength = lastToken.Index + lastToken.Value.Length - technique.StringIndex;
                    return technique;
                }
            }
            return null;
        }
    }

    public class SingleToken : Expression
    {
        private Token _token;

        public SingleToken()
        {
            TokenLength = 1;
        }

        public Token Token
        {
            get { return _token; }
            set
            {
                _token = value;
                // Index and Value are read from the new token, so the assigned token must not be
                // null.
                StringIndex = _token.Index;
                StringLength = _token.Value.Length;
            }
        }
    }
}
