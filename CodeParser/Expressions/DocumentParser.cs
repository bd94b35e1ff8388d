using System;
using System.Collections.Generic;
using System.Linq;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    /// <summary>
    /// The DocumentParser is the root level parser for a code file. The
    /// DocumentParser should be given an order list of ExpressionParsers to use
    /// parsing the main body of code.
    /// </summary>
    public class DocumentParser : ExpressionParser
    {
        public DocumentParser()
        {
            Parsers = new List<ExpressionParser>();
        }

        public List<ExpressionParser> Parsers { get; set; }

        /// <summary>
        /// Parse a file's worth of expressions.
        /// </summary>
        /// <param name="tokens">Tokenized source code.</param>
        /// <param name="index">Index into the tokens to start parsing from (always 0).</param>
        /// <returns>Document expression instance.</returns>
        public override Expression Parse(Token[] tokens, int index)
        {
            // The content is parsed over the whole array starting at zero, whatever the index
            // argument is. An empty token array throws on tokens[index].
            var document = new Document();
            document.TokenLength = tokens.Length;
            document.Content = ParseSubExpression(tokens, 0, null, Parsers);
            document.StringIndex = tokens[index].Index;
            // This value is replaced further down. The later line gives the length measured
            // relative to StringIndex.
            document.StringLength = tokens[tokens.Length - 1].Index +
                tokens[tokens.Length - 1].Value.Length;
            document.Add(document.Content);

            Token lastToken = tokens[index + document.TokenLength - 1];
            document.StringLength = lastToken.Index + lastToken.Value.Length - document.StringIndex;

            return document;
        }
    }
}
