/*
 * Splits compiler output on newlines into one Feedback per nonblank line. Row and column are taken
 * from lines that contain a "(row,column):" location.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace HlslCompiler
{
    public static class FeedbackParser
    {
        public static List<Feedback> Parse(string message)
        {
            var feedback = new List<Feedback>();
            // Splitting on '\n' alone leaves any '\r' at line ends. Lines that match the location
            // pattern lose it when the message is trimmed, but unmatched lines keep it.
            var lines = message.Split('\n');
            foreach (var line in lines)
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    feedback.Add(ParseLine(line));
                }
            }

            return feedback;
        }

        private static Feedback ParseLine(string line)
        {
            // For example, "file.fx(12,5): error X3000: syntax error" gives row 12, column 5 and
            // the message "error X3000: syntax error".
            var regex = new Regex(@"\((?<row>\d+),(?<column>\d+)\):(?<message>.*)$");
            var match = regex.Match(line);
            if (match.Success)
            {
                return new Feedback
                {
                    Column = int.Parse(match.Groups["column"].Value),
                    Row = int.Parse(match.Groups["row"].Value),
                    Message = match.Groups["message"].Value.Trim()
                };
            }
            else
            {
                // A line without a location keeps its full text as the message, with row and
                // column left at 0.
                return new Feedback
                {
                    Message = line
                };
            }
        }
    }
}
