/*
 * Parses a '<' ... '>' annotation that begins at a given token into an Annotation expression. It
 * finds the matching '>' with ParseUtils.FindClosingBracket and parses the tokens between the
 * brackets as one sub-expression using the BodyParsers list. The opening bracket, the body and the
 * closing bracket are then added as children in source order. If no '>' is found, the annotation
 * runs to the end of the token array. It returns null when the token at index is not '<'.
 */
using System;
using System.Collections.Generic;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// Represents an annotation
    /// </summary>
    public class AnnotationParser : ExpressionParser
    {
        /// <summary>
        /// Parser that are used while parsing the body of the list.
        /// </summary>
        public List<ExpressionParser> BodyParsers { get; set; }

        /// <summary>
        /// Standard costructor.
        /// </summary>
        public AnnotationParser()
        {
            BodyParsers = new List<ExpressionParser>();
        }

        /// <summary>
        /// Method that creates the correlating code model subtree
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Expression Parse(Token[] tokens, int index)
        {
            // The match is by text because the tokenizer emits '<' as an operator, not as a
            // bracket type, so tokens such as '<=' or '<<' never start an annotation.
            if(tokens[index].Value == "<")
            {
                var annotation = new Annotation()
                {
                    OpenBracket = tokens[index]
                };

                int? closingIndex = ParseUtils.FindClosingBracket(tokens, index, "<", ">");
                if(closingIndex.HasValue)
                {
                    annotation.CloseBracket = tokens[(int)closingIndex];
                    // Example: '<' at 3 and '>' at 7 gives a TokenLength of 5, which covers both
                    // brackets.
                    annotation.TokenLength = (int)closingIndex - index + 1;
                }
                else
                {
                    annotation.TokenLength = tokens.Length - index;
                }

                // The inner count leaves out the brackets: a TokenLength of 5 with a closing '>'
                // leaves 3 body tokens, and without one only the '<' is dropped.
                annotation.Body = ParseSubExpression(tokens, index + 1, annotation.TokenLength - (closingIndex.HasValue ? 2 : 1), BodyParsers);
                annotation.Add(new SingleToken()
                {
                    Token = tokens[index],
                });
                if(annotation.Body != null)
                {
                    annotation.Add(annotation.Body);
                }

                if (annotation.CloseBracket != null)
                {
                    annotation.Add(new SingleToken()
                    {
                        Token = annotation.CloseBracket,
                    });
                }
                annotation.StringIndex = annotation.OpenBracket.Index;

                Token lastToken = tokens[index + annotation.TokenLength - 1];
                // The span runs from the '<' character to the end of the last covered token's
                // text, so any whitespace between tokens is counted.
                annotation.StringLength = lastToken.Index + lastToken.Value.Length - annotation.StringIndex;
                return annotation;
            }
            return null;
        }
    }
}
