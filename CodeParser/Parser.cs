/*
 * Sets up a language definition and parses source text with it. The constructor fills the
 * tokenizer list and wires the expression parsers into a graph. The document parser is given the
 * technique, struct and function-definition parsers. Technique blocks hold function calls and
 * passes, pass blocks and function bodies hold function calls, and struct blocks are given no body
 * parsers. Argument lists parse their arguments as function calls, which in turn own argument
 * lists, so nested calls recurse. Parse lowercases the source, tokenizes it, and then builds the
 * tree from the resulting tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeParser.Expressions;
using CodeParser.Tokens;

namespace CodeParser
{
    public class Parser
    {
        /// <summary>
        /// Language object.
        /// </summary>
        private readonly Language _language;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Parser()
        {
            _language = new Language();
            _language.TokenParsers = new List<TokenParser>
            {
                new HlslSingleChars(),
                new Precompiler(),
                new Identifier(),
                new Float(),
                new Keywords(TokenType.Operator, "==", "+=", "-=", "++", "--", "*=", "/=", "%=", "!=", "&&", "||", "<<=", ">>=", "<<", ">>", "<=", ">=", "&=", "|=", "^=" ),
                new Keychars(TokenType.Operator, '=', '<', '>', '+', '-', '/', '*', '%', '!', '~', '&', '|', '^'),
                new SingleChar(TokenType.Point, '.'),
                new Int(),
                new StringBlock(TokenType.CommentBlock, "/*", "*/")
                {
                    RemoveTokens = true
                },
                new StringBlock(TokenType.CommentLine, "//", "\n")
                {
                    RemoveTokens = true
                },
                new CharBlock(TokenType.LiteralString, '"', '"', '\\', '\r')
                
            };
            _language.DocumentParser = new DocumentParser();

            // create the expression parsers
            var techniqueParser = new TechniqueParser();
            // Each code block gets its own CodeBlockParser instance, so technique, pass, function
            // and struct blocks can accept different contents.
            var techniqueBlockParser = new CodeBlockParser();
            var functionCallParser = new FunctionCallParser();
            var passParser = new PassParser();
            var passBlockParser = new CodeBlockParser();
            var functionBlockParser = new CodeBlockParser();
            var argumentListParser = new ArgumentListParser();
            var functionDefinitionParser = new FunctionDefinitionParser();
            // A single AnnotationParser instance is shared by the technique and struct parsers,
            // and its BodyParsers list is never filled here.
            var annotationParser = new AnnotationParser();
            var structParser = new StructParser();
            var structBlockParser = new CodeBlockParser();

            // connect the parsers to each other
            _language.DocumentParser.Parsers.Add(techniqueParser);
            _language.DocumentParser.Parsers.Add(structParser);
            _language.DocumentParser.Parsers.Add(functionDefinitionParser);

            techniqueParser.CodeBlockParser = techniqueBlockParser;
            techniqueParser.AnnotationParser = annotationParser;
            techniqueBlockParser.BodyParsers.Add(functionCallParser);
            techniqueBlockParser.BodyParsers.Add(passParser);

            passParser.CodeBlockParser = passBlockParser;
            passBlockParser.BodyParsers.Add(functionCallParser);

            functionBlockParser.BodyParsers.Add(functionCallParser);

            // Together with the next line this forms a cycle: calls parse argument lists, whose
            // arguments are parsed as calls again, which is how a nested call such as f(g(x)) is
            // handled.
            functionCallParser.ArgumentListParsers.Add(argumentListParser);
            argumentListParser.ArgumentParsers.Add(functionCallParser);
            
            functionDefinitionParser.ArgumentListParsers.Add(argumentListParser);
            functionDefinitionParser.CodeBlockParsers.Add(functionBlockParser);

            structParser.CodeBlockParser = structBlockParser;
            structParser.AnnotationParser = annotationParser;
        }

        public ParseResult Parse(string source)
        {
            var treeParser = new TreeParser(_language);
            var result = new ParseResult();
            // Because the source is lowercased first, every token value in the result is
            // lowercase, and matches such as the 'technique' prefix ignore the case of the
            // original text.
            result.Tokens = Tokenizer.GetTokens(_language.TokenParsers, source.ToLower());
            result.TreeRoot = treeParser.Parse(result.Tokens.ToArray());
            return result;
        }
    }
}
