/*
 * Holds one diagnostic: a message plus the row and column when the text carried a location.
 * Position formats these as "Ln 3, Col 5", and shows 0 and 0 when no location was parsed.
 */
namespace HlslCompiler
{
    /// <summary>
    /// Feedback after compilation.
    /// </summary>
    public class Feedback
    {
        public Feedback() { }

        public Feedback(string message)
        {
            Message = message;
        }

        public int Column { get; internal set; }
        public int Row { get; internal set; }
        public string Message { get; internal set; }

        public string Position { get { return string.Format("Ln {0}, Col {1}", Row, Column); } }
    }
}
