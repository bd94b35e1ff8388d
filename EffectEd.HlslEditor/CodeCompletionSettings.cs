/*
 * Carries one completion result: the document span to replace and the candidate entries to offer.
 */
namespace EffectEd.HlslEditor
{
    using System.Collections.Generic;
    using ICSharpCode.AvalonEdit.CodeCompletion;
    using ICSharpCode.AvalonEdit.Document;

    public class CodeCompletionSettings
    {
        public ISegment IdentifierSegment { get; set; }
        public IEnumerable<ICompletionData> CompletionData { get; set; }
    }
}
