using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The Technique expression represents a DirectX Effect 'technique' OR a
    /// GLSL Effect Framework 'technique'. 
    /// </summary>
    public class Technique : Expression
    {
        /// <summary>
        /// Gets the technique identifier token.
        /// </summary>
        /// <see cref="TokenType.Identifier"/>
        public Token TechniqueToken;
        /// <summary>
        /// Gets this techniques's defined identifier.
        /// </summary>
        /// <see cref="TokenType.Identifier"/>
        public Token Identifier;
        /// <summary>
        /// Gets the expression containing the technique's code block.
        /// </summary>
        public Expression CodeBlock;
        /// <summary>
        /// Gets the expression containing annotation data.
        /// </summary>
        public Expression Annotation;
    }
}
