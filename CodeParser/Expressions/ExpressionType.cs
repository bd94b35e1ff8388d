/*
 * Lists the expression kinds, with Unsupported as the default value.
 */
namespace CodeParser.Expressions
{
    public enum ExpressionType
    {
        Unsupported,
        CodeBlock,
        Statement,
        StatementSequence,
        Function,
        Technique,
        Technique10,
        Technique11,
    }

}
