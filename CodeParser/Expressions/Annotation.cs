using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The Annotation class represents metadata in-code for use in compilers/
    /// programs. This class also has a reference to annoted text. In HLSL, 
    /// Annotations are surrounded by angel brackets which are attached to the
    /// front of structs, techniques, and passes.
    /// </summary>
    public class Annotation : Expression
    {
        /// <summary>
        /// Gets the opening bracket which defines the start of the annotation.
        /// </summary>
        public Token OpenBracket { get; internal set; }
        /// <summary>
        /// Gets the closing bracket which defines the end of the annotation.
        /// </summary>
        public Token CloseBracket { get; internal set; }
        /// <summary>
        /// Gets the body of the annotation which includes all the identifiers
        /// found in the annotation.
        /// </summary>
        public Expression Body { get; internal set; }
    }
}
