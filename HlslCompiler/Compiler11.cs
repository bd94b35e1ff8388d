/*
 * Compiles with D3DCompiler and parses the messages output whether or not the call threw, so the
 * compiler's message text reaches the caller either way. messages starts empty, so if nothing is
 * written to it the result is an empty list.
 */
using System;
using System.Collections.Generic;
using SlimDX.D3DCompiler;

namespace HlslCompiler
{
    class Compiler11 : ICompiler
    {
        public List<Feedback> Compile(string code, CompilerSettings settings)
        {
            string messages = string.Empty;
            try
            {
                ShaderBytecode.Compile(code, settings.EntryPoint, settings.Profile, settings.ShaderFlags, settings.EffectFlags, null, null, out messages);
            }
            catch (Exception)
            {
                // it's ok we already have what we wanted to get. Silence.
            }

            return FeedbackParser.Parse(messages);
        }
    }
}
