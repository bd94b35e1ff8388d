using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The Document expression is the root object of any generated expression
    /// hierarchy. The Document holds the page/file wide expression that defines
    /// all the remaining expressions underneath it.
    /// </summary>
    public class Document : Expression
    {
        /// <summary>
        /// Gets the base expression containing all the code and other
        /// expressions in the document.
        /// </summary>
        public Expression Content { get; set; }
    }
}
