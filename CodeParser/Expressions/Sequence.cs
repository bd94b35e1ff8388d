namespace CodeParser.Expressions
{
    /// <summary>
    /// The Sequence class represents an ordered list of other expressions. A
    /// sequence is generated for statements and other similar cases where more
    /// than one piece of code exists in the expression.
    /// </summary>
    public class Sequence : Expression
    {
    }
}
