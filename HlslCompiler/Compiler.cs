/*
 * Picks a compiler backend from the Direct3D version given in the settings and turns the outcome
 * into a list of Feedback entries. The one-argument Compile reads the settings from an <effectEd
 * .../> tag in the source, then hands off to the two-argument Compile. That method asks
 * GetCompiler for an ICompiler and runs it. An exception on either path comes back as a single
 * Feedback holding its message instead of being thrown. This includes an unknown flag name or an
 * unsupported version. Whatever a backend returns, including null, is passed through unchanged.
 */
using System;
using System.Collections.Generic;

namespace HlslCompiler
{
    public class Compiler
    {
        public static List<Feedback> Compile(string source)
        {
            try
            {
                var compilerSettings = CompilerSettingsParser.GetCompilerSettings(source);
                // No tag was found in the source, so a single message is returned instead of
                // compiling with guessed defaults.
                if (compilerSettings == null)
                {
                    return new List<Feedback>
                    {
                        new Feedback
                        {
                            Message =
                                "The Effect file has no compiler settings. Set Compiler settings from the Tools menu."
                        }
                    };
                }

                return Compile(source, compilerSettings);
            }
            catch (Exception ex)
            {
                return new List<Feedback> { new Feedback { Message = ex.Message } };
            }
        }

        public static List<Feedback> Compile(string source, CompilerSettings settings)
        {
            try
            {
                return GetCompiler(settings).Compile(source, settings);
            }
            catch (Exception ex)
            {
                return new List<Feedback> { new Feedback { Message = ex.Message } };
            }
        }

        private static ICompiler GetCompiler(CompilerSettings settings)
        {
            // Matching is exact and case-sensitive on the string, and "10" and "10.1" share one
            // backend. Null or any other value, such as "12", falls to default and throws, and the
            // caller's catch turns that into feedback.
            switch (settings.Direct3D)
            {
                case "9":
                    return new Compiler09();
                case "10":
                case "10.1":
                    return new Compiler10();
                case "11":
                    return new Compiler11();
                default:
                    throw new ArgumentException(string.Format("Direct3D version {0} is not supported.", settings.Direct3D));
            }
        }
    }
}
