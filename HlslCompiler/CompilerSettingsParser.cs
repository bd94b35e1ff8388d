/*
 * Reads and writes compiler settings kept in shader source as an <effectEd .../> tag.
 * GetCompilerSettings finds the first tag, extracts its name="value" attributes and maps the known
 * names onto a CompilerSettings. Flag values are read as comma-separated enum names.
 * SetCompilerSettings formats settings into a new tag, writing flags with the enum's ToString. It
 * then replaces the first existing tag or prepends a new comment line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using SlimDX.D3DCompiler;

namespace HlslCompiler
{
    public class CompilerSettingsParser
    {
        /// <summary>
        /// The lazy .*? stops at the first "/&gt;" after "&lt;effectEd". Without the Singleline
        /// option, "." does not match a newline, so the whole tag must sit on one line.
        /// </summary>
        private const string CompilerSettingsRegex = "<effectEd(?<Content>.*?)/>";
        /// <summary>
        /// Values may hold only letters, digits, underscores, dots, commas and spaces; an attribute
        /// whose value holds anything else is silently skipped.
        /// </summary>
        private const string AttributeRegex = "(?<Attribute>\\w+)=\"(?<Value>[a-zA-Z0-9_., ]+)\"";

        /// <summary>
        /// For example, a source with no tag gets the line // &lt;effectEd direct3D="11"
        /// profile="fx_5_0" /&gt; plus CRLF inserted at its very start.
        /// </summary>
        public static string SetCompilerSettings(string source, CompilerSettings compilerSettings)
        {
            string compilerSettingsString = FormatCompilerSettings(compilerSettings);

            var regex = new Regex(CompilerSettingsRegex, RegexOptions.IgnoreCase);
            Match match = regex.Match(source);
            if (match.Success)
            {
                // Only the matched tag text is replaced, so whatever surrounds it, such as a
                // leading comment marker, is kept.
                return source.Remove(match.Index, match.Length).Insert(match.Index, compilerSettingsString);
            }
            else
            {
                return source.Insert(0, string.Format("// {0}\r\n", compilerSettingsString));
            }
        }

        public static bool HasCompilerSettings(string source)
        {
            var regex = new Regex(CompilerSettingsRegex, RegexOptions.IgnoreCase);
            return regex.IsMatch(source);
        }

        /// <summary>
        /// Returns null when no tag exists. Unknown attribute names are ignored, and properties
        /// that are never mentioned keep their defaults: null strings and zero flags. An
        /// unrecognized flag name throws from here.
        /// </summary>
        public static CompilerSettings GetCompilerSettings(string source)
        {
            var regex = new Regex(CompilerSettingsRegex, RegexOptions.IgnoreCase);
            Match match = regex.Match(source);
            if (match.Success)
            {
                var attributeRegex = new Regex(AttributeRegex, RegexOptions.IgnoreCase);
                var collection = attributeRegex.Matches(match.Groups["Content"].Value);
                var settings = new CompilerSettings();
                foreach (Match xmlAttribute in collection)
                {
                    string attribute = xmlAttribute.Groups["Attribute"].Value;
                    string value = xmlAttribute.Groups["Value"].Value;
                    // Names are compared lower-cased, so "Direct3D" and "direct3d" both match. If
                    // an attribute appears twice, the later one overwrites the earlier.
                    switch (attribute.ToLower())
                    {
                        case "direct3d":
                            settings.Direct3D = value;
                            break;
                        case "profile":
                            settings.Profile = value;
                            break;
                        case "entrypoint":
                            settings.EntryPoint = value;
                            break;
                        case "shaderflags":
                            settings.ShaderFlags = ParseShaderFlags(value);
                            break;
                        case "effectflags":
                            settings.EffectFlags = ParseEffectFlags(value);
                            break;
                    }
                }
                return settings;
            }

            return null;
        }

        /// <summary>
        /// Direct3D and profile are always written, as empty quotes when null. The entry point and
        /// flags are written only when set, so a null EntryPoint leaves no entryPoint attribute.
        /// </summary>
        private static string FormatCompilerSettings(CompilerSettings settings)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(settings.EntryPoint))
            {
                sb.AppendFormat(" entryPoint=\"{0}\"", settings.EntryPoint);
            }

            if (settings.ShaderFlags != ShaderFlags.None)
            {
                sb.AppendFormat(" shaderFlags=\"{0}\"", GetShaderFlagsString(settings.ShaderFlags));
            }

            if (settings.EffectFlags != EffectFlags.None)
            {
                sb.AppendFormat(" effectFlags=\"{0}\"", GetEffectFlagsString(settings.EffectFlags));
            }

            return string.Format("<effectEd direct3D=\"{0}\" profile=\"{1}\"{2} />", settings.Direct3D, settings.Profile, sb);
        }

        private static string GetEffectFlagsString(EffectFlags effectFlags)
        {
            return effectFlags.ToString();
        }
        
        private static string GetShaderFlagsString(ShaderFlags shaderFlags)
        {
            return shaderFlags.ToString();
        }
        
        /// <summary>
        /// For example, "Debug, SkipOptimization" splits into two parts, each trimmed and parsed
        /// case-insensitively, and the results are ORed together. Blank parts from stray commas are
        /// skipped. A value of only spaces yields None, and any unknown name throws with that part
        /// in the message.
        /// </summary>
        private static ShaderFlags ParseShaderFlags(string source)
        {
            ShaderFlags flags = ShaderFlags.None;
            bool first = true;

            string[] flagArray = source.Split(',');
            foreach (var part in flagArray)
            {
                if (!string.IsNullOrWhiteSpace(part))
                {
                    ShaderFlags value;
                    if (Enum.TryParse(part.Trim(), true, out value))
                    {
                        if (first)
                        {
                            flags = value;
                            first = false;
                        }
                        else
                        {
                            flags |= value;
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("ShaderFlag \"{0}\" is not supported. Correct or remove it first.", part));
                    }
                }
            }

            return flags;
        }

        private static EffectFlags ParseEffectFlags(string source)
        {
            EffectFlags flags = EffectFlags.None;
            bool first = true;

            string[] flagArray = source.Split(',');
            foreach (var part in flagArray)
            {
                if (!string.IsNullOrWhiteSpace(part))
                {
                    EffectFlags value;
                    // Unlike ParseShaderFlags, each part is passed to TryParse without trimming.
                    if (Enum.TryParse(part, true, out value))
                    {
                        if (first)
                        {
                            flags = value;
                            first = false;
                        }
                        else
                        {
                            flags |= value;
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("EffectFlag \"{0}\" is not supported. Correct or remove it first.", part));
                    }
                }
            }

            return flags;
        }
    }
}
