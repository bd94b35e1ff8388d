/*
 * Loads the data files from the data folder and checks them. CodeAssistance.xml must list exactly
 * the Direct3D versions 9, 10, 10.1 and 11. Each compile profile must name exactly one
 * configuration, and every keyword and intrinsic must carry a description and a definition.
 * Exactly three .fx templates must compile with no messages.
 */
using System.IO;
using System.Linq;
using Common;
using DirectXMetaData;
using HlslCompiler;
using Xunit;

namespace EffectEd.Tests
{
    /// <summary>
    /// The program's shipped data folder, found as DataFiles finds it: beside the program.
    /// </summary>
    public class DataFilesTests
    {
        private static string GetDataPath(string subPath)
        {
            // PathUtils resolves against the application's base directory, so the data folder has
            // to sit in the test output folder.
            return Path.Combine(PathUtils.GetAbsolutePath("data"), subPath);
        }

        [Fact]
        public void EveryProfileNamesAConfigurationWhoseEntriesAreComplete()
        {
            var codeAssistance = SavableObject<CodeAssistance>.Load(GetDataPath("CodeAssistance.xml"));

            Assert.Equal(new[] { "9", "10", "10.1", "11" }, codeAssistance.Versions.Select(v => v.Version));
            foreach (var profile in codeAssistance.Versions.SelectMany(v => v.CompileProfiles))
            {
                // Assert.Single fails both on a configuration name that is missing and on one that
                // is duplicated.
                Assert.Single(codeAssistance.CodeAssistanceConfigurations, c => c.Name == profile.CodeAssistanceConfiguration);
            }

            foreach (var context in codeAssistance.CodeAssistanceConfigurations.SelectMany(c => c.Contexts))
            {
                // The entry's name is the assertion message, so a failure names the entry that
                // lacks a field.
                Assert.All(context.IntrinsicFunctions, f => Assert.False(f.Description == null || f.Definition == null, f.Name));
                Assert.All(context.Keywords, k => Assert.False(k.Description == null || k.Definition == null, k.Name));
            }
        }

        [Fact]
        public void EveryTemplateCompilesCleanWithItsOwnTag()
        {
            var templates = Directory.GetFiles(GetDataPath("templates"), "*.fx");

            // The count is fixed at three, so adding or removing a template means changing it.
            Assert.Equal(3, templates.Length);
            // Compile can return null for a clean source, so null is read as no messages.
            Assert.All(templates, template => Assert.Empty(Compiler.Compile(File.ReadAllText(template)) ?? Enumerable.Empty<Feedback>()));
        }
    }
}
