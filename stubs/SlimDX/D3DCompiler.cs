// Part of the SlimDX stand-in (see README): the shared D3DCompiler, with the flags and the one
// Compile overload that the editor calls.
using System;

namespace SlimDX.D3DCompiler
{
    [Flags]
    public enum ShaderFlags
    {
        None = 0,
        Debug = 1 << 0,
        SkipValidation = 1 << 1,
        SkipOptimization = 1 << 2,
        PackMatrixRowMajor = 1 << 3,
        PackMatrixColumnMajor = 1 << 4,
        PartialPrecision = 1 << 5,
        ForceVSSoftwareNoOpt = 1 << 6,
        ForcePSSoftwareNoOpt = 1 << 7,
        NoPreshader = 1 << 8,
        AvoidFlowControl = 1 << 9,
        PreferFlowControl = 1 << 10,
        EnableStrictness = 1 << 11,
        EnableBackwardsCompatibility = 1 << 12,
        EnableIEEEStrictness = 1 << 13,
        // Two names of one option.
        IeeeStrictness = EnableIEEEStrictness,
        OptimizationLevel0 = 1 << 14,
        OptimizationLevel1 = 1 << 15,
        OptimizationLevel2 = 1 << 16,
        OptimizationLevel3 = 1 << 17,
        WarningsAreErrors = 1 << 18,
    }

    [Flags]
    public enum EffectFlags
    {
        None = 0,
        ChildEffect = 1 << 0,
        AllowSlowOperations = 1 << 1,
        SingleThreaded = 1 << 2,
    }

    public static class ShaderBytecode
    {
        /// <summary>
        /// Hands the compiler's messages out through messages, empty for a clean source, and
        /// throws when there is a fault.
        /// </summary>
        public static void Compile(string source, string entryPoint, string profile, ShaderFlags shaderFlags, EffectFlags effectFlags, object defines, object include, out string messages)
        {
            messages = SourceCheck.GetFault(source, entryPoint) ?? string.Empty;
            if (messages.Length > 0)
            {
                throw new Exception(messages);
            }
        }
    }
}
