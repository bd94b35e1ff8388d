using System;

namespace EffectEd
{
    /// <summary>
    /// Defines event args with string content.
    /// </summary>
    public class ContentEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the content of this event arg object.
        /// </summary>
        public string Content { get; set; }
    }
}
