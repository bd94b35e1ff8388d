/*
 * Builds the completion list for a caret position in HLSL source. The source is parsed, and the
 * identifier being typed before the caret becomes both the text segment the editor replaces and
 * the prefix filter. The expression at the caret yields a list of context names. That list is
 * scored against each context in the configuration supplied by the
 * CodeAssistanceConfigurationRequested handler. The keywords and intrinsic functions of the
 * best-scoring contexts become the completion entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeParser;
using CodeParser.Tokens;
using DirectXMetaData;
using EffectEd.HlslEditor;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using Expression = CodeParser.Expressions.Expression;

namespace EffectEd.CodeCompletion
{
    public class CodeCompletionProvider : ICodeCompletionProvider
    {
        /// <summary>
        /// Created on first use and reused for every later request.
        /// </summary>
        private Parser _parser;
        public EventHandler<CodeAssistanceConfigurationEventArgs> CodeAssistanceConfigurationRequested; 

        /// <summary>
        /// Returns null when no handler is attached, since without one there is no configuration to
        /// match against; the handler is expected to fill settings.Configuration.
        /// </summary>
        public CodeCompletionSettings GetCompletion(string source, int position)
        {
            var settings = new CodeAssistanceConfigurationEventArgs();
            if (CodeAssistanceConfigurationRequested != null)
            {
                CodeAssistanceConfigurationRequested(this, settings);

                return GetCodeCompletionSettingsForPosition(source, position, settings.Configuration);    
            }
            return null;
        }

        private CodeCompletionSettings GetCodeCompletionSettingsForPosition(string source, int position, Configuration codeAssistanceConfiguration)
        {
            if (_parser == null)
            {
                _parser = new Parser();
            }
            var result = _parser.Parse(source);
             // Example: identifier token "sam" at offset 10 with the caret at 13 gives segment
             // 10..13, so the filter is "sam". With no identifier under the caret the segment is
             // empty, and the empty filter lets every entry through.
             var segment = GetFilterSegment(result.Tokens, position);
            return new CodeCompletionSettings {
                CompletionData = GetCodeCompletionForExpression(result.TreeRoot.FindExpressionAt(position), codeAssistanceConfiguration, source.Substring(segment.Offset, segment.Length)),
                IdentifierSegment = segment
            };
        }

        private ISegment GetFilterSegment(IList<Token> tokens, int position)
        {
            var token = GetIdentifierToken(tokens,position);
            if (token == null)
            {
                return new TextSegment { StartOffset = position, Length = 0 };
            }
            return new TextSegment
                       {
                           StartOffset = token.Index,
                           Length = position - token.Index
                       };
        }

        private Token GetIdentifierToken(IList<Token> tokens, int position)
        {
            for (int index = 0; index < tokens.Count; index++)
            {
                Token token = tokens[index];
                // The start must be strictly before the caret and the end at or after it, so a
                // caret just in front of an identifier does not select it, while a caret right
                // after its last character does. The first such token in list order wins.
                if (token.Index < position && token.Index + token.Value.Length >= position && token.Type == TokenType.Identifier)
                    return token;
            }
            return null;
        }

        private IEnumerable<ICompletionData> GetCodeCompletionForExpression(Expression expression, Configuration codeAssistanceConfiguration, string filter)
        {
            return GetCodeCompletionForContext(expression.GetHierarchy(), codeAssistanceConfiguration, filter);
        }

        private IEnumerable<ICompletionData> GetCodeCompletionForContext(IList<string> currentContext, Configuration codeAssistanceConfiguration, string filter)
        {
            List<ICompletionData> result = new List<ICompletionData>();
            List<DirectXMetaData.Context> matches = GetMatches(currentContext, codeAssistanceConfiguration);
            // GetMatches returns null when no configured context matches, and then the empty list
            // is returned.
            if (matches!=null)
            {
                foreach (var match in matches)
                {
                    result.AddRange(GetFunctionCompletionData(match.IntrinsicFunctions));
                    result.AddRange(GetKeywordCompletionData(match.Keywords));
                }
                var filtered = result.AsQueryable();
                // The prefix test is case-sensitive and uses the current culture.
                if (!string.IsNullOrWhiteSpace(filter))
                    filtered = filtered.Where(c => c.Text.StartsWith(filter));
                // Entries from tied contexts are concatenated, so a name defined in several of
                // them can appear more than once.
                return filtered.OrderBy(c => c.Text);
            }
            return result;
        }

        /// <summary>
        /// The popup description is the description, a blank line, then the definition with each
        /// '|' turned into a line break; functions are built the same way.
        /// </summary>
        private IEnumerable<ICompletionData> GetKeywordCompletionData(IEnumerable<Keyword> keywords)
        {
            return keywords.Select(keyword => new KeywordCompletionData(keyword.Name, string.Format("{0}\n\n{1}", keyword.Description, keyword.Definition.Replace("|", "\n"))));
        }

        private IEnumerable<ICompletionData> GetFunctionCompletionData(IEnumerable<Function> intrinsicFunctions)
        {
            return intrinsicFunctions.Select(function => new FunctionCompletionData(function.Name, string.Format("{0}\n\n{1}", function.Description, function.Definition.Replace("|", "\n"))));
        }

        /// <summary>
        /// Keeps every context that shares the lowest score. A context whose path does not occur in
        /// the current hierarchy scores null and is skipped. Paths are dot-separated and
        /// lower-cased before scoring.
        /// </summary>
        private List<DirectXMetaData.Context> GetMatches(IList<string> currentContext, Configuration codeAssistanceConfiguration)
        {
            int matchScore = int.MaxValue; //Lower score, better match. Closer means better.
            List<DirectXMetaData.Context> result=null;
            foreach (DirectXMetaData.Context context in codeAssistanceConfiguration.Contexts)
            {
                var score = GetMatchScore(currentContext, context.ContextExpression.ToLower().Split('.'));
                if (score != null)
                {
                    if (score.Value < matchScore)
                    {
                        result = new List<DirectXMetaData.Context> {context};
                        matchScore = score.Value;
                    }
                    else if (score.Value == matchScore)
                    {
                        result.Add(context);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the current hierarchy once, matching the requested names in order but not
        /// necessarily next to each other. The score is how many hierarchy entries follow the one
        /// that completes the match. Example: hierarchy [a, b, c] with requested [a, c] ends at
        /// index 2 and scores 0; requested [b] ends at index 1 and scores 3 - 1 - 1 = 1. If not all
        /// requested names are found, the result is null.
        /// </summary>
        private int? GetMatchScore(IList<string> currentContext, IList<string> requestedContext)
        {
            int index = 0;
            int distance = 0;
            while (index < currentContext.Count)
            {
                // Only the current name is lower-cased here, because GetMatches already
                // lower-cased the requested names.
                if (requestedContext[distance] == currentContext[index].ToLower())
                {
                    distance++;
                    if (distance == requestedContext.Count)
                        return currentContext.Count - 1 - index;
                }
                index++;
            }
            return null;
        }
    }
}
