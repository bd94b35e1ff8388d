/*
 * Tests the parser from outside. One group reads the chain of tree nodes that encloses a marker's
 * offset in a sample effect. Another reads the tokens it makes from operators, literals, comments
 * and mixed case. A third checks that cut-off source still gives a tree root. Each helper parses
 * its source afresh with a new Parser. HierarchyAt joins the node names from the root down,
 * separated by dots.
 */
using System.Linq;
using CodeParser;
using CodeParser.Tokens;
using Xunit;

namespace EffectEd.Tests
{
    public class CodeParserTests
    {
        private const string Effect =
            "struct vs_out <int a = 1;> { float4 pos : POSITION; /*struct*/ };\n" +
            "float4 main() : COLOR\n" +
            "{\n" +
            "    return mul(pos, /*args*/ world); /*body*/\n" +
            "}\n" +
            "technique10 t <string name = /*annotation*/ \"t\";>\n" +
            "{\n" +
            "    pass p0\n" +
            "    {\n" +
            "        /*pass*/\n" +
            "    }\n" +
            "}\n";

        /// <summary>
        /// The hierarchy at an offset, as MainWindow's status bar and the completion provider ask
        /// for it.
        /// </summary>
        private static string HierarchyAt(string source, string marker)
        {
            var tree = new Parser().Parse(source).TreeRoot;
            return string.Join(".", tree.FindExpressionAt(source.IndexOf(marker)).GetHierarchy());
        }

        private static string[] TokenValues(string source, TokenType type)
        {
            return new Parser().Parse(source).Tokens.Where(t => t.Type == type).Select(t => t.Value).ToArray();
        }

        [Fact]
        public void HierarchyAtTheCaretNamesTheBlocksAroundIt()
        {
            Assert.Equal("Document.Sequence.Technique.CodeBlock.Pass.CodeBlock", HierarchyAt(Effect, "/*pass*/"));
            Assert.Equal("Document.Sequence.FunctionDefinition.CodeBlock", HierarchyAt(Effect, "/*body*/"));
            Assert.Equal("Document.Sequence.FunctionDefinition.CodeBlock.Sequence.FunctionCall.ArgumentList", HierarchyAt(Effect, "/*args*/"));
            // Annotation text in <...> after the technique name sits under Annotation as a
            // TokenChain, not inside the technique's CodeBlock.
            Assert.Equal("Document.Sequence.Technique.Annotation.TokenChain", HierarchyAt(Effect, "/*annotation*/"));
            Assert.Equal("Document.Sequence.Struct.CodeBlock", HierarchyAt(Effect, "/*struct*/"));
            // A function declaration ending in ';' with no body, ahead of the technique, still
            // leaves the pass under Technique, as in the sample.
            Assert.Equal("Document.Sequence.Technique.CodeBlock.Pass.CodeBlock",
                HierarchyAt("float4 f(float x);\ntechnique10 t { pass p { /*pass*/ } }", "/*pass*/"));
        }

        [Fact]
        public void TokenizerKeepsTheRulesTheTreeRestsOn()
        {
            // Longest match wins: "==", "<=" and "+=" each come out as one operator, while a lone
            // "=" or "+" stands alone.
            Assert.Equal(new[] { "==", "<=", "+=", "=", "+" }, TokenValues("a == b <= c += d = e + f", TokenType.Operator));
            Assert.Equal(new[] { "1.0f" }, TokenValues("x = 1.0f;", TokenType.LiteralFloat));
            // Block and line comments yield no tokens. The line comment ends at the '\n', so b
            // after it is kept.
            Assert.Equal(new[] { "a", "b" }, new Parser().Parse("a /* c */ // d\nb").Tokens.Select(t => t.Value));
            Assert.Equal(new[] { "a", "c" }, new Parser().Parse("a /*/ b */ c").Tokens.Select(t => t.Value));
            // The backslash-escaped quote stays inside the string, and the token keeps its outer
            // quotes and the backslash.
            Assert.Equal(new[] { "\"a\\\"b\"" }, TokenValues("s = \"a\\\"b\";", TokenType.LiteralString));
            // Identifier values come out lower-cased: "Technique10 MyName" gives technique10 and
            // myname.
            Assert.Equal(new[] { "technique10", "myname" }, TokenValues("Technique10 MyName", TokenType.Identifier));
        }

        [Theory]
        [InlineData("a +")]
        [InlineData("a /")]
        [InlineData("technique10 t { pass")]
        [InlineData("struct")]
        [InlineData("struct s")]
        [InlineData("struct s <int a = 1;> { float x; };")]
        public void PartlyTypedSourceYieldsATree(string source)
        {
            // Sources cut off mid-expression, mid-block or mid-declaration must still give a root
            // node, not null.
            Assert.NotNull(new Parser().Parse(source).TreeRoot);
        }
    }
}
