using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The Pass class represents a DirectX effect pass definition. This is a
    /// block of code that defines how to put the shader program onto the graphics
    /// device (render or compute pipeline).
    /// </summary>
    public class Pass : Expression
    {
        /// <summary>
        /// Holds the pass keyword, the optional name and the block, in the same order as the child
        /// expressions.
        /// </summary>
        public Token PassToken;
        public Token Identifier;
        public Expression CodeBlock;
    }
}
