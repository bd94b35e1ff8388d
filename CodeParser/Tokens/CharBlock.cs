namespace CodeParser.Tokens
{
    /// <summary>
    /// Represents a defined char block.
    /// For example used to find strings in code.
    /// </summary>
    public class CharBlock : TokenParser
    {
        /// <summary>
        /// The opening/ending char of the block.
        /// </summary>
		public char BeginChar;
        
        /// <summary>
        /// Char used to escape the block.
        /// </summary>
        public char EscapeChar;

        /// <summary>
        /// Closing char.
        /// </summary>
        public char EndChar;

        /// <summary>
        /// Illegal char.
        /// </summary>
        public char NotAllowed;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="type"> Token type </param>
        /// <param name="begin"> Opening/ending char. </param>
        /// <param name="end"> Closing char. </param>
        public CharBlock(TokenType type, char begin, char end, char escape, char notAllowed)
            : base(type)
        {
            this.BeginChar = begin;
            this.EndChar = end;
            this.EscapeChar = escape;
            this.NotAllowed = notAllowed;
        }

        /// <summary>
        /// Method that extracts the token located at @index in @source.
        /// </summary>
        /// <param name="source"> The source-text data. </param>
        /// <param name="index"> index in the source text data. </param>
        /// <returns> a new token if a valid char block is found, else null. </returns>
        public override Token GetTokenAt(string source, int index)
        {
            // Returns null unless a block starts at index, so strings are only recognised from
            // their opening char.
            if (source[index] == BeginChar)
            {
                char previous = BeginChar;
                // Scanning begins after the opening char so it is not mistaken for the closing
                // one.
                for (int j = source.Length, i = index + 1; i < j; i++)
                {
                    char current = source[i];
                    // Hitting the illegal char, a carriage return here, rejects the whole block,
                    // so strings cannot span lines.
                    if(current == NotAllowed)
                    {
                        return null;
                    }
                    // Only the directly preceding char is checked, so an escaped closing char does
                    // not end the block.
                    if (current == EndChar && previous != EscapeChar)
                    {
                        // The token value includes both the opening and closing chars.
                        return new Token()
                        {
                            Index = index,
                            Type = Type.Value,
                            Value = source.Substring(index, i - index + 1)
                        };
                    }
                    else
                    {
                        previous = current;
                    }
                }
            }
            // Also reached when the source ends before the closing char.
            return null;
        }
    }
}
