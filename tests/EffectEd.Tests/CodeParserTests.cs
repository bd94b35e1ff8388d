using CodeParser;
using Xunit;

namespace EffectEd.Tests
{
    public class CodeParserTests
    {
        private const string Effect =
            "float4 main() : COLOR\n" +
            "{\n" +
            "    return 0; /*body*/\n" +
            "}\n" +
            "technique10 t\n" +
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

        [Fact]
        public void HierarchyAtTheCaretNamesTheBlocksAroundIt()
        {
            Assert.Equal("Document.Sequence.Technique.CodeBlock.Pass.CodeBlock", HierarchyAt(Effect, "/*pass*/"));
            Assert.Equal("Document.Sequence.FunctionDefinition.CodeBlock.TokenChain", HierarchyAt(Effect, " /*body*/"));
        }
    }
}
