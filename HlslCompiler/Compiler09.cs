/*
 * Checks HLSL source against Direct3D 9 by compiling it with the Direct3D9 ShaderBytecode and
 * noting only whether that throws. The compiled result is discarded. Any exception message becomes
 * the text that FeedbackParser splits into Feedback entries. The settings keep their flags in the
 * D3DCompiler ShaderFlags type, so GetD3D9Flags copies them name by name into the Direct3D9 enum
 * before compiling.
 */
using System;
using System.Collections.Generic;
using SlimDX.Direct3D9;
using S = SlimDX.D3DCompiler;

namespace HlslCompiler
{
    class Compiler09 : ICompiler
    {
        /// <summary>
        /// Returns null when compilation succeeds. Otherwise it returns one Feedback per nonblank
        /// line of the error text.
        /// </summary>
        public List<Feedback> Compile(string code, CompilerSettings settings)
        {
            string feedback = GetFeedback(code, settings);
            if (feedback == null)
            {
                // the code compiled correctly.
                return null;
            }

            return FeedbackParser.Parse(feedback);
        }

        private string GetFeedback(string code, CompilerSettings settings)
        {
            try
            {
                // Empty or whitespace-only code is reported through the same catch as a real
                // compile error.
                if (string.IsNullOrWhiteSpace(code))
                {
                    throw new Exception("There is no code to compile.");
                }

                // Only a thrown exception counts here. settings.EffectFlags is not passed on this
                // path.
                ShaderBytecode.Compile(code, settings.EntryPoint, settings.Profile, GetD3D9Flags(settings.ShaderFlags));
            }
            catch (Exception compileException)
            {
                // An empty exception message is replaced with fixed text, because returning null
                // or an empty string would hide the failure from Compile's null check.
                if (string.IsNullOrWhiteSpace(compileException.Message))
                {
                    return "Unspecified compilation error.";
                }
                else
                {
                    return compileException.Message;
                }
            }

            return null;
        }

        /// <summary>
        /// The two flag enums are different types, so each flag is tested and set by name. Only the
        /// flags listed below can appear in the result.
        /// </summary>
        private ShaderFlags GetD3D9Flags(S.ShaderFlags shaderFlags)
        {
            ShaderFlags flags = ShaderFlags.None;
            // This runs before any OR, so at this point it can only leave flags at None.
            if (shaderFlags.HasFlag(S.ShaderFlags.None)) flags = ShaderFlags.None;
            // Each test is independent, so several source flags combine. For example, Debug plus
            // SkipOptimization yields both Direct3D9 bits.
            if (shaderFlags.HasFlag(S.ShaderFlags.Debug)) flags |= ShaderFlags.Debug;
            if (shaderFlags.HasFlag(S.ShaderFlags.OptimizationLevel3)) flags |= ShaderFlags.OptimizationLevel3;
            if (shaderFlags.HasFlag(S.ShaderFlags.OptimizationLevel2)) flags |= ShaderFlags.OptimizationLevel2;
            if (shaderFlags.HasFlag(S.ShaderFlags.OptimizationLevel1)) flags |= ShaderFlags.OptimizationLevel1;
            if (shaderFlags.HasFlag(S.ShaderFlags.OptimizationLevel0)) flags |= ShaderFlags.OptimizationLevel0;
            if (shaderFlags.HasFlag(S.ShaderFlags.IeeeStrictness)) flags |= ShaderFlags.IeeeStrictness;
            if (shaderFlags.HasFlag(S.ShaderFlags.EnableBackwardsCompatibility)) flags |= ShaderFlags.EnableBackwardsCompatibility;
            if (shaderFlags.HasFlag(S.ShaderFlags.PreferFlowControl)) flags |= ShaderFlags.PreferFlowControl;
            if (shaderFlags.HasFlag(S.ShaderFlags.AvoidFlowControl)) flags |= ShaderFlags.AvoidFlowControl;
            if (shaderFlags.HasFlag(S.ShaderFlags.NoPreshader)) flags |= ShaderFlags.NoPreshader;
            if (shaderFlags.HasFlag(S.ShaderFlags.ForcePSSoftwareNoOpt)) flags |= ShaderFlags.ForcePSSoftwareNoOpt;
            if (shaderFlags.HasFlag(S.ShaderFlags.ForceVSSoftwareNoOpt)) flags |= ShaderFlags.ForceVSSoftwareNoOpt;
            if (shaderFlags.HasFlag(S.ShaderFlags.PartialPrecision)) flags |= ShaderFlags.PartialPrecision;
            if (shaderFlags.HasFlag(S.ShaderFlags.PackMatrixColumnMajor)) flags |= ShaderFlags.PackMatrixColumnMajor;
            if (shaderFlags.HasFlag(S.ShaderFlags.PackMatrixRowMajor)) flags |= ShaderFlags.PackMatrixRowMajor;
            if (shaderFlags.HasFlag(S.ShaderFlags.SkipOptimization)) flags |= ShaderFlags.SkipOptimization;
            if (shaderFlags.HasFlag(S.ShaderFlags.SkipValidation)) flags |= ShaderFlags.SkipValidation;

            return flags;
        }
    }
}
