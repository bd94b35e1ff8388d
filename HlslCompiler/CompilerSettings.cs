/*
 * Holds the compile target read from a source's settings tag: the Direct3D version string, the
 * profile, the entry point and two flag sets. Clone copies every property into a new instance, so
 * the copy can be reassigned without touching the original.
 */
using SlimDX.D3DCompiler;

namespace HlslCompiler
{
    public class CompilerSettings
    {
        public string Direct3D { get; set; }
        public string Profile { get; set; }
        public string EntryPoint { get; set; }
        public ShaderFlags ShaderFlags { get; set; }
        public EffectFlags EffectFlags { get; set; }
        
        public CompilerSettings Clone()
        {
            var clone = new CompilerSettings();
            clone.Direct3D = Direct3D;
            clone.Profile = Profile;
            clone.EntryPoint = EntryPoint;
            clone.ShaderFlags = ShaderFlags;
            clone.EffectFlags = EffectFlags;

            return clone;
        }
    }
}
