/*
 * Drives the compiler wrapper end to end. A settings tag on the first comment line picks the
 * Direct3D version, profile, entry point and flags. Each failure comes back as a single Feedback
 * whose Message is checked word for word. Settings written into the tag by CompilerSettingsParser
 * must read back the same. FeedbackParser is tested on its own, splitting compiler output lines
 * into row, column and message.
 */
using System.Linq;
using System.Text.RegularExpressions;
using HlslCompiler;
using SlimDX.D3DCompiler;
using Xunit;

namespace EffectEd.Tests
{
    public class HlslCompilerTests
    {
        /// <summary>
        /// One function, main, with balanced brackets. Each test puts its own tag line in front.
        /// </summary>
        private const string Body =
            "float4 main() : COLOR\n" +
            "{\n" +
            "    return float4(1, 1, 1, 1);\n" +
            "}\n";

        [Fact]
        public void CompileReadsTheTagAndReportsMessagesWithRowAndColumn()
        {
            const string tag = "// <effectEd direct3D=\"10\" profile=\"fx_4_0\" />\n";

            // A clean compile may give null or an empty list, and both pass.
            Assert.Empty(Compiler.Compile(tag + Body) ?? Enumerable.Empty<Feedback>());

            // Dropping the ')' leaves the '(' open. The '}' at the start of row 5 is then the
            // first token rejected; row 1 is the tag line, so the message is at row 5, column 1.
            var message = Assert.Single(Compiler.Compile(tag + Body.Replace("1, 1)", "1, 1")));
            Assert.Equal(5, message.Row);
            Assert.Equal(1, message.Column);
            Assert.Equal("error X3000: syntax error: unexpected token '}'", message.Message);
        }

        /// <summary>
        /// Every case yields exactly one message: a missing tag, an unsupported version or flag,
        /// and compiler errors on the 9, 10.1 and 11 paths. The flag list "Debug, Fast" is split on
        /// the comma with the space kept, hence " Fast". Body defines main, not ps, so asking for
        /// ps gives X3501.
        /// </summary>
        [Theory]
        [InlineData("", Body, "The Effect file has no compiler settings. Set Compiler settings from the Tools menu.")]
        [InlineData("<effectEd direct3D=\"12\" profile=\"fx_5_0\" />", Body, "Direct3D version 12 is not supported.")]
        [InlineData("<effectEd direct3D=\"11\" profile=\"fx_5_0\" shaderFlags=\"Debug, Fast\" />", Body, "ShaderFlag \" Fast\" is not supported. Correct or remove it first.")]
        [InlineData("<effectEd direct3D=\"9\" profile=\"ps_2_0\" entryPoint=\"ps\" />", Body, "error X3501: 'ps': entrypoint not found")]
        [InlineData("<effectEd direct3D=\"10.1\" profile=\"fx_4_1\" entryPoint=\"ps\" />", Body + "{", "error X3000: syntax error: unexpected end of file, '{' is not closed")]
        [InlineData("<effectEd direct3D=\"11\" profile=\"ps_5_0\" entryPoint=\"ps\" />", Body, "error X3501: 'ps': entrypoint not found")]
        public void CompileReportsEachErrorPathAsAMessage(string tag, string body, string expected)
        {
            // The tag follows "// " on the first line. An empty tag leaves a bare "// " line,
            // which counts as no settings.
            var message = Assert.Single(Compiler.Compile("// " + tag + "\n" + body));
            Assert.Equal(expected, message.Message);
        }

        [Fact]
        public void SettingsWrittenToTheTagAreReadBack()
        {
            // Each flag value combines two members, so the round trip is tested on combined flags,
            // not single ones.
            var settings = new CompilerSettings
            {
                Direct3D = "10.1",
                Profile = "fx_4_1",
                EntryPoint = "main",
                ShaderFlags = ShaderFlags.Debug | ShaderFlags.WarningsAreErrors,
                EffectFlags = EffectFlags.ChildEffect | EffectFlags.SingleThreaded,
            };

            // The tag is written as a new first line ending in "\r\n", ahead of the unchanged
            // body.
            string source = CompilerSettingsParser.SetCompilerSettings(Body, settings);
            Assert.StartsWith("// <effectEd direct3D=\"10.1\" profile=\"fx_4_1\"", source);
            Assert.EndsWith("/>\r\n" + Body, source);
            // entryPoint must appear exactly once, so writing the tag does not repeat the
            // attribute.
            Assert.Single(Regex.Matches(source, "entryPoint="));

            var read = CompilerSettingsParser.GetCompilerSettings(source);
            Assert.Equal(settings.Direct3D, read.Direct3D);
            Assert.Equal(settings.Profile, read.Profile);
            Assert.Equal(settings.EntryPoint, read.EntryPoint);
            Assert.Equal(settings.ShaderFlags, read.ShaderFlags);
            Assert.Equal(settings.EffectFlags, read.EffectFlags);

            settings.Direct3D = "11";
            // On a source that already has a tag, writing replaces it in place: only the version
            // value changes and no second tag line is added.
            string replaced = CompilerSettingsParser.SetCompilerSettings(source, settings);
            Assert.Equal(source.Replace("\"10.1\"", "\"11\""), replaced);
        }

        [Fact]
        public void FeedbackParserTakesRowAndColumnWhereALineHasThem()
        {
            // A line with the memory(row,column): prefix gets a position. Any other line keeps row
            // and column 0, and the whole line becomes its message. The trailing newline adds no
            // third entry.
            var feedback = FeedbackParser.Parse("memory(12,5): error X3000: x\nwarning without a position\n");

            Assert.Equal(2, feedback.Count);
            Assert.Equal(new object[] { 12, 5, "error X3000: x" }, new object[] { feedback[0].Row, feedback[0].Column, feedback[0].Message });
            Assert.Equal(new object[] { 0, 0, "warning without a position" }, new object[] { feedback[1].Row, feedback[1].Column, feedback[1].Message });
        }
    }
}
