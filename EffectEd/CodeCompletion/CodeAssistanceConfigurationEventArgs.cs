using System;

using DirectXMetaData;

namespace EffectEd.CodeCompletion
{
    /// <summary>
    /// Represents datas for an event with <see cref="Configuration"/>
    /// as the event value.
    /// </summary>
    public class CodeAssistanceConfigurationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the <see cref="Configuration"/> for this event arg object.
        /// </summary>
        public Configuration Configuration { get; set; }
    }
}
