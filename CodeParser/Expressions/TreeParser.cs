/*
 * Turns a token array into a Document through the language's document parser.
 */
using System;
using CodeParser.Tokens;

namespace CodeParser.Expressions
{
    public class TreeParser
    {
        public TreeParser(Language language)
        {
            this.Language = language;
        }

        internal Language Language;

        public Document Parse(Token[] tokens)
        {
            if(tokens == null)
            {
                throw new ArgumentNullException("Tokens");
            }

            // An empty array returns a new Document without calling the parser; otherwise parsing
            // starts at token 0.
            return (tokens.Length == 0) ? new Document() : (Document) this.Language.DocumentParser.Parse(tokens, 0);
        }
    }
}
