/*
 * Pairs the tokens from the source text with their parsed document tree.
 */
using System.Collections.Generic;
using CodeParser.Expressions;
using CodeParser.Tokens;

namespace CodeParser
{
    public class ParseResult
    {
        public Document TreeRoot { get; set; }
        public IList<Token> Tokens { get; set; }
    }
}
