// Part of the SlimDX stand-in (see README): the check that stands in for Direct3D's HLSL compiler.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SlimDX
{
    /// <summary>
    /// Checks a source the way the stand-in compilers do: every bracket is closed in order, and a
    /// named entry point is defined. A fault comes in the compiler's own message form, with a
    /// 1-based row and column.
    /// </summary>
    internal static class SourceCheck
    {
        private const string Openers = "([{";
        private const string Closers = ")]}";

        /// <summary>
        /// Returns the first fault in the source, or null when it has none.
        /// </summary>
        public static string GetFault(string source, string entryPoint)
        {
            var open = new Stack<int>();
            for (int i = 0; i < source.Length; i++)
            {
                char c = source[i];
                if (Openers.IndexOf(c) >= 0)
                {
                    open.Push(i);
                }

                int closer = Closers.IndexOf(c);
                if (closer >= 0)
                {
                    if (open.Count == 0 || source[open.Peek()] != Openers[closer])
                    {
                        return Format(source, i, "X3000", string.Format("syntax error: unexpected token '{0}'", c));
                    }

                    open.Pop();
                }
            }

            if (open.Count > 0)
            {
                int first = open.Last();
                return Format(source, first, "X3000", string.Format("syntax error: unexpected end of file, '{0}' is not closed", source[first]));
            }

            if (!string.IsNullOrEmpty(entryPoint) && !Regex.IsMatch(source, "\\b" + Regex.Escape(entryPoint) + "\\s*\\("))
            {
                return Format(source, 0, "X3501", string.Format("'{0}': entrypoint not found", entryPoint));
            }

            return null;
        }

        /// <summary>
        /// Throws an exception carrying the first fault in the source, if it has one.
        /// </summary>
        public static void ThrowOnFault(string source, string entryPoint)
        {
            string fault = GetFault(source, entryPoint);
            if (fault != null)
            {
                throw new Exception(fault);
            }
        }

        private static string Format(string source, int index, string code, string message)
        {
            int lineStart = index == 0 ? 0 : source.LastIndexOf('\n', index - 1) + 1;
            int row = source.Take(index).Count(c => c == '\n') + 1;
            return string.Format("memory({0},{1}): error {2}: {3}", row, index - lineStart + 1, code, message);
        }
    }
}
