/*
 * Base node of the parse tree: each expression holds child expressions, a Parent link set by Add,
 * and its span in tokens and source characters. FindExpressionAt walks down through covering
 * children, while GetHierarchy walks up through parents.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    [XmlInclude(typeof(TokenChain))]
    [XmlInclude(typeof(FunctionDefinition))]
    [XmlInclude(typeof(Document))]
    [XmlInclude(typeof(FunctionCall))]
    [XmlInclude(typeof(Technique))]
    [XmlInclude(typeof(SingleToken))]
    [XmlInclude(typeof(CodeBlock))]
    [XmlInclude(typeof(ArgumentList))]
    [XmlInclude(typeof(Pass))]
    [XmlInclude(typeof(Sequence))]
    public class Expression
    {
        public Expression()
        {
            Expressions = new List<Expression>();
        }

        public Expression FindExpressionAt(int index)
        {
            foreach (Expression e in Expressions)
            {
                // The start is exclusive and the end inclusive, so a child at StringIndex 10 with
                // length 5 matches positions 11 through 15.
                if (e.StringIndex < index && e.StringIndex + e.StringLength >= index)
                    return e.FindExpressionAt(index);
            }

            return this;
        }

        internal void Add(Expression expression)
        {
            expression.Parent = this;
            Expressions.Add(expression);
        }

        public Expression Parent { get; set; }
        public int TokenLength { get; set; }
        public List<Expression> Expressions { get; set; }
        public int StringIndex { get; set; }
        public int StringLength { get; set; }

        public IList<string> GetHierarchy()
        {
            List<string> hierarchy = new List<string>();

            for (var parent = this; parent != null; parent = parent.Parent)
            {
                // Inserting at position 0 puts the root's type name first and this expression's
                // name last.
                hierarchy.Insert(0, parent.GetType().Name);
            }

            return hierarchy;
        }
    }
}
