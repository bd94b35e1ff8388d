using System;
using System.Linq;

namespace CodeParser.Tokens
{
    /// <summary>
    /// The Token class represents a single compiler-understandable object. This
    /// can be a literal value, reserved word, or custom identifier. The Token also
    /// stores what index and length it can be found in the source code it was 
    /// generated from.
    /// </summary>
    public class Token
    {
        /// <summary>
        /// Gets or sets the character position the token starts at in the source
        /// code.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the text as it appears in the source code.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the type of token this token repersents.
        /// </summary>
        /// <see cref="TokenType"/>
        public TokenType Type { get; set; }

        /// <summary>
        /// Return a string representation of the token value and type.
        /// </summary>
        /// <returns>String representation of the token.</returns>
        public override string ToString()
        {
            // Value is shown before the type, for example "pass (Identifier)", which reads well in
            // a debugger watch window or a log.
            return String.Format("{0} ({1})",
                Value, Type.ToString());
        }
    }
}
