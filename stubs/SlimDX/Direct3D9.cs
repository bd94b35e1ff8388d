// Part of the SlimDX stand-in (see README): Direct3D 9's shader compiler.
using System;

namespace SlimDX.Direct3D9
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
        EnableBackwardsCompatibility = 1 << 11,
        IeeeStrictness = 1 << 12,
        OptimizationLevel0 = 1 << 13,
        OptimizationLevel1 = 1 << 14,
        OptimizationLevel2 = 1 << 15,
        OptimizationLevel3 = 1 << 16,
    }

    public static class ShaderBytecode
    {
        /// <summary>
        /// Throws an exception carrying the compiler's message when the source has a fault.
        /// </summary>
        public static void Compile(string source, string entryPoint, string profile, ShaderFlags flags)
        {
            SourceCheck.ThrowOnFault(source, entryPoint);
        }
    }
}
