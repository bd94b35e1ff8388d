/*
 * Holds a struct's keyword, name, body and annotation as public fields.
 */
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    public class Struct
        : Expression
    {
        public Token StructToken;
        public Token Identifier;
        public Expression CodeBlock;
        public Expression Annotation;
    }
}
