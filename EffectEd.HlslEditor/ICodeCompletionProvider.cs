/*
 * Supplies the completion entries HlslEdit shows when Ctrl+Space is pressed.
 */
namespace EffectEd.HlslEditor
{
    public interface ICodeCompletionProvider
    {
        CodeCompletionSettings GetCompletion(string source, int position);
    }
}
